using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Scene singleton between the game and Photon: it says whether this client may act in the
    /// running match, keeps which parts of the game (matchmaking, game match, online play) are
    /// enabled, passes the connection, lobby and room calls on to PhotonNetwork, shows the rooms and
    /// their players in the lobby, and applies the synch actions the other clients send.
    /// </summary>
    public class RK_Multiplayer : MonoBehaviourPunCallbacks
    {
        #region Public Fields

        /// <summary>
        /// The scene's lobby, match status panel, action tool and chat, through which the online
        /// half shows rooms and players and applies the received synch actions.
        /// </summary>
        public RK_MatchMaking _RKUI_MatchMaking;
        public RK_Status _RKUI_Status;
        public RK_ActionToolManager _RKUI_ActionToolManager;
        public RK_ChatManager _RKUI_ChatManager;

        #endregion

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
        /// The lobby's rooms by name, as the room list updates leave them.
        /// </summary>
        private Dictionary<string, RoomInfo> m_RoomList;
        /// <summary>
        /// Actor numbers of players who left the running match, for the master client to remove
        /// once the synch actions received before they left have been applied.
        /// </summary>
        private List<int> m_LeftPlayers;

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
            m_RoomList = new Dictionary<string, RoomInfo>();
            m_LeftPlayers = new List<int>();
        }

        #endregion

        #region Update

        /// <summary>
        /// Online, each frame: the avatar of the settings goes to the player property, then the
        /// first received synch action is applied, one a frame, so that the match's state machine
        /// runs between two of them as it did on the client that sent them. With none waiting, a
        /// player who left the match is removed by the master client, once, and the removal goes to
        /// the others as a synch action.
        /// </summary>
        void Update()
        {
            if (false == PhotonNetwork.IsConnected)
            {
                return;
            }
            SynchAvatarProperty();

            RK_SynchAction ActionToManage = RK_SynchActionsDispatcher.Instance.GetFirstSynchActionToManage();
            if (null != ActionToManage)
            {
                RK_SynchActionsDispatcher.Instance.RemoveFirstSynchActionToManage();
                ManageSynchAction(ActionToManage);
            }
            else if (m_LeftPlayers.Count > 0)
            {
                int ActorNumber = m_LeftPlayers[0];
                m_LeftPlayers.RemoveAt(0);
                if (m_EnabledGameMatch && IsLocalPlayerMasterClient())
                {
                    RK_GameManager.Instance.GameMatch.RemovePlayerByPhotonID(ActorNumber, true);
                }
            }
        }

        /// <summary>
        /// A new avatar chosen in the settings reaches the others (OnPlayerPropertiesUpdate).
        /// </summary>
        private void SynchAvatarProperty()
        {
            object AvatarID = PhotonNetwork.LocalPlayer.CustomProperties[m_AvatarIDProperty];
            if ((AvatarID is int) && ((int)AvatarID == RK_GameSettings.Instance.AvatarID))
            {
                return;
            }
            Hashtable AvatarProperty = new Hashtable();
            AvatarProperty[m_AvatarIDProperty] = RK_GameSettings.Instance.AvatarID;
            PhotonNetwork.LocalPlayer.SetCustomProperties(AvatarProperty);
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

            bool CanAct = (GameMatch.GetCurrentPlayer().PhotonID == PhotonLocalPlayer());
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
        /// Forgets what the last connection left behind, so the lobby screen starts clean: the
        /// players who left and, once that connection is gone, its rooms. While connected the room
        /// list is the lobby's own, kept up by its updates, which carry only what changed.
        /// </summary>
        public void ResetOnDisconnected()
        {
            if (false == PhotonNetwork.IsConnected)
            {
                m_RoomList.Clear();
            }
            m_LeftPlayers.Clear();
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

        #region Synch Actions

        /// <summary>
        /// Applies one synch action received from another client through the game's own calls,
        /// with SynchClients false so that it is not sent back out.
        /// </summary>
        private void ManageSynchAction(RK_SynchAction ActionToManage)
        {
            RK_GameMatch GameMatch = RK_GameManager.Instance.GameMatch;
            RK_Player Player = GameMatch.GetPlayerByID(ActionToManage.PlayerID);
            switch (ActionToManage.SynchActionID)
            {
                case RK_SYNCHACTION_ID.RK_SA_SYNCHGAMEMATCH:
                    GameMatch.ManageSynchClientsOnGameMatchCreation(ActionToManage);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_STARTGAMEMATCH:
                    _RKUI_MatchMaking.StartGameMatch(false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_REMOVEPLAYERFROMMAP:
                    GameMatch.RemovePlayerFromMap(ActionToManage.PlayerID, false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_REMOVEPLAYERBYPHOTONID:
                    // The actor number travels in the PlayerID field.
                    GameMatch.RemovePlayerByPhotonID((int)ActionToManage.PlayerID, false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_FORCENEXTTURN:
                    GameMatch.GameMatchStatus.ForceNextTurn(false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_NEXTPLAYER:
                    _RKUI_Status.NextPlayer();
                    break;
                case RK_SYNCHACTION_ID.RK_SA_CHOOSECONTINENT:
                    GameMatch.SynchAssignPlayerToContinent(ActionToManage.PlayerID, ActionToManage.ContinentID, ActionToManage.Position);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_ASSIGNPLAYERTOTERRITORY:
                    GameMatch.AssignPlayerToTerritory(ActionToManage.PlayerID, ActionToManage.TerritoryID, false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_ADDMATERIALBYTERRITORY:
                    Player.AddMaterialByTerritory(ActionToManage.TerritoryID, false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_ADDASSETTOTERRITORY:
                    Player.AddAssetToTerritory(GameMatch.Map.GetTerritoryByID(ActionToManage.TerritoryID), ActionToManage.Assets, false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_ASSIGNMATERIALETOPLAYERONTRADEWITHCHINA:
                    GameMatch.AssignMaterialToPlayerOnTradeWithChina(ActionToManage.ContinentID, ActionToManage.MaterialID, ActionToManage.PlayerID, false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_MANAGEACTION:
                    Player.ManageAction(GameMatch.Map.GetTerritoryByID(ActionToManage.TerritoryID), false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_APPLYACTION:
                    Player.ApplyAction(false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_REMOVEACTION:
                    Player.RemoveAction(false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_INCASSETTOUSE:
                    Player.ActiveAction.IncAssetsToUse(false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_DECASSETTOUSE:
                    Player.ActiveAction.DecAssetsToUse(false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_MANAGEATTACKBEFORE:
                    _RKUI_ActionToolManager.ManageAttackBefore(false);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_MANAGEATTACKAFTER:
                    _RKUI_ActionToolManager.SynchManageAttackAfter(false, ActionToManage);
                    break;
                case RK_SYNCHACTION_ID.RK_SA_ADDMSGTOCHAT:
                    _RKUI_ChatManager.AddMessageToChat(ActionToManage.PlayerID, ActionToManage.ChatMsg);
                    break;
                default:
                    Debug.LogWarning("RK_Multiplayer: unknown synch action " + ActionToManage.SynchActionID.ToString());
                    break;
            }
        }

        #endregion

        #region Lobby & Room Players

        /// <summary>
        /// The room list shows each room's name, the Prefix, then its players and the most it takes.
        /// </summary>
        private void ShowRoomList()
        {
            List<string> RoomsNames = new List<string>();
            foreach (RoomInfo Room in m_RoomList.Values)
            {
                RoomsNames.Add(Room.Name + m_RoomTextPrefix + Room.PlayerCount.ToString() + "/" + Room.MaxPlayers.ToString());
            }
            _RKUI_MatchMaking.UpdateGameMatchToList(RoomsNames);
        }

        /// <summary>
        /// One lobby row per player of the room, by actor number, with the master and local flags.
        /// </summary>
        private void ShowRoomPlayers()
        {
            _RKUI_MatchMaking.ResetPlayersList();
            foreach (Player RoomPlayer in PhotonNetwork.PlayerList)
            {
                AddRoomPlayer(RoomPlayer);
            }
            // Rows destroyed this frame still counted when the new rows took their colours.
            _RKUI_MatchMaking.UpdatePlayerColor();
        }

        private void AddRoomPlayer(Player RoomPlayer)
        {
            _RKUI_MatchMaking.SelectPlayer(RoomPlayer.ActorNumber, RoomPlayer.NickName, RoomPlayer.IsMasterClient, RoomPlayer.IsLocal, AvatarIDOf(RoomPlayer));
        }

        /// <summary>
        /// The player's avatar property; Unknown while it has none.
        /// </summary>
        private int AvatarIDOf(Player RoomPlayer)
        {
            object AvatarID = RoomPlayer.CustomProperties[m_AvatarIDProperty];
            return (AvatarID is int) ? (int)AvatarID : (int)RK_PLAYER_ID.Unknown;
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
            m_RoomList.Clear();
            m_LeftPlayers.Clear();
        }

        public override void OnJoinedLobby()
        {
            Debug.Log("RK_Multiplayer: joined the lobby");
            m_RoomList.Clear();
            ShowRoomList();
        }

        /// <summary>
        /// The update holds the rooms that changed; those no longer listed leave the list.
        /// </summary>
        public override void OnRoomListUpdate(List<RoomInfo> roomList)
        {
            foreach (RoomInfo Room in roomList)
            {
                if (Room.RemovedFromList)
                {
                    m_RoomList.Remove(Room.Name);
                }
                else
                {
                    m_RoomList[Room.Name] = Room;
                }
            }
            ShowRoomList();
        }

        public override void OnCreateRoomFailed(short returnCode, string message)
        {
            Debug.Log("RK_Multiplayer: room not created (" + returnCode.ToString() + " " + message + ")");
            RK_MessageManager.Instance.AddMessage(message, RK_MESSAGE_TYPE.Warning);
        }

        public override void OnJoinRoomFailed(short returnCode, string message)
        {
            Debug.Log("RK_Multiplayer: room not joined (" + returnCode.ToString() + " " + message + ")");
            RK_MessageManager.Instance.AddMessage(message, RK_MESSAGE_TYPE.Warning);
        }

        /// <summary>
        /// In the room: its players' rows, and this client's synch object, copied on the others.
        /// </summary>
        public override void OnJoinedRoom()
        {
            Debug.Log("RK_Multiplayer: joined room " + PhotonNetwork.CurrentRoom.Name + " as " + PhotonNetwork.LocalPlayer.ToString());
            ShowRoomPlayers();
            RK_GameManager.Instance.InstanceSynchActionPrefab();
        }

        public override void OnLeftRoom()
        {
            Debug.Log("RK_Multiplayer: left the room");
            m_LeftPlayers.Clear();
            if (m_EnabledMatchMaking)
            {
                _RKUI_MatchMaking.ResetPlayersList();
            }
        }

        public override void OnPlayerEnteredRoom(Player newPlayer)
        {
            Debug.Log("RK_Multiplayer: " + newPlayer.ToString() + " entered the room");
            if (m_EnabledMatchMaking)
            {
                AddRoomPlayer(newPlayer);
            }
        }

        /// <summary>
        /// In the lobby the player's row goes; from a running match the player is removed (Update).
        /// </summary>
        public override void OnPlayerLeftRoom(Player otherPlayer)
        {
            Debug.Log("RK_Multiplayer: " + otherPlayer.ToString() + " left the room");
            if (m_EnabledGameMatch)
            {
                m_LeftPlayers.Add(otherPlayer.ActorNumber);
            }
            else if (m_EnabledMatchMaking)
            {
                _RKUI_MatchMaking.RemovePlayer(otherPlayer.ActorNumber);
            }
        }

        /// <summary>
        /// The rows show the new master.
        /// </summary>
        public override void OnMasterClientSwitched(Player newMasterClient)
        {
            Debug.Log("RK_Multiplayer: " + newMasterClient.ToString() + " is the master client");
            if (m_EnabledMatchMaking)
            {
                ShowRoomPlayers();
            }
        }

        public override void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
            if (m_EnabledMatchMaking && changedProps.ContainsKey(m_AvatarIDProperty))
            {
                _RKUI_MatchMaking.UpdatePlayer(targetPlayer.ActorNumber, AvatarIDOf(targetPlayer));
            }
        }

        #endregion
    }
}
