// Stands in for Photon PUN (the realtime network): connect, rooms by name or random match, master client and raised events, in one process; the other players are the host's part (the host* members).
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// Reading a missing key throws KeyNotFoundException here, as a plain Dictionary does, whereas
	/// Photon's Hashtable returns null.
	/// </summary>
	public class Hashtable : Dictionary<object, object> { }
}

public enum ReceiverGroup { Others, All, MasterClient }

public class RaiseEventOptions
{
	public ReceiverGroup Receivers;
}

public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsVisible = true;
	public bool IsOpen = true;
	public Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby { }

public class PhotonPlayer
{
	public readonly int ID;
	public readonly bool IsLocal;
	public string NickName;

	public PhotonPlayer(bool isLocal, int actorID, string nickName)
	{
		IsLocal = isLocal;
		ID = actorID;
		NickName = nickName;
	}
}

public class Room
{
	public readonly string Name;
	public byte MaxPlayers;
	public bool IsOpen, IsVisible;
	public readonly Hashtable CustomProperties = new Hashtable();
	/// <summary>Host side: everyone in the room, local player included.</summary>
	public readonly List<PhotonPlayer> hostPlayers = new List<PhotonPlayer>();
	internal PhotonPlayer master;
	internal int nextActor = 1;

	internal Room(string name, RoomOptions options)
	{
		Name = name;
		MaxPlayers = options.MaxPlayers;
		IsOpen = options.IsOpen;
		IsVisible = options.IsVisible;
		if (options.CustomRoomProperties != null)
			foreach (var p in options.CustomRoomProperties) CustomProperties[p.Key] = p.Value;
	}

	public int PlayerCount { get { return hostPlayers.Count; } }

	internal bool full { get { return MaxPlayers != 0 && hostPlayers.Count >= MaxPlayers; } }

	internal PhotonPlayer add(bool local, string nickName)
	{
		PhotonPlayer p = new PhotonPlayer(local, nextActor++, nickName);
		hostPlayers.Add(p);
		if (master == null) master = p;
		return p;
	}

	internal void remove(PhotonPlayer p)
	{
		hostPlayers.Remove(p);
		if (master == p) master = hostPlayers.FirstOrDefault();
	}
}

/// <summary>
/// Answers come a frame later, as MonoBehaviour messages to every running behaviour (OnConnectedToMaster,
/// OnJoinedRoom, OnPhotonRandomJoinFailed, OnPhotonCreateRoomFailed, OnPhotonJoinRoomFailed,
/// OnPhotonPlayerConnected, OnPhotonPlayerDisconnected, OnLeftRoom, OnDisconnectedFromPhoton) and events through OnEventCall.
/// </summary>
public static class PhotonNetwork
{
	public delegate void EventCallback(byte eventCode, object content, int senderId);

	public class SentEvent
	{
		public byte eventCode;
		public object content;
		public bool reliable;
		public ReceiverGroup receivers;
		public string room;
	}

	public static EventCallback OnEventCall;
	public static string gameVersion;
	public static bool connected { get; private set; }
	public static Room room { get; private set; }
	public static PhotonPlayer player { get; private set; }

	/// <summary>Host side: the rooms on the server.</summary>
	public static readonly List<Room> hostRooms = new List<Room>();
	/// <summary>Host side: every event the game raised to other players, in order.</summary>
	public static readonly List<SentEvent> hostSentEvents = new List<SentEvent>();
	static string nickName = "";
	static int roomCounter;

	static PhotonNetwork()
	{
		hostReset();
		Engine.onReset += hostReset;
	}

	public static void hostReset()
	{
		OnEventCall = null;
		gameVersion = null;
		connected = false;
		room = null;
		player = null;
		nickName = "";
		hostRooms.Clear();
		hostSentEvents.Clear();
		roomCounter = 0;
	}

	public static string playerName
	{
		get { return nickName; }
		set { nickName = value; if (player != null) player.NickName = value; }
	}

	public static bool inRoom { get { return room != null; } }

	public static bool isMasterClient { get { return room != null && room.master == player; } }

	public static PhotonPlayer[] otherPlayers
	{
		get { return room == null ? new PhotonPlayer[0] : room.hostPlayers.Where(p => p != player).ToArray(); }
	}

	static void answer(string message, params object[] args)
	{
		Engine.Later(() => World.broadcast(message, args));
	}

	/// <summary>
	/// Connecting here always succeeds one frame later and ignores the settings, whereas Photon
	/// connects with the app id and region from its server settings and can fail.
	/// </summary>
	public static bool ConnectUsingSettings(string version)
	{
		gameVersion = version;
		Engine.Later(() => {
			connected = true;
			World.broadcast("OnConnectedToMaster");
		});
		return true;
	}

	public static void Disconnect()
	{
		if (!connected) return;
		leave();
		connected = false;
		answer("OnDisconnectedFromPhoton");
	}

