// Stands in for the PlayFab game server: accounts, names, friends, statistics and the game's cloud script functions, in memory (the host's side, not a PlayFab API).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PlayFab
{
	public static class PlayFabServer
	{
		public class Account
		{
			public string id, displayName, password, photonToken, banReason;
			public DateTime created;
			public Dictionary<string, string> logins = new Dictionary<string, string>();
			public List<string> friends = new List<string>();
			public Dictionary<string, int> statistics = new Dictionary<string, int>();
			public DateTime? lastOnline;
			public HashSet<string> referrals = new HashSet<string>();
			public List<Invite> invites = new List<Invite>();
			public bool banned;
		}

		public class Invite
		{
			public string inviterId, inviterName, room;
			public int level;
		}

		internal class Failure : Exception
		{
			public PlayFabError error;
			public Failure(PlayFabError error) : base(error.ErrorMessage) { this.error = error; }
		}

		/// <summary>When false every call answers ConnectionError.</summary>
		public static bool online;
		public static Func<DateTime> clock;
		/// <summary>The PlayFabId of the logged-in client, or null.</summary>
		public static string currentId;
		static List<Account> accounts;

		static PlayFabServer()
		{
			Reset();
			UnityEngine.Engine.onReset += Reset;
		}

		public static void Reset()
		{
			online = true;
			clock = () => DateTime.UtcNow;
			currentId = null;
			accounts = new List<Account>();
		}

		public static string createAccount(string displayName, string email = null, string password = null)
		{
			Account a = newAccount();
			a.displayName = displayName;
			if (email != null) a.logins["email"] = email;
			a.password = password;
			return a.id;
		}

		public static Account account(string id) { return accounts.Find(a => a.id == id); }

		public static Account byName(string displayName) { return accounts.Find(a => a.displayName != null && a.displayName == displayName); }

		internal static Account find(string kind, string key)
		{
			string v;
			return key == null ? null : accounts.Find(a => a.logins.TryGetValue(kind, out v) && v == key);
		}

		static Account newAccount()
		{
			// Ids are the account count in 16 uppercase hex digits, so the first account gets
			// 0000000000000001. PlayFab's ids are not handed out in order.
			Account a = new Account { id = (accounts.Count + 1).ToString("X16"), created = clock() };
			accounts.Add(a);
			return a;
		}

		internal static Failure fail(PlayFabErrorCode code, string message)
		{
			return new Failure(new PlayFabError { Error = code, ErrorMessage = message });
		}

		static void checkKey(string kind, string key)
		{
			// Any non-empty Google or Facebook token is accepted, where PlayFab checks it with the
			// provider. An empty one gives InvalidPartnerResponse, and an empty key of any other
			// kind gives InvalidParams.
			if (string.IsNullOrEmpty(key)) throw kind == "google" || kind == "facebook"
				? fail(PlayFabErrorCode.InvalidPartnerResponse, "The " + kind + " token was rejected")
				: fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
		}

		internal static Account login(string kind, string key, bool create)
		{
			checkKey(kind, key);
			Account a = find(kind, key);
			if (a == null && !create) throw fail(PlayFabErrorCode.AccountNotFound, "User not found");
			if (a == null) {
				a = newAccount();
				a.logins[kind] = key;
			}
			if (a.banned) throw fail(PlayFabErrorCode.AccountBanned, "The account is banned: " + a.banReason);
			currentId = a.id;
			return a;
		}

		internal static Account me()
		{
			if (currentId == null) throw fail(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
			Account a = account(currentId);
			if (a.banned) throw fail(PlayFabErrorCode.AccountBanned, "The account is banned: " + a.banReason);
			return a;
		}

		internal static void link(string kind, string key, bool force)
		{
			checkKey(kind, key);
			Account other = find(kind, key);
			if (other != null && other != me()) {
				if (!force) throw fail(PlayFabErrorCode.LinkedAccountAlreadyClaimed, "Linked account already claimed");
				other.logins.Remove(kind);
			}
			me().logins[kind] = key;
		}

		static object arg(object parameters, string name)
		{
			return parameters == null ? null : parameters.GetType().GetProperty(name)?.GetValue(parameters);
		}

		static Account player(object parameters)
		{
			Account a = account((string)arg(parameters, "playerId"));
			if (a == null) throw fail(PlayFabErrorCode.AccountNotFound, "User not found");
			return a;
		}

		internal static object run(string function, object p)
		{
			Account me = PlayFabServer.me();
			switch (function) {
				case "setOnline":
					me.lastOnline = clock();
					return null;
				case "getOnlineTime":
					DateTime? last = player(p).lastOnline;
					return last == null ? 0UL : (ulong)(last.Value - DateTime.UnixEpoch).TotalMilliseconds;
				case "getPlayerStatistic":
					int value;
					player(p).statistics.TryGetValue((string)arg(p, "statistic"), out value);
					return (ulong)value;
				case "registerReferral":
					Account inviter = account((string)arg(p, "inviterId"));
					if (inviter == null) throw fail(PlayFabErrorCode.AccountNotFound, "User not found");
					inviter.referrals.Add((string)arg(p, "advertisingId"));
					return null;
				case "getReferredCount":
					return me.referrals.Count.ToString();
				case "getMultiplayerInvites":
					string json = JsonConvert.SerializeObject(new { invites = me.invites });
					me.invites = new List<Invite>();
					return json;
				case "inviteToMultiplayerMatch":
					player(p).invites.Add(new Invite { inviterId = me.id, inviterName = me.displayName, level = Convert.ToInt32(arg(p, "level")), room = (string)arg(p, "room") });
					return null;
				case "stopUser":
					me.banned = true;
					me.banReason = (string)arg(p, "reason");
					return null;
				default:
					throw fail(PlayFabErrorCode.CloudScriptNotFound, "No cloud script function named " + function);
			}
		}
	}
}
