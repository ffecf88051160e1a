// Stand-in for the Chartboost SDK (namespace ChartboostSDK): rewarded videos and interstitials that are ready only when the host makes them so.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
		public static readonly CBLocation Quests = new CBLocation("Quests");

		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		static readonly HashSet<CBLocation> readyVideos = new HashSet<CBLocation>();
		static readonly HashSet<CBLocation> readyInterstitials = new HashSet<CBLocation>();
		static readonly HashSet<CBLocation> playingVideos = new HashSet<CBLocation>();
		/// <summary>Host side: every cacheRewardedVideo call, and what was shown, in order.</summary>
		public static readonly List<CBLocation> hostCacheRequests = new List<CBLocation>();
		public static readonly List<CBLocation> hostShownRewardedVideos = new List<CBLocation>();
		public static readonly List<CBLocation> hostShownInterstitials = new List<CBLocation>();

		static Chartboost() { Engine.onReset += hostReset; }

		public static void cacheRewardedVideo(CBLocation location) { hostCacheRequests.Add(location); }

		public static bool hasRewardedVideo(CBLocation location) { return readyVideos.Contains(location); }

		public static void showRewardedVideo(CBLocation location)
		{
			if (!readyVideos.Remove(location)) return;
			playingVideos.Add(location);
			hostShownRewardedVideos.Add(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (readyInterstitials.Remove(location)) hostShownInterstitials.Add(location);
		}

		public static void hostMakeRewardedVideoReady(CBLocation location) { readyVideos.Add(location); }

		public static void hostMakeInterstitialReady(CBLocation location) { readyInterstitials.Add(location); }

		/// <summary>Host side: the player watched the video shown at location to its end; false if none was playing there.</summary>
		public static bool hostCompleteRewardedVideo(CBLocation location, int reward)
		{
			if (!playingVideos.Remove(location)) return false;
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, reward);
			return true;
		}

		public static void hostReset()
		{
			didCompleteRewardedVideo = null;
			readyVideos.Clear(); readyInterstitials.Clear(); playingVideos.Clear();
			hostCacheRequests.Clear(); hostShownRewardedVideos.Clear(); hostShownInterstitials.Clear();
		}
	}
}
