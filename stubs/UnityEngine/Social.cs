// Stand-in for Unity's Social API and Game Center: a sign-in service that answers "not signed in"
// unless the host signs the player in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public string id { get { return authenticated ? hostPlayerId : "0"; } }
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback)
			{
				Engine.Later(() => { authenticated = hostPlayerId != null; callback(authenticated); });
			}
		}

		/// <summary>Host side: the player id that signs in; null answers "not signed in".</summary>
		public static string hostPlayerId;
		static LocalUser user = new LocalUser();
		public static ILocalUser localUser { get { return user; } }
		internal static void reset() { hostPlayerId = null; user = new LocalUser(); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}
