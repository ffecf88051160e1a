// Stand-in for the Tapjoy SDK (namespace TapjoyUnity): placements get content only for names the host makes ready; connection and currency are host calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;
		public static event Action<string, int> OnEarnedCurrency;

		public static bool hostConnected;

		static Tapjoy() { Engine.onReset += hostReset; }

		public static void TrackPurchase(string productId, string currencyCode, double productPrice, string campaignId)
		{
		}

		public static void hostConnect()
		{
			hostConnected = true;
			if (OnConnectSuccess != null) OnConnectSuccess();
		}

		public static void hostEarnCurrency(string currencyName, int amount)
		{
			if (OnEarnedCurrency != null) OnEarnedCurrency(currencyName, amount);
		}

		public static void hostReset()
		{
			OnConnectSuccess = null;
			OnEarnedCurrency = null;
			hostConnected = false;
		}
	}

	public class TJActionRequest
	{
		public bool hostCompleted;

		public void Completed() { hostCompleted = true; }
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

		static readonly List<TJPlacement> placements = new List<TJPlacement>();
		static readonly HashSet<string> filled = new HashSet<string>();
		static readonly Dictionary<string, int> shown = new Dictionary<string, int>();

		readonly string name;
		bool requested, ready;

		static TJPlacement() { Engine.onReset += hostReset; }

		TJPlacement(string name) { this.name = name; }

		public static TJPlacement CreatePlacement(string placementName)
		{
			TJPlacement p = new TJPlacement(placementName);
			placements.Add(p);
			return p;
		}

		/// <summary>Content arrives on a later frame, and only while the host keeps the name ready.</summary>
		public void RequestContent()
		{
			requested = true;
			if (filled.Contains(name)) Engine.Later(deliver);
		}

		void deliver()
		{
			if (!requested || !filled.Contains(name) || !placements.Contains(this)) return;
			requested = false;
			ready = true;
			if (OnContentReady != null) OnContentReady(this);
		}

		public bool IsContentReady() { return ready; }

		public void ShowContent()
		{
			if (!ready) return;
			ready = false;
			int n;
			shown.TryGetValue(name, out n);
			shown[name] = n + 1;
		}

		/// <summary>Host side: the ad server has content for this name (or no longer has); pending requests are answered.</summary>
		public static void hostSetContentReady(string placementName, bool available = true)
		{
			if (!available) { filled.Remove(placementName); return; }
			filled.Add(placementName);
			foreach (TJPlacement p in placements)
				if (p.name == placementName && p.requested) Engine.Later(p.deliver);
		}

		public static int hostShownCount(string placementName)
		{
			int n;
			shown.TryGetValue(placementName, out n);
			return n;
		}

		static TJPlacement latest(string placementName)
		{
			return placements.FindLast(p => p.name == placementName);
		}

		/// <summary>Host side: the shown content of the named placement asks for a purchase; returns the request to check Completed.</summary>
		public static TJActionRequest hostPurchaseRequest(string placementName, string productId)
		{
			TJActionRequest r = new TJActionRequest();
			if (OnPurchaseRequest != null) OnPurchaseRequest(latest(placementName), r, productId);
			return r;
		}

		public static TJActionRequest hostRewardRequest(string placementName, string itemId, int quantity)
		{
			TJActionRequest r = new TJActionRequest();
			if (OnRewardRequest != null) OnRewardRequest(latest(placementName), r, itemId, quantity);
			return r;
		}

		public static void hostReset()
		{
			OnContentReady = null; OnPurchaseRequest = null; OnRewardRequest = null;
			placements.Clear(); filled.Clear(); shown.Clear();
		}
	}
}