	static bool canJoin(Room r)
	{
		return r.IsOpen && !r.full;
	}

	static void enter(Room r)
	{
		room = r;
		player = r.add(true, nickName);
		World.broadcast("OnJoinedRoom");
	}

	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		if (!connected || room != null) return false;
		Engine.Later(() => {
			Room r = hostRooms.FirstOrDefault(x => x.IsVisible && canJoin(x)
				&& (expectedMaxPlayers == 0 || x.MaxPlayers == expectedMaxPlayers)
				&& (expectedCustomRoomProperties == null || expectedCustomRoomProperties.All(p => x.CustomProperties.ContainsKey(p.Key) && Equals(x.CustomProperties[p.Key], p.Value))));
			if (r == null) World.broadcast("OnPhotonRandomJoinFailed", (object)new object[] { (short)32760, "No match found" });
			else enter(r);
		});
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!connected || room != null) return false;
		// A null name becomes room1, room2 and so on in this stub, whereas Photon's server gives
		// an unnamed room a unique generated name.
		string name = roomName ?? "room" + (++roomCounter);
		Engine.Later(() => {
			if (hostRooms.Any(x => x.Name == name))
			{
				World.broadcast("OnPhotonCreateRoomFailed", (object)new object[] { (short)32766, "A game with this name exists already" });
				return;
			}
			Room r = new Room(name, roomOptions ?? new RoomOptions());
			hostRooms.Add(r);
			enter(r);
		});
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!connected || room != null) return false;
		Engine.Later(() => {
			Room r = hostRooms.FirstOrDefault(x => x.Name == roomName);
			if (r == null || !canJoin(r)) World.broadcast("OnPhotonJoinRoomFailed", (object)new object[] { (short)(r == null ? 32758 : 32765), "Game cannot be joined" });
			else enter(r);
		});
		return true;
	}

	static void leave()
	{
		if (room == null) return;
		room.remove(player);
		if (room.PlayerCount == 0) hostRooms.Remove(room);
		room = null;
		player = null;
	}

	public static bool LeaveRoom()
	{
		if (room == null) return false;
		leave();
		answer("OnLeftRoom");
		return true;
	}

	public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
	{
		if (room == null) return false;
		ReceiverGroup receivers = options == null ? ReceiverGroup.Others : options.Receivers;
		if (receivers != ReceiverGroup.MasterClient || !isMasterClient)
			hostSentEvents.Add(new SentEvent { eventCode = eventCode, content = copy(eventContent), reliable = sendReliable, receivers = receivers, room = room.Name });
		if (receivers == ReceiverGroup.All || (receivers == ReceiverGroup.MasterClient && isMasterClient))
			deliver(player, eventCode, eventContent);
		return true;
	}

	static object copy(object content)
	{
		byte[] bytes = content as byte[];
		return bytes == null ? content : bytes.ToArray();
	}

	static void deliver(PhotonPlayer sender, byte eventCode, object content)
	{
		Room at = room;
		object c = copy(content);
		Engine.Later(() => {
			if (room != null && room == at && OnEventCall != null) OnEventCall(eventCode, c, sender.ID);
		});
	}

	/// <summary>Host side: another player has made a room and waits in it as its master client.</summary>
	public static PhotonPlayer hostCreateRoom(string roomName, Hashtable properties, string otherNickName, bool visible = true, byte maxPlayers = 2)
	{
		Room r = new Room(roomName, new RoomOptions { MaxPlayers = maxPlayers, IsVisible = visible, CustomRoomProperties = properties });
		hostRooms.Add(r);
		return r.add(false, otherNickName);
	}

	/// <summary>Host side: another player joins the local player's room; null if there is none or it is full.</summary>
	public static PhotonPlayer hostJoin(string otherNickName)
	{
		if (room == null || !canJoin(room)) return null;
		PhotonPlayer p = room.add(false, otherNickName);
		answer("OnPhotonPlayerConnected", p);
		return p;
	}

	/// <summary>Host side: another player leaves its room (the local one passes the master client role on).</summary>
	public static void hostLeave(PhotonPlayer other)
	{
		Room r = hostRooms.FirstOrDefault(x => x.hostPlayers.Contains(other));
		if (r == null) return;
		r.remove(other);
		if (r.PlayerCount == 0) hostRooms.Remove(r);
		if (r == room) answer("OnPhotonPlayerDisconnected", other);
	}

	/// <summary>Host side: another player in the local player's room raises an event to it.</summary>
	public static void hostRaiseEvent(PhotonPlayer sender, byte eventCode, object content)
	{
		if (room != null && room.hostPlayers.Contains(sender)) deliver(sender, eventCode, content);
	}

	/// <summary>Host side: the connection to the server is lost.</summary>
	public static void hostDropConnection()
	{
		Disconnect();
	}
}
