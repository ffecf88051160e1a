// Stand-in for Google Play Games (GooglePlayGames): cloud saves kept in memory by name; opening succeeds only as the host sets it, answers come a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled;
		public static bool hostActivated;
		/// <summary>Host side: what opening a saved game answers (not signed in until the host says otherwise).</summary>
		public static SavedGameRequestStatus hostOpenStatus = SavedGameRequestStatus.AuthenticationError;
		internal static readonly Dictionary<string, byte[]> savedGames = new Dictionary<string, byte[]>();

		readonly SavedGameClient savedGame = new SavedGameClient();

		static PlayGamesPlatform() { Engine.onReset += hostReset; }

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		public ISavedGameClient SavedGame { get { return savedGame; } }

		public string GetServerAuthCode() { return Social.localUser.authenticated ? "auth-" + Social.localUser.id : null; }

		/// <summary>
		/// This stub ignores the configuration, while Google Play Games keeps it for the client it
		/// builds on activation.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration config) { }

		public static PlayGamesPlatform Activate()
		{
			hostActivated = true;
			return Instance;
		}

		public static void hostStoreSavedGame(string name, byte[] data) { savedGames[name] = data; }

		public static void hostReset()
		{
			instance = null;
			DebugLogEnabled = false;
			hostActivated = false;
			hostOpenStatus = SavedGameRequestStatus.AuthenticationError;
			savedGames.Clear();
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

	public enum DataSource { ReadCacheOrNetwork }

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }

			/// <summary>
			/// The delegate is dropped here, so no invitation ever reaches it; the real builder
			/// stores it to receive incoming invitations.
			/// </summary>
			public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
			{
				return this;
			}

			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>
	/// Invitation has no members in this stub, unlike the Play Games class, which carries the
	/// invitation's id, inviter and variant.
	/// </summary>
	public class Invitation
	{
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success, AuthenticationError, BadInputError }

	public enum ConflictResolutionStrategy { UseLongestPlaytime }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		bool IsOpen { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	class SavedGameMetadata : ISavedGameMetadata
	{
		public string Filename { get; set; }
		public bool IsOpen { get; set; }
	}

	class SavedGameClient : ISavedGameClient
	{
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			SavedGameRequestStatus status = PlayGamesPlatform.hostOpenStatus;
			Engine.Later(() =>
			{
				if (status != SavedGameRequestStatus.Success) { callback(status, null); return; }
				if (!PlayGamesPlatform.savedGames.ContainsKey(filename)) PlayGamesPlatform.savedGames[filename] = new byte[0];
				callback(status, new SavedGameMetadata { Filename = filename, IsOpen = true });
			});
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			Engine.Later(() =>
			{
				byte[] data;
				if (metadata == null || !metadata.IsOpen || !PlayGamesPlatform.savedGames.TryGetValue(metadata.Filename, out data))
					completedCallback(SavedGameRequestStatus.BadInputError, null);
				else
					completedCallback(SavedGameRequestStatus.Success, (byte[])data.Clone());
			});
		}
	}
}
