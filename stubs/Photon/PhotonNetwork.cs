// Stand-in for PUN 2's PhotonNetwork and SceneManagerHelper (Photon.Pun; the Photon library is not
// available here): the client's connection, lobby and room state, its operations and its network
// instantiation. This client has no server: ConnectUsingSettings finds none set, reports the
// failure through OnDisconnected and the client stays disconnected, so every lobby and room
// operation is refused. PhotonNetwork.Instantiate works locally: the copy is owned by this client.
// Callbacks are queued and delivered between frames by a DontDestroyOnLoad GameObject
// ("PhotonHandler") whose Update hands each one to every active and enabled
// MonoBehaviourPunCallbacks.
using System;
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        #region State

        // Filled by the server connection; this client has none, so they keep their defaults.
        private static bool s_Connected;
        private static bool s_InLobby;
        private static Room s_CurrentRoom;

        private static readonly Player s_LocalPlayer = new Player(-1, "", true);

        // Number of the last view this client instantiated.
        private static int s_LastViewNumber;

        // Views per actor: a ViewID is owner actor number * ViewsPerActor + the owner's count.
        private const int ViewsPerActor = 1000;

        #endregion

        #region Connection

        /// <summary>True while connected to the server.</summary>
        public static bool IsConnected
        {
            get { return s_Connected; }
        }

        /// <summary>True while connected and able to take lobby and room operations.</summary>
        public static bool IsConnectedAndReady
        {
            get { return s_Connected; }
        }

        /// <summary>
        /// Connects to the server set for this client. None is set: the failure is reported by
        /// OnDisconnected(ExceptionOnConnect) on the next frame and false is returned.
        /// </summary>
        public static bool ConnectUsingSettings()
        {
            if (s_Connected)
            {
                Debug.LogWarning("PhotonNetwork.ConnectUsingSettings: the client is already connected.");
                return false;
            }
            Debug.LogWarning("PhotonNetwork.ConnectUsingSettings: no server is set; the client stays disconnected.");
            QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnDisconnected(DisconnectCause.ExceptionOnConnect); });
            return false;
        }

        /// <summary>Ends the connection; OnDisconnected follows. Nothing happens when not connected.</summary>
        public static void Disconnect()
        {
            if (!s_Connected)
            {
                return;
            }
            s_Connected = false;
            s_InLobby = false;
            s_CurrentRoom = null;
            s_LocalPlayer.ActorNumber = -1;
            QueueCallback(delegate (MonoBehaviourPunCallbacks target) { target.OnDisconnected(DisconnectCause.DisconnectByClientLogic); });
        }

        #endregion

        #region Lobby

        /// <summary>True while in the lobby (receiving its room list).</summary>
        public static bool InLobby
        {
            get { return s_InLobby; }
        }

        public static bool JoinLobby()
        {
            if (s_InLobby)
            {
                Debug.LogWarning("PhotonNetwork.JoinLobby: the client is already in the lobby.");
                return false;
            }
            return RefuseWithoutServer("JoinLobby");
        }

        public static bool LeaveLobby()
        {
            if (!s_InLobby)
            {
                Debug.LogWarning("PhotonNetwork.LeaveLobby: the client is not in the lobby.");
                return false;
            }
            return RefuseWithoutServer("LeaveLobby");
        }

        #endregion

        #region Rooms

        /// <summary>True while in a room.</summary>
        public static bool InRoom
        {
            get { return null != s_CurrentRoom; }
        }

        /// <summary>The room the client is in, or null.</summary>
        public static Room CurrentRoom
        {
            get { return s_CurrentRoom; }
        }

        /// <summary>Creates a room of that name and joins it (OnCreatedRoom, OnJoinedRoom).</summary>
        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null)
        {
            if (InRoom)
            {
                Debug.LogError("PhotonNetwork.CreateRoom: the client is already in a room.");
                return false;
            }
            return RefuseWithoutServer("CreateRoom");
        }

        /// <summary>Joins the room of that name (OnJoinedRoom, or OnJoinRoomFailed).</summary>
        public static bool JoinRoom(string roomName)
        {
            if (InRoom)
            {
                Debug.LogError("PhotonNetwork.JoinRoom: the client is already in a room.");
                return false;
            }
            return RefuseWithoutServer("JoinRoom");
        }

        /// <summary>Leaves the current room (OnLeftRoom).</summary>
        public static bool LeaveRoom()
        {
            if (!InRoom)
            {
                Debug.LogError("PhotonNetwork.LeaveRoom: the client is not in a room.");
                return false;
            }
            return RefuseWithoutServer("LeaveRoom");
        }

        // Lobby and room operations go to the server; with none connected they are refused.
        private static bool RefuseWithoutServer(string operation)
        {
            Debug.LogError("PhotonNetwork." + operation + ": the client is not connected to a server.");
            return false;
        }

        #endregion

        #region Players

        /// <summary>This client's player; its actor number is -1 outside a room.</summary>
        public static Player LocalPlayer
        {
            get { return s_LocalPlayer; }
        }

        /// <summary>The local player's name, as the other players see it.</summary>
        public static string NickName
        {
            get { return s_LocalPlayer.NickName; }
            set { s_LocalPlayer.NickName = value; }
        }

        /// <summary>The players of the current room by actor number; empty outside a room.</summary>
        public static Player[] PlayerList
        {
            get { return InRoom ? s_CurrentRoom.PlayersByActorNumber() : new Player[0]; }
        }

        /// <summary>True when this client is the master client of its room.</summary>
        public static bool IsMasterClient
        {
            get { return s_LocalPlayer.IsMasterClient; }
        }

        #endregion

        #region Instantiation

        /// <summary>
        /// Instantiates the prefab registered under prefabName (Resources.Load) at that position and
        /// rotation, owned by this client: its PhotonView gets a new ViewID and IsMine before the
        /// copy wakes. The interest group is not used. Returns null when there is no such prefab or
        /// it has no PhotonView.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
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

            int viewID = Math.Max(s_LocalPlayer.ActorNumber, 0) * ViewsPerActor + (++s_LastViewNumber);
            instance.GetComponent<PhotonView>().SetOwnership(viewID, s_LocalPlayer, true);
            instance.SetActive(prefabActive);
            return instance;
        }

        #endregion

        #region Callbacks

        private static readonly Queue<Action<MonoBehaviourPunCallbacks>> s_Callbacks = new Queue<Action<MonoBehaviourPunCallbacks>>();
        private static PhotonHandler s_Handler;

        // Queues a callback for every MonoBehaviourPunCallbacks, delivered at the handler's next
        // Update.
        private static void QueueCallback(Action<MonoBehaviourPunCallbacks> callback)
        {
            if (null == s_Handler)
            {
                // A handler that was there and is gone went with the engine's objects (Engine.Reset):
                // what it had not delivered yet was for those objects.
                if (!ReferenceEquals(s_Handler, null))
                {
                    s_Callbacks.Clear();
                }
                GameObject handlerObject = new GameObject("PhotonHandler");
                UnityEngine.Object.DontDestroyOnLoad(handlerObject);
                s_Handler = handlerObject.AddComponent<PhotonHandler>();
            }
            s_Callbacks.Enqueue(callback);
        }

        // Delivers the callbacks queued before this call, in order, to every active and enabled
        // MonoBehaviourPunCallbacks; those queued meanwhile wait for the next frame. An exception in
        // a callback is logged and the others still run.
        internal static void DispatchCallbacks()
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

    /// <summary>Delivers PhotonNetwork's queued callbacks once a frame.</summary>
    internal sealed class PhotonHandler : MonoBehaviour
    {
        private void Update()
        {
            PhotonNetwork.DispatchCallbacks();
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
