using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Scene singleton between the game and Photon: it says whether this client may act in the
    /// running match, keeps which parts of the game (matchmaking, game match, online play) are
    /// enabled, and passes the connection, lobby and room calls on to PhotonNetwork.
    /// </summary>
    public class RK_Multiplayer : MonoBehaviourPunCallbacks
    {
        #region Private Fields

        private static RK_Multiplayer _instance;

        /// <summary>
        /// Separator between a room's name and what follows it in the room list's text; the
        /// matchmaking list keeps only the text before it as the room name.
        /// </summary>
        private const string m_RoomTextPrefix = " | ";
        /// <summary>
        /// A room takes as many players as the matchmaking list shows rows.
        /// </summary>
        private const int m_MaxPlayersPerRoom = 5;
        /// <summary>
        /// Key of the local player's avatar in its Photon player properties.
        /// </summary>
        private const string m_AvatarIDProperty = "AvatarID";

        private bool m_EnabledGameMatch;
        private bool m_EnabledMatchMaking;
        private bool m_EnableOnlineMultiplayer;
        /// <summary>
        /// Name of the last room this client asked to create, for ForceCreateLastRoom.
        /// </summary>
        private string m_LastRoomName;
        /// <summary>
        /// Why the connection last failed or ended; None since the last reset.
        /// </summary>
        private DisconnectCause m_LastDisconnectCause;

        #endregion

        #region Public Properties

        public static RK_Multiplayer Instance { get { return _instance; } }

        /// <summary>
        /// Room list text is the room name, this separator, then the room's details.
        /// </summary>
        public string Prefix { get { return m_RoomTextPrefix; } }

        public bool EnabledGameMatch { get { return m_EnabledGameMatch; } set { m_EnabledGameMatch = value; } }
        public bool EnabledMatchMaking { get { return m_EnabledMatchMaking; } set { m_EnabledMatchMaking = value; } }
        public bool EnableOnlineMultiplayer { get { return m_EnableOnlineMultiplayer; } set { m_EnableOnlineMultiplayer = value; } }

        public DisconnectCause LastDisconnectCause { get { return m_LastDisconnectCause; } }

        #endregion

        #region Awake & Start

        void Awake()
        {
            Debug.Log("RK_Multiplayer Awake is called");

            if ((_instance != null) && (_instance != this))
            {
                Destroy(gameObject);
                return;
            }

            _instance = this;

            m_EnabledGameMatch = false;
            m_EnabledMatchMaking = false;
            m_EnableOnlineMultiplayer = false;
            m_LastRoomName = "";
            m_LastDisconnectCause = DisconnectCause.None;
        }

        #endregion

        #region Game Match

        /// <summary>
        /// Whether this client may act in the match now. A Local match is played on this device
        /// alone, so it always may. Online it may only while the match's current player is this
        /// client's own. WarnIfRefused is for the player's own deliberate moves, such as passing
        /// the turn: a refusal then plays the wrong-operation sound. Map clicks and the action
        /// tool pass false and are refused silently.
        /// </summary>
        public bool CanDo(bool WarnIfRefused)
        {
            RK_GameMatch GameMatch = RK_GameManager.Instance.GameMatch;
            if (RK_MULTIPLAYER_TYPE.Local == GameMatch.GameMatchStatus.MultiplayerType)
            {
                return true;
            }

            bool CanAct = (GameMatch.Players.Count > 0) && (GameMatch.GetCurrentPlayer().PhotonID == PhotonLocalPlayer());
            if ((false == CanAct) && (true == WarnIfRefused))
            {
                RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
            }
            return CanAct;
        }

        /// <summary>
        /// The match is starting: the room is closed so nobody else joins it.
        /// </summary>
        public void StartGameMatch()
        {
            if (PhotonNetwork.InRoom)
            {
                PhotonNetwork.CurrentRoom.IsOpen = false;
            }
        }

        #endregion

        #region Game Server

        public bool IsConnectedAndReady()
        {
            return PhotonNetwork.IsConnectedAndReady;
        }

        /// <summary>
        /// True while the connection to the game server is up, ready or not.
        /// </summary>
        public bool IsGameServerOn()
        {
            return PhotonNetwork.IsConnected;
        }

        public bool IsLocalPlayerMasterClient()
        {
            return PhotonNetwork.IsMasterClient;
        }

        /// <summary>
        /// Photon actor number of this client's player in its room (RK_Player.PhotonID); -1 while
        /// in no room.
        /// </summary>
        public int PhotonLocalPlayer()
        {
            return PhotonNetwork.LocalPlayer.ActorNumber;
        }

        /// <summary>
        /// Connects while online play is enabled, with the player's name from the settings as
        /// nickname and the avatar as player property. The result arrives as OnConnectedToMaster
        /// or OnDisconnected.
        /// </summary>
        public void ConnectServer()
        {
            if ((false == m_EnableOnlineMultiplayer) || PhotonNetwork.IsConnected)
            {
                return;
            }
            PhotonNetwork.NickName = RK_GameSettings.Instance.AvatarPlayerName;
            Hashtable AvatarProperty = new Hashtable();
            AvatarProperty[m_AvatarIDProperty] = RK_GameSettings.Instance.AvatarID;
            PhotonNetwork.LocalPlayer.SetCustomProperties(AvatarProperty);
            PhotonNetwork.ConnectUsingSettings();
        }

        public void DisconnectServer()
        {
            if (PhotonNetwork.IsConnected)
            {
                PhotonNetwork.Disconnect();
            }
        }

        /// <summary>
        /// Forgets what the last connection left behind, so the lobby screen starts clean.
        /// </summary>
        public void ResetOnDisconnected()
        {
            m_LastDisconnectCause = DisconnectCause.None;
        }

        #endregion

        #region Lobby & Rooms

        public void JoinLobby()
        {
            if (PhotonNetwork.IsConnectedAndReady && (false == PhotonNetwork.InLobby) && (false == PhotonNetwork.InRoom))
            {
                PhotonNetwork.JoinLobby();
            }
        }

        public void LeaveLobby()
        {
            if (PhotonNetwork.InLobby)
            {
                PhotonNetwork.LeaveLobby();
            }
        }

        /// <summary>
        /// Creates the room and joins it, when connected and in no room; the name is kept for
        /// ForceCreateLastRoom either way.
        /// </summary>
        public void CreateRoom(string RoomName)
        {
            m_LastRoomName = RoomName;
            if ((false == PhotonNetwork.IsConnectedAndReady) || PhotonNetwork.InRoom)
            {
                return;
            }
            RoomOptions Options = new RoomOptions();
            Options.MaxPlayers = m_MaxPlayersPerRoom;
            Options.IsOpen = true;
            Options.IsVisible = true;
            PhotonNetwork.CreateRoom(RoomName, Options);
        }

        /// <summary>
        /// Creates again the room this client last asked for, when connected and in no room.
        /// </summary>
        public void ForceCreateLastRoom()
        {
            if (string.IsNullOrEmpty(m_LastRoomName))
            {
                return;
            }
            CreateRoom(m_LastRoomName);
        }

        /// <summary>
        /// Joins the named room, when connected and in no room.
        /// </summary>
        public void JoinRoom(string RoomName)
        {
            if ((false == PhotonNetwork.IsConnectedAndReady) || PhotonNetwork.InRoom)
            {
                return;
            }
            PhotonNetwork.JoinRoom(RoomName);
        }

        public void LeaveRoom()
        {
            if (PhotonNetwork.InRoom)
            {
                PhotonNetwork.LeaveRoom();
            }
        }

        #endregion

        #region Photon Callbacks

        /// <summary>
        /// Connected: the lobby is joined at once while the matchmaking screen is up.
        /// </summary>
        public override void OnConnectedToMaster()
        {
            Debug.Log("RK_Multiplayer: connected to the game server");
            if (m_EnabledMatchMaking)
            {
                JoinLobby();
            }
        }

        public override void OnDisconnected(DisconnectCause cause)
        {
            Debug.Log("RK_Multiplayer: disconnected from the game server (" + cause.ToString() + ")");
            m_LastDisconnectCause = cause;
        }

        #endregion
    }
}
