// Stand-in for PUN 2's PhotonNetwork and SceneManagerHelper (Photon.Pun; the Photon library is not
// available here): the client's connection, lobby and room state, its operations, its network
// instantiation and the serialization of its views. The server is the relay that stands in for the
// Photon cloud (stubs/PhotonServer), at the address the environment variable RAWSIKO_PHOTON_SERVER
// gives ("host:port", this machine's); with none set, ConnectUsingSettings reports the failure
// through OnDisconnected, the client stays disconnected and lobby and room operations are refused.
// The network is read on a background thread (PhotonConnection); everything it brings reaches the
// game on the main thread, between frames, from a DontDestroyOnLoad GameObject ("PhotonHandler")
// whose Update hands each queued callback to every active and enabled MonoBehaviourPunCallbacks,
// applies the messages received, each followed by its callbacks, and calls OnPhotonSerializeView
// (every SerializeEveryFrames frames: writing on this client's views and sending what was written,
// reading on the others' copies with what their owner wrote, one update a send tick, in the order
// they arrived).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        #region State

        /// <summary>The setting that points the client at the server, "host:port".</summary>
        private const string ServerSetting = "RAWSIKO_PHOTON_SERVER";

        // The link to the server, from ConnectUsingSettings to Disconnect; s_Connected once the
        // server has answered.
        private static PhotonConnection s_Connection;
        private static bool s_Connected;
        private static bool s_InLobby;
        private static Room s_CurrentRoom;

        private static Player s_LocalPlayer = new Player(-1, "", true);

        // Number of the last view this client instantiated.
        private static int s_LastViewNumber;

        // Views per actor: a ViewID is owner actor number * ViewsPerActor + the owner's count.
        private const int ViewsPerActor = 1000;

        // The network-instantiated views of the current room, this client's and the others' copies.
        private static readonly List<PhotonView> s_Views = new List<PhotonView>();

        // The lobby's room list as last received, to report what changed.
        private static readonly Dictionary<string, RoomInfo> s_RoomList = new Dictionary<string, RoomInfo>();

        // Frames between two send ticks: 2 frames of 0.05 s, ten ticks a second.
        private const int SerializeEveryFrames = 2;
        private static int s_Frames;

        #endregion

        #region Connection

        /// <summary>True while connected to the server.</summary>
        public static bool IsConnected
        {
            get { CheckEngineReset(); return s_Connected; }
        }

        /// <summary>True while connected and able to take lobby and room operations.</summary>
        public static bool IsConnectedAndReady
        {
            get { return IsConnected; }
        }

        /// <summary>
        /// Connects to the server that RAWSIKO_PHOTON_SERVER names, with NickName: OnConnectedToMaster
        /// follows once it answers. With none set, or nobody there, the failure is reported by
        /// OnDisconnected(ExceptionOnConnect) on the next frame and false is returned.
        /// </summary>
        public static bool ConnectUsingSettings()
        {
            CheckEngineReset();
            if (null != s_Connection)
            {
                Debug.LogWarning("PhotonNetwork.ConnectUsingSettings: the client is already connected.");
                return false;
            }
            string address = Environment.GetEnvironmentVariable(ServerSetting);
            if (string.IsNullOrEmpty(address))
            {
                Debug.LogWarning("PhotonNetwork.ConnectUsingSettings: no server is set (" + ServerSetting + "=host:port); the client stays disconnected.");
                QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnDisconnected(DisconnectCause.ExceptionOnConnect); });
                return false;
            }
            try
            {
                s_Connection = new PhotonConnection(address);
            }
            catch (Exception e)
            {
                Debug.LogWarning("PhotonNetwork.ConnectUsingSettings: no server at " + address + ": " + e.Message);
                QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnDisconnected(DisconnectCause.ExceptionOnConnect); });
                return false;
            }
            JsonObject hello = Message("connect");
            hello["name"] = s_LocalPlayer.NickName;
            Send(hello);
            QueueCallback(null);
            return true;
        }

        /// <summary>Ends the connection; OnDisconnected follows. Nothing happens when not connected.</summary>
        public static void Disconnect()
        {
            CheckEngineReset();
            if (null == s_Connection)
            {
                return;
            }
            s_Connection.Close();
            Drop();
            QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnDisconnected(DisconnectCause.DisconnectByClientLogic); });
        }

        // Forgets the connection, the lobby and the room (its views are destroyed).
        private static void Drop()
        {
            s_Connection = null;
            s_Connected = false;
            s_InLobby = false;
            s_RoomList.Clear();
            LeaveRoomHere();
        }

        #endregion

        #region Lobby

        /// <summary>True while in the lobby (receiving its room list).</summary>
        public static bool InLobby
        {
            get { CheckEngineReset(); return s_InLobby; }
        }

        /// <summary>Joins the lobby (OnJoinedLobby, then OnRoomListUpdate as the list changes).</summary>
        public static bool JoinLobby()
        {
            if (InLobby)
            {
                Debug.LogWarning("PhotonNetwork.JoinLobby: the client is already in the lobby.");
                return false;
            }
            if (!s_Connected || InRoom)
            {
                return Refuse("JoinLobby");
            }
            Send(Message("joinLobby"));
            return true;
        }

        public static bool LeaveLobby()
        {
            if (!InLobby)
            {
                Debug.LogWarning("PhotonNetwork.LeaveLobby: the client is not in the lobby.");
                return false;
            }
            Send(Message("leaveLobby"));
            return true;
        }

        #endregion

        #region Rooms

        /// <summary>True while in a room.</summary>
        public static bool InRoom
        {
            get { CheckEngineReset(); return null != s_CurrentRoom; }
        }

        /// <summary>The room the client is in, or null.</summary>
        public static Room CurrentRoom
        {
            get { CheckEngineReset(); return s_CurrentRoom; }
        }

        /// <summary>Creates a room of that name and joins it (OnJoinedRoom, or OnCreateRoomFailed).</summary>
        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null)
        {
            RoomOptions options = roomOptions ?? new RoomOptions();
            JsonObject create = EnterMessage("create", roomName);
            if (null == create)
            {
                return Refuse("CreateRoom");
            }
            create["max"] = options.MaxPlayers;
            create["open"] = options.IsOpen;
            create["visible"] = options.IsVisible;
            Send(create);
            return true;
        }

        /// <summary>Joins the room of that name (OnJoinedRoom, or OnJoinRoomFailed).</summary>
        public static bool JoinRoom(string roomName)
        {
            JsonObject join = EnterMessage("join", roomName);
            if (null == join)
            {
                return Refuse("JoinRoom");
            }
            Send(join);
            return true;
        }

        // The create or join message with this client's nickname and properties; null when the
        // client cannot enter a room now.
        private static JsonObject EnterMessage(string op, string roomName)
        {
            if (InRoom)
            {
                Debug.LogError("PhotonNetwork: the client is already in a room.");
                return null;
            }
            if (!s_Connected)
            {
                return null;
            }
            JsonObject enter = Message(op);
            enter["room"] = roomName;
            enter["name"] = s_LocalPlayer.NickName;
            enter["props"] = PhotonConnection.EncodeTable(s_LocalPlayer.CustomProperties);
            return enter;
        }

        /// <summary>Leaves the current room (OnLeftRoom, then OnConnectedToMaster once back on the server).</summary>
        public static bool LeaveRoom()
        {
            if (!InRoom)
            {
                Debug.LogError("PhotonNetwork.LeaveRoom: the client is not in a room.");
                return false;
            }
            Send(Message("leave"));
            LeaveRoomHere();
            QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnLeftRoom(); });
            return true;
        }

        // The room's views go with it, this client's own included, as the room is left.
        private static void LeaveRoomHere()
        {
            foreach (PhotonView view in s_Views)
            {
                if (null != view)
                {
                    UnityEngine.Object.Destroy(view.gameObject);
                }
            }
            s_Views.Clear();
            s_CurrentRoom = null;
            s_LocalPlayer.ActorNumber = -1;
        }

        // Lobby and room operations go to the server; with none connected they are refused.
        private static bool Refuse(string operation)
        {
            Debug.LogError("PhotonNetwork." + operation + ": the client is not connected to a server, or not where it can do that.");
            return false;
        }

        /// <summary>Sends the room's open flag, when it is the current room (Room.IsOpen).</summary>
        internal static void SendRoomOpen(Room room)
        {
            if (room == s_CurrentRoom)
            {
                JsonObject open = Message("open");
                open["value"] = room.IsOpen;
                Send(open);
            }
        }

        #endregion

        #region Players

        /// <summary>This client's player; its actor number is -1 outside a room.</summary>
        public static Player LocalPlayer
        {
            get { CheckEngineReset(); return s_LocalPlayer; }
        }

        /// <summary>The local player's name, as the other players see it (sent when entering a room).</summary>
        public static string NickName
        {
            get { return LocalPlayer.NickName; }
            set { LocalPlayer.NickName = value; }
        }

        /// <summary>The players of the current room by actor number; empty outside a room.</summary>
        public static Player[] PlayerList
        {
            get { return InRoom ? s_CurrentRoom.PlayersByActorNumber() : new Player[0]; }
        }

        /// <summary>True when this client is the master client of its room.</summary>
        public static bool IsMasterClient
        {
            get { return LocalPlayer.IsMasterClient; }
        }

        /// <summary>Sends the local player's changed properties, when in a room (Player.SetCustomProperties).</summary>
        internal static void SendProperties(Hashtable changed)
        {
            if (null != s_CurrentRoom)
            {
                JsonObject props = Message("props");
                props["props"] = PhotonConnection.EncodeTable(changed);
                Send(props);
            }
        }

        #endregion

        #region Instantiation

        /// <summary>
        /// Instantiates the prefab registered under prefabName (Resources.Load) at that position and
        /// rotation, owned by this client: its PhotonView gets a new ViewID and IsMine before the
        /// copy wakes. In a room the other clients (and later joiners) make their copy, with IsMine
        /// false. The interest group is not used. Returns null when there is no such prefab or it has
        /// no PhotonView.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            int viewID = Math.Max(LocalPlayer.ActorNumber, 0) * ViewsPerActor + (s_LastViewNumber + 1);
            GameObject instance = InstantiateView(prefabName, position, rotation, viewID, s_LocalPlayer, true);
            if (null != instance)
            {
                s_LastViewNumber++;
                if (InRoom)
                {
                    JsonObject inst = Message("inst");
                    inst["prefab"] = prefabName;
                    inst["view"] = viewID;
                    inst["pos"] = new JsonArray(position.x, position.y, position.z);
                    Vector3 angles = rotation.eulerAngles;
                    inst["rot"] = new JsonArray(angles.x, angles.y, angles.z);
                    Send(inst);
                }
            }
            return instance;
        }

        private static GameObject InstantiateView(string prefabName, Vector3 position, Quaternion rotation, int viewID, Player owner, bool isMine)
        {
            GameObject prefab = Resources.Load<GameObject>(prefabName);
            if (null == prefab)
            {
                Debug.LogError("PhotonNetwork.Instantiate: no prefab named '" + prefabName + "' is registered in Resources.");
                return null;
            }
            if (null == prefab.GetComponent<PhotonView>())
            {
                Debug.LogError("PhotonNetwork.Instantiate: prefab '" + prefabName + "' has no PhotonView.");
                return null;
            }

            // The copy is made inactive so that its ownership is set before Awake and OnEnable run.
            bool prefabActive = prefab.activeSelf;
            GameObject instance;
            prefab.SetActive(false);
            try
            {
                instance = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
            }
            finally
            {
                prefab.SetActive(prefabActive);
            }

            PhotonView view = instance.GetComponent<PhotonView>();
            view.SetOwnership(viewID, owner, isMine);
            if (null != s_CurrentRoom)
            {
                s_Views.Add(view);
            }
            instance.SetActive(prefabActive);
            return instance;
        }

        #endregion

        #region Network

        private static JsonObject Message(string op)
        {
            JsonObject message = new JsonObject();
            message["op"] = op;
            return message;
        }

        private static void Send(JsonObject message)
        {
            if (null != s_Connection)
            {
                s_Connection.Send(message);
            }
        }

        /// <summary>
        /// One frame of the client, from the handler's Update: the callbacks the game's calls
        /// queued, then the messages received, in order, each with its callbacks, so that the state
        /// they see is the one that message left (one view update a send tick: the others wait for
        /// the next tick), then on a send tick this client's views are written and sent.
        /// </summary>
        internal static void Service()
        {
            DispatchCallbacks();
            bool tick = 0 == (++s_Frames % SerializeEveryFrames);
            bool readOne = false;
            JsonObject message;
            PhotonConnection connection = s_Connection;
            while (null != connection && connection == s_Connection && connection.TryPeek(out message))
            {
                bool isData = "data" == (string)message["op"];
                if (isData && (!tick || readOne))
                {
                    break;
                }
                connection.TryDequeue(out message);
                readOne |= isData;
                try
                {
                    Handle(message);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                DispatchCallbacks();
            }
            if (tick)
            {
                WriteViews();
            }
        }

        private static void Handle(JsonObject message)
        {
            string op = (string)message["op"];
            switch (op)
            {
                case "connected":
                    s_Connected = true;
                    QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnConnectedToMaster(); });
                    return;
                case "closed":
                    Debug.LogWarning("PhotonNetwork: the connection to the server broke.");
                    Drop();
                    QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnDisconnected(DisconnectCause.Exception); });
                    return;
                case "joinedLobby":
                    s_InLobby = true;
                    s_RoomList.Clear();
                    QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnJoinedLobby(); });
                    return;
                case "leftLobby":
                    s_InLobby = false;
                    return;
                case "rooms":
                    if (s_InLobby)
                    {
                        UpdateRoomList((JsonArray)message["rooms"]);
                    }
                    return;
                case "joined":
                    Joined(message);
                    return;
                case "failed":
                    short code = (short)(int)message["code"];
                    string reason = (string)message["msg"];
                    if ("create" == (string)message["of"])
                    {
                        QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnCreateRoomFailed(code, reason); });
                    }
                    else
                    {
                        QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnJoinRoomFailed(code, reason); });
                    }
                    return;
                case "left":
                    // Back on the server, out of the room (LeaveRoom has already left it here).
                    QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnConnectedToMaster(); });
                    return;
            }

            // The rest are news of the room, which may still come after this client left it.
            if (null == s_CurrentRoom)
            {
                return;
            }
            int actor = (int)message["actor"];
            Player player = s_CurrentRoom.GetPlayer(actor);
            switch (op)
            {
                case "entered":
                    Player newPlayer = NewPlayer(message);
                    s_CurrentRoom.AddPlayer(newPlayer);
                    QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnPlayerEnteredRoom(newPlayer); });
                    break;
                case "gone":
                    PlayerGone(actor, (int)message["master"]);
                    break;
                case "props":
                    if (null != player)
                    {
                        Hashtable changed = PhotonConnection.DecodeTable(message["props"] as JsonObject);
                        if (!player.IsLocal)
                        {
                            player.MergeProperties(changed);
                        }
                        QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnPlayerPropertiesUpdate(player, changed); });
                    }
                    break;
                case "inst":
                    if (null != player)
                    {
                        JsonArray pos = (JsonArray)message["pos"];
                        JsonArray rot = (JsonArray)message["rot"];
                        InstantiateView((string)message["prefab"], new Vector3((float)pos[0], (float)pos[1], (float)pos[2]),
                            Quaternion.Euler((float)rot[0], (float)rot[1], (float)rot[2]), (int)message["view"], player, false);
                    }
                    break;
                case "data":
                    ReadView((int)message["view"], (JsonArray)message["values"]);
                    break;
            }
        }

        private static Player NewPlayer(JsonNode description)
        {
            Player player = new Player((int)description["actor"], (string)description["name"], false);
            player.MergeProperties(PhotonConnection.DecodeTable(description["props"] as JsonObject));
            return player;
        }

        // This client is in the room: its players (this client's among them), then its callbacks.
        private static void Joined(JsonObject message)
        {
            s_InLobby = false;
            s_RoomList.Clear();
            Room room = new Room((string)message["room"], (bool)message["open"], (int)message["max"]);
            room.MasterClientId = (int)message["master"];
            s_LocalPlayer.ActorNumber = (int)message["actor"];
            foreach (JsonNode description in (JsonArray)message["players"])
            {
                room.AddPlayer((int)description["actor"] == s_LocalPlayer.ActorNumber ? s_LocalPlayer : NewPlayer(description));
            }
            s_CurrentRoom = room;
            QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnJoinedRoom(); });
        }

        // A player left the room: its views go, the master may change.
        private static void PlayerGone(int actor, int master)
        {
            Player player = s_CurrentRoom.GetPlayer(actor);
            if (null == player)
            {
                return;
            }
            s_CurrentRoom.RemovePlayer(actor);
            foreach (PhotonView view in s_Views)
            {
                if (null != view && view.Owner == player)
                {
                    UnityEngine.Object.Destroy(view.gameObject);
                }
            }
            s_Views.RemoveAll(view => null == view || view.Owner == player);
            bool switched = s_CurrentRoom.MasterClientId != master;
            s_CurrentRoom.MasterClientId = master;
            Player newMaster = s_CurrentRoom.GetPlayer(master);
            QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnPlayerLeftRoom(player); });
            if (switched && null != newMaster)
            {
                QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnMasterClientSwitched(newMaster); });
            }
        }

        // The server sends the whole list; the callback gets what changed, with the rooms no longer
        // listed marked RemovedFromList.
        private static void UpdateRoomList(JsonArray rooms)
        {
            List<RoomInfo> changed = new List<RoomInfo>();
            Dictionary<string, RoomInfo> listed = new Dictionary<string, RoomInfo>();
            foreach (JsonNode node in rooms)
            {
                RoomInfo info = new RoomInfo((string)node["name"], (bool)node["open"], (int)node["count"], (int)node["max"]);
                listed[info.Name] = info;
                RoomInfo before;
                if (!s_RoomList.TryGetValue(info.Name, out before) || before.IsOpen != info.IsOpen || before.PlayerCount != info.PlayerCount)
                {
                    changed.Add(info);
                }
            }
            foreach (RoomInfo before in s_RoomList.Values)
            {
                if (!listed.ContainsKey(before.Name))
                {
                    RoomInfo removed = new RoomInfo(before.Name, before.IsOpen, before.PlayerCount, before.MaxPlayers);
                    removed.RemovedFromList = true;
                    changed.Add(removed);
                }
            }
            s_RoomList.Clear();
            foreach (KeyValuePair<string, RoomInfo> pair in listed)
            {
                s_RoomList.Add(pair.Key, pair.Value);
            }
            if (changed.Count > 0)
            {
                QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnRoomListUpdate(changed); });
            }
        }

        // This client's views write what changed; what they wrote goes to the others.
        private static void WriteViews()
        {
            s_Views.RemoveAll(view => null == view);
            foreach (PhotonView view in s_Views.ToArray())
            {
                if (!view.IsMine || !view.isActiveAndEnabled)
                {
                    continue;
                }
                PhotonStream stream = new PhotonStream(true, null);
                Serialize(view, stream);
                if (stream.Count > 0)
                {
                    JsonObject data = Message("data");
                    data["view"] = view.ViewID;
                    data["values"] = PhotonConnection.EncodeValues(stream.ToArray());
                    Send(data);
                }
            }
        }

        // The others' copy of the view reads what its owner wrote.
        private static void ReadView(int viewID, JsonArray values)
        {
            foreach (PhotonView view in s_Views)
            {
                if (null != view && view.ViewID == viewID && !view.IsMine)
                {
                    Serialize(view, new PhotonStream(false, PhotonConnection.DecodeValues(values)));
                    return;
                }
            }
        }

        // Every IPunObservable component of the view's GameObject, in order, on the one stream.
        private static void Serialize(PhotonView view, PhotonStream stream)
        {
            PhotonMessageInfo info = new PhotonMessageInfo();
            foreach (IPunObservable observed in view.GetComponents<IPunObservable>())
            {
                try
                {
                    observed.OnPhotonSerializeView(stream, info);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        #endregion

        #region Callbacks

        private static readonly Queue<Action<MonoBehaviourPunCallbacks>> s_Callbacks = new Queue<Action<MonoBehaviourPunCallbacks>>();
        private static PhotonHandler s_Handler;

        // A handler that was there and is gone went with the engine's objects (Engine.Reset): the
        // connection, the room, its views and the callbacks not yet delivered were that run's.
        private static void CheckEngineReset()
        {
            if (ReferenceEquals(s_Handler, null) || null != s_Handler)
            {
                return;
            }
            s_Handler = null;
            s_Callbacks.Clear();
            if (null != s_Connection)
            {
                s_Connection.Close();
            }
            Drop();
            s_LocalPlayer = new Player(-1, "", true);
        }

        // Queues a callback for every MonoBehaviourPunCallbacks, delivered at the handler's next
        // Update; null only makes sure that the handler is there.
        private static void QueueCallback(Action<MonoBehaviourPunCallbacks> callback)
        {
            CheckEngineReset();
            if (null == s_Handler)
            {
                GameObject handlerObject = new GameObject("PhotonHandler");
                UnityEngine.Object.DontDestroyOnLoad(handlerObject);
                s_Handler = handlerObject.AddComponent<PhotonHandler>();
            }
            if (null != callback)
            {
                s_Callbacks.Enqueue(callback);
            }
        }

        // Delivers the callbacks queued before this call, in order, to every active and enabled
        // MonoBehaviourPunCallbacks; those queued meanwhile wait for the next frame. An exception in
        // a callback is logged and the others still run.
        private static void DispatchCallbacks()
        {
            int count = s_Callbacks.Count;
            for (int i = 0; i < count; i++)
            {
                Action<MonoBehaviourPunCallbacks> callback = s_Callbacks.Dequeue();
                foreach (MonoBehaviourPunCallbacks target in CallbackTargets())
                {
                    if (!target.isActiveAndEnabled)
                    {
                        continue;
                    }
                    try
                    {
                        callback(target);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        private static List<MonoBehaviourPunCallbacks> CallbackTargets()
        {
            List<MonoBehaviourPunCallbacks> targets = new List<MonoBehaviourPunCallbacks>();
            foreach (GameObject root in Engine.Roots)
            {
                if (root.activeInHierarchy)
                {
                    targets.AddRange(root.GetComponentsInChildren<MonoBehaviourPunCallbacks>());
                }
            }
            return targets;
        }

        #endregion
    }

    /// <summary>Runs the client once a frame: what the network brought, the send tick, the callbacks.</summary>
    internal sealed class PhotonHandler : MonoBehaviour
    {
        private void Update()
        {
            PhotonNetwork.Service();
        }
    }

    public static class SceneManagerHelper
    {
        /// <summary>Name of the active scene.</summary>
        public static string ActiveSceneName
        {
            get { return SceneManager.GetActiveScene().name; }
        }
    }
}
