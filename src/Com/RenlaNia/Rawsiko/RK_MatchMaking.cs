/*
 * Runs the matchmaking screen: switching between local and online play, showing the Photon
 * connection and lobby state each frame, listing rooms in a dropdown and building one row per
 * player from a prefab. Each row lives both as a child of _RKUI_MatchPlayerList and in
 * m_AddedMatchPlayers, and its position in that list decides its color and, after a random
 * rotation, the player ID it gets in the created match. Starting a match goes through
 * OnStartGameMatch, which checks master status and player count and calls CreateGameMatch to fill
 * RK_GameManager's match. After a three-second coroutine, StartGameMatch hands over to the game UI
 * and flips the RK_Multiplayer flags. All network calls go through RK_Multiplayer.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_MatchMaking : MonoBehaviour
    {
        public GameObject _RKUI_LocalMultiplayerPanel;
        public GameObject _RKUI_OnlineMultiplayerPanel;
        public InputField _RKUI_GameMatchName;
        public InputField _RKUI_GameServerStatus;
        public Text _RKUI_GameServerLabel;
        public Text _RKUI_LobbyLabel;
        public GameObject _RKUI_AddPlayerToGameMatch;
        public GameObject _RKUI_AddPlayerToGameMatchFrame;
        public GameObject _RKUI_StartGameMatch;
        public GameObject _RKUI_MatchPlayerList;
        public GameObject _RKUI_MatchPlayerPrefab;
        public GameObject _RKUI_OnlineGameMatches;
        public GameObject _RKUI_AddGameMatchFrame;
        public GameObject _RKUI_AddGameMatchButton;
        public Dropdown _RKUI_GameMatchList;
        public GameObject _RKUI_AvatarList;
        public Button _RKUI_StartMatchButton_UIManager;
        public Button _RKUI_CloseButton_UIManager;
        public GameObject _RKUI_StartGameMatchButtonFrame;
        public GameObject _RKUI_StartGameMatchButton;
        public Button _RKUI_LocalButton;
        public Button _RKUI_OnlineButton;
        /// <summary>
        /// Tint given to whichever of the Local and Online buttons is active; the other one is set
        /// back to white.
        /// </summary>
        Color m_SelectedButtonColor;
        /// <summary>
        /// Orange lobby-label color, shown whenever PhotonNetwork.InRoom is true, whether or not
        /// InLobby is also set.
        /// </summary>
        Color m_LobbyDisabledColor;
        public GameObject _RKUI_DebugMessages;
        /// <summary>
        /// Only a local switch; AddDebugMessage also logs to the console when
        /// RK_GameSettings.ActiveLogMessages is on.
        /// </summary>
        bool m_ActiveDebugLog = false;
        /// <summary>
        /// Chooses between the local and online branches in Update, OnEnable, SelectPlayer,
        /// RemovePlayer and CreateGameMatchPlayers; only SetMultiplayerType assigns it.
        /// </summary>
        RK_MULTIPLAYER_TYPE m_MultiplayerType;
        /// <summary>
        /// Written by UpdateLastGameServerStatus; no other code here reads it.
        /// </summary>
        string m_LastGameServerStatus;
        /// <summary>
        /// Rows in insertion order; the index is the color slot and the base for player IDs. It is
        /// created lazily by ResetPlayersList, so Start must run before SelectPlayer, RemovePlayer
        /// or AddedMatchPlayers touch it.
        /// </summary>
        List<GameObject> m_AddedMatchPlayers;

        private void Awake()
        {
           
        }        
        // Start is called before the first frame update
        void Start()
        {
            // Start also fills the dropdown with just the placeholder entry and clears any rows,
            // so the screen opens empty.
            _RKUI_AvatarList.transform.localScale = new Vector3(1.5f, 1.5f, 1);
            UpdateGameMatchToList(null);
            ResetPlayersList();

            m_LobbyDisabledColor = new Color(1, 0.5f, 0, 1);

            m_SelectedButtonColor = new Color(0, 1, 0, 0.65f);
            // SetMultiplayerType returns early when the current type is already Local, so the
            // panels and button colors it sets are only applied if the field held another value
            // before this call.
            SetMultiplayerType((int)RK_MULTIPLAYER_TYPE.Local);
            _RKUI_LocalButton.Select();
            _RKUI_GameServerStatus.readOnly = true;
            _RKUI_StartGameMatchButton.GetComponent<Button>().interactable = true;
        }

        // Update is called once per frame
        void Update()
        {
            UpdateGameServer();
            // Hides the start button only for an online non-master client; it is shown for the
            // online master and always in local mode. OnStartGameMatch checks master status again
            // when the button is pressed.
            if ((RK_MULTIPLAYER_TYPE.Online == m_MultiplayerType) && (RK_Multiplayer.Instance.IsLocalPlayerMasterClient()))
            {
                _RKUI_StartGameMatchButtonFrame.SetActive(true);
                _RKUI_StartGameMatchButton.SetActive(true);
            }
            else if ((RK_MULTIPLAYER_TYPE.Online == m_MultiplayerType) && (false == RK_Multiplayer.Instance.IsLocalPlayerMasterClient()))
            {
                _RKUI_StartGameMatchButtonFrame.SetActive(false);
                _RKUI_StartGameMatchButton.SetActive(false);
            }
            else
            {
                _RKUI_StartGameMatchButtonFrame.SetActive(true);
                _RKUI_StartGameMatchButton.SetActive(true);
            }
        }

        public void UpdateLastGameServerStatus(string status)
        {
            m_LastGameServerStatus = status;
        }

        /// <summary>
        /// Refreshes the server and lobby indicators each frame and does nothing in local mode.
        /// Server label: green when connected and ready, red otherwise. Lobby label: orange while
        /// in a room, else green if in the lobby and red if not.
        /// </summary>
        void UpdateGameServer()
        {
            if (RK_MULTIPLAYER_TYPE.Local == m_MultiplayerType)
            {
                return;
            }

            Color Col;
            Col = (true == PhotonNetwork.IsConnectedAndReady) ? Color.green : Color.red;
            _RKUI_GameServerLabel.color = Col;

            if (false == PhotonNetwork.IsConnectedAndReady)
            {
                _RKUI_GameServerStatus.text = I2.Loc.ScriptLocalization.IM_DISCONNECTED;
            }
            else
            {
                _RKUI_GameServerStatus.text = I2.Loc.ScriptLocalization.IM_CONNECTED;
            }
            if (true == PhotonNetwork.InLobby)
            {
                Col = (true == PhotonNetwork.InRoom) ? m_LobbyDisabledColor : Color.green;
                _RKUI_LobbyLabel.color = Col;
            }
            else
            {
                Col = (true == PhotonNetwork.InRoom) ? m_LobbyDisabledColor : Color.red;
                _RKUI_LobbyLabel.color = Col;
            }
        }

        /// <summary>
        /// Puts RK_Multiplayer into matchmaking mode each time the panel is shown. The whole block
        /// is skipped when RK_Multiplayer.Instance is null.
        /// </summary>
        private void OnEnable()
        {
            AddDebugMessage("RK_MatchMaking: OnEnable()", RK_MESSAGE_TYPE.Info);
            if (null != RK_Multiplayer.Instance)
            {
                RK_Multiplayer.Instance.EnabledMatchMaking = true;
                RK_Multiplayer.Instance.EnabledGameMatch = false;
                RK_Multiplayer.Instance.ResetOnDisconnected();
                // In online mode an existing connection only needs to rejoin the lobby, while a
                // missing one gets a cleared room list and a new connect. In local mode any live
                // connection is dropped.
                if (m_MultiplayerType == RK_MULTIPLAYER_TYPE.Online)
                {
                    if (true == RK_Multiplayer.Instance.IsConnectedAndReady())
                    {
                        RK_Multiplayer.Instance.JoinLobby();
                    }
                    else
                    {
                        UpdateGameMatchToList(null);                 
                        RK_Multiplayer.Instance.ConnectServer();
                    }
                }
                else 
                {
                    if (true == RK_Multiplayer.Instance.IsConnectedAndReady())
                    {
                        RK_Multiplayer.Instance.DisconnectServer();
                    }
                }
            }
            // Re-enables the start button that OnStartGameMatch disabled, so the screen can start
            // another match after being reopened.
            _RKUI_StartGameMatchButton.GetComponent<Button>().interactable = true;
        }

        /// <summary>
        /// Clears the tracked list and destroys every row object under _RKUI_MatchPlayerList. Unity
        /// defers Destroy to the end of the frame, so childCount and GetChild(i) stay valid for the
        /// whole loop.
        /// </summary>
        public void ResetPlayersList()
        {
            if (null == m_AddedMatchPlayers)
            {
                m_AddedMatchPlayers = new List<GameObject>();
            }
            m_AddedMatchPlayers.Clear();

            for (int i = 0; i < _RKUI_MatchPlayerList.transform.childCount; i++)
            {
                GameObject.Destroy(_RKUI_MatchPlayerList.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Both normal and selected colors are set so the tint stays the same whether or not the
        /// button currently has focus.
        /// </summary>
        void SetButtonColor(Button button, Color color)
        {
            ColorBlock cb = button.colors;
            cb.normalColor = color;
            cb.selectedColor = color;
            button.colors = cb;
        }

        /// <summary>
        /// Takes an int so it can be wired to a UI button event. Any value other than the Online
        /// enum value is treated as Local. Both branches reset the player rows, because rows from
        /// one mode carry the other mode's remove handler.
        /// </summary>
        public void SetMultiplayerType(int Type)
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            if ((int)RK_MULTIPLAYER_TYPE.Online == Type)
            {
                // Pressing Online again while connected does nothing, but pressing it while
                // disconnected goes through the whole branch again and reconnects.
                if ((m_MultiplayerType == RK_MULTIPLAYER_TYPE.Online) && RK_Multiplayer.Instance.IsConnectedAndReady())
                {
                    return;
                }
                m_MultiplayerType = RK_MULTIPLAYER_TYPE.Online;
                RK_Multiplayer.Instance.EnableOnlineMultiplayer = true;
                SetButtonColor(_RKUI_LocalButton, Color.white);
                SetButtonColor(_RKUI_OnlineButton, m_SelectedButtonColor);
                ResetPlayersList();
                _RKUI_LocalMultiplayerPanel.SetActive(false);
                _RKUI_OnlineMultiplayerPanel.SetActive(true);

                // The start button stays hidden here; Update shows it again once this client
                // reports as master client.
                _RKUI_StartGameMatchButtonFrame.SetActive(false);
                _RKUI_StartGameMatchButton.SetActive(false);
                
                _RKUI_StartGameMatchButton.GetComponent<Button>().interactable = true;
                RK_Multiplayer.Instance.ResetOnDisconnected();
                RK_Multiplayer.Instance.ConnectServer();
            }
            else
            {
                if (RK_MULTIPLAYER_TYPE.Local == m_MultiplayerType)
                {
                    return;
                }
                m_MultiplayerType = RK_MULTIPLAYER_TYPE.Local;
                SetButtonColor(_RKUI_LocalButton, m_SelectedButtonColor);
                SetButtonColor(_RKUI_OnlineButton, Color.white);

                ResetPlayersList();
                
                _RKUI_LocalMultiplayerPanel.SetActive(true);
                _RKUI_OnlineMultiplayerPanel.SetActive(false);

                _RKUI_StartGameMatchButtonFrame.SetActive(true);
                _RKUI_StartGameMatchButton.SetActive(true);

                _RKUI_StartGameMatchButton.GetComponent<Button>().interactable = true;
                // The room and lobby are left before the disconnect, and EnableOnlineMultiplayer
                // is cleared last.
                RK_Multiplayer.Instance.LeaveRoom();
                RK_Multiplayer.Instance.LeaveLobby();
                RK_Multiplayer.Instance.ResetOnDisconnected();
                RK_Multiplayer.Instance.DisconnectServer();
                RK_Multiplayer.Instance.EnableOnlineMultiplayer = false;
            }
        }

        public void RefreshOnlineGameMatches()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
        }

        /// <summary>
        /// Copies the picked dropdown room into the match name field. Index 0 is the placeholder
        /// added by UpdateGameMatchToList, so it and empty entries are ignored.
        /// </summary>
        public void SetGameMatch(int GameMatch)
        {
            if( -1 == _RKUI_GameMatchList.value )
            {
                return;
            }
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            if (0 == GameMatch)
            {
                return;
            }
            if (true == _RKUI_GameMatchList.options[GameMatch].text.Equals(string.Empty))
            {
                return;
            }
            // If RK_Multiplayer.Prefix occurs after the first character, only the text before it
            // is used. For example, an option "Room1" followed by the prefix and more text yields
            // "Room1". When the prefix is absent or at index 0, the full text is kept.
            int index = _RKUI_GameMatchList.options[GameMatch].text.IndexOf(RK_Multiplayer.Instance.Prefix);
            if( -1 != index && index > 0 )
            {
                _RKUI_GameMatchName.text = _RKUI_GameMatchList.options[GameMatch].text.Substring(0, index);
            }
            else
            {
                _RKUI_GameMatchName.text = _RKUI_GameMatchList.options[GameMatch].text;
            }            
            // Resets the dropdown to the placeholder so the same room can be picked again and
            // raise the change event.
            _RKUI_GameMatchList.value = 0;
            _RKUI_GameMatchList.Select();
            _RKUI_GameMatchList.RefreshShownValue();
        }

        /// <summary>
        /// Rebuilds the dropdown with a localized placeholder at index 0, followed by the given
        /// room names. Null gives a dropdown holding only the placeholder. The caller's list is
        /// changed in place because the placeholder is inserted into it.
        /// </summary>
        public void UpdateGameMatchToList(List<string> RoomsNames)
        {
            _RKUI_GameMatchList.ClearOptions();
            if (null == RoomsNames)
            {
                RoomsNames = new List<string>();
            }
            RoomsNames.Insert(0, I2.Loc.ScriptLocalization.SELECTROOM);
            _RKUI_GameMatchList.AddOptions(RoomsNames);
            _RKUI_GameMatchList.value = 0;
            _RKUI_GameMatchList.RefreshShownValue();
        }

        /// <summary>
        /// Requires a non-empty match name and a ready connection; either failure shows a warning
        /// and plays the error sound. After CreateRoom, the dropdown is cleared to just the
        /// placeholder.
        /// </summary>
        public void AddRoom()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            if (true == string.IsNullOrEmpty(_RKUI_GameMatchName.text))
            {
                RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.IM_VALIDNAME, RK_MESSAGE_TYPE.Warning);
                RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
                return;
            }
            if (true == RK_Multiplayer.Instance.IsConnectedAndReady())
            {
                RK_Multiplayer.Instance.CreateRoom(_RKUI_GameMatchName.text);
                UpdateGameMatchToList(null);                
            }
            else
            {
                RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.IM_DISCONNECTED, RK_MESSAGE_TYPE.Warning);
                RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
            }
        }

        /// <summary>
        /// Joins the room named in the match name field; it does not add a row here, and unlike
        /// AddRoom it does not check the connection first.
        /// </summary>
        public void AddCurrentPlayer()
        {
            if (true == string.IsNullOrEmpty(_RKUI_GameMatchName.text))
            {
                RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.IM_VALIDNAME, RK_MESSAGE_TYPE.Warning);
                RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
                return;
            }
            RK_Multiplayer.Instance.JoinRoom(_RKUI_GameMatchName.text);
            UpdateGameMatchToList(null);
        }

        /// <summary>
        /// Overload for UI events: the index is used as both actor number and avatar ID, and the
        /// empty name makes the row take the avatar's default name. The row is neither master nor
        /// local.
        /// </summary>
        public void SelectPlayer(int PlayerIdx)
        {
            SelectPlayer(PlayerIdx, "", false, false, PlayerIdx);
        }

        /// <summary>
        /// Recolors rows by their current list position, so after a removal the remaining rows take
        /// colors 0, 1, 2 and so on in order. Each row gets a 0.4-alpha back image plus full-color
        /// front image and label.
        /// </summary>
        public void UpdatePlayerColor()
        {
            for (int i = 0; i < m_AddedMatchPlayers.Count; ++i)
            {
                GameObject LastMatchPlayer = m_AddedMatchPlayers[i];
                Color ID_COLOR = RK_GameSettings.Instance.GetAvatarColorByID((RK_PLAYER_ID)i);
                LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.BackImage).GetComponent<Image>().color = new Color(ID_COLOR.r, ID_COLOR.g, ID_COLOR.b, 0.4f);
                LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.FrontImage).GetComponent<Image>().color = ID_COLOR;
                LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.PlayerLabel).GetComponent<Text>().color = ID_COLOR;                
            }
        }

        /// <summary>
        /// Sets the avatar on the first row whose PhotonID equals ActorNumber and refreshes its
        /// icon. Nothing happens if no row matches.
        /// </summary>
        public void UpdatePlayer(int ActorNumber, int AvatarID)
        {
            for (int i = 0; i < m_AddedMatchPlayers.Count; ++i)
            {
                GameObject LastMatchPlayer = m_AddedMatchPlayers[i];
                RK_MatchPlayerItem LastMatchPlayerItem = LastMatchPlayer.GetComponent<RK_MatchPlayerItem>();
                if (LastMatchPlayerItem.PhotonID == ActorNumber)
                {
                    LastMatchPlayerItem.AvatarID = AvatarID;
                    LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.ImageIcon).GetComponent<Image>().sprite = RK_GameManager.Instance.AvatarImage((RK_PLAYER_ID)LastMatchPlayerItem.AvatarID);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one player row and returns it, or returns null once 5 rows already exist. The
        /// color slot comes from the child count under _RKUI_MatchPlayerList, which includes rows
        /// destroyed earlier in the same frame.
        /// </summary>
        public GameObject SelectPlayer(int ActorNumber, string PlayerName, bool IsMaster, bool IsLocal, int AvatarID)
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            if (m_AddedMatchPlayers.Count >= 5)
            {
                RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_MAXPLAYERS, RK_MESSAGE_TYPE.Warning);
                RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
                return null;
            }            

            RK_PLAYER_ID PlayerID = (RK_PLAYER_ID)(_RKUI_MatchPlayerList.transform.childCount);
            GameObject LastMatchPlayer = GameObject.Instantiate(_RKUI_MatchPlayerPrefab, _RKUI_MatchPlayerList.transform);
            RK_MatchPlayerItem LastMatchPlayerItem = LastMatchPlayer.GetComponent<RK_MatchPlayerItem>();
            LastMatchPlayerItem.ID = PlayerID;
            LastMatchPlayerItem.PhotonID = ActorNumber;
            LastMatchPlayerItem.AvatarID = AvatarID;
            LastMatchPlayerItem.Name = (PlayerName == "") ? RK_GameSettings.Instance.GetAvatarNameByID((RK_PLAYER_ID)AvatarID) : PlayerName;
            LastMatchPlayerItem.IsMaster = IsMaster;
            LastMatchPlayerItem.IsLocal = IsLocal;

            // The first Button found under the row is given the remove handler.
            Button[] BUTTONS = LastMatchPlayer.GetComponentsInChildren<Button>();

            // Local rows always show the remove control and remove themselves by actor number.
            // Online rows show it only for the local player, and pressing it leaves the room.
            if (m_MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
            {
                LastMatchPlayer.transform.Find("RKUI_RemovePlayerFrame").gameObject.SetActive(true);
                LastMatchPlayer.transform.Find("RKUI_RemovePlayerButton").gameObject.SetActive(true);
                if (0 != BUTTONS.Length)
                {
                    BUTTONS[0].onClick.AddListener(() => RemovePlayer(ActorNumber));
                }
            }
            else //m_MultiplayerType = RK_MULTIPLAYER_TYPE.Online
            {
                LastMatchPlayer.transform.Find("RKUI_RemovePlayerFrame").gameObject.SetActive(LastMatchPlayerItem.IsLocal);
                LastMatchPlayer.transform.Find("RKUI_RemovePlayerButton").gameObject.SetActive(LastMatchPlayerItem.IsLocal);
                if (0 != BUTTONS.Length)
                {
                    BUTTONS[0].onClick.AddListener(() => RemoveLocalPlayer());
                }
            }

            Color ID_COLOR = RK_GameSettings.Instance.GetAvatarColorByID(LastMatchPlayerItem.ID);
            LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.BackImage).GetComponent<Image>().color = new Color(ID_COLOR.r, ID_COLOR.g, ID_COLOR.b, 0.4f);
            LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.FrontImage).GetComponent<Image>().color = ID_COLOR;
            
            LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.ImageIcon).GetComponent<Image>().sprite = RK_GameManager.Instance.AvatarImage((RK_PLAYER_ID)LastMatchPlayerItem.AvatarID);
            LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.PlayerLabel).GetComponent<Text>().text = LastMatchPlayerItem.Name;
            LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.PlayerLabel).GetComponent<Text>().color = ID_COLOR;

            // Debug text: actor number plus flags, for example actor 2 as local master gives "2
            // Master Local".
            string Desc = "";
            Desc += ActorNumber.ToString();
            Desc += (true == LastMatchPlayerItem.IsMaster) ? " Master" : "";
            Desc += (true == LastMatchPlayerItem.IsLocal) ? " Local" : "";
            LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.Description).GetComponent<Text>().text = Desc;
            LastMatchPlayer.transform.GetChild((int)RK_MatchMakingPlayerMembers.Description).GetComponent<Text>().color = Color.yellow;
                      
            m_AddedMatchPlayers.Add(LastMatchPlayer);
            return LastMatchPlayer;
        }

        public void RemoveLocalPlayer()
        {
            AddDebugMessage("RemoveLocalPlayer", RK_MESSAGE_TYPE.Info);
            RK_Multiplayer.Instance.LeaveRoom();
        }

        /// <summary>
        /// Removes the first row whose PhotonID equals ActorNumber, destroys its object and
        /// recolors the rest. Both mode branches use the same test. Breaking right after RemoveAt
        /// avoids walking a list that has just shifted.
        /// </summary>
        public void RemovePlayer(int ActorNumber)
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);            
            for (int i=0; i<m_AddedMatchPlayers.Count; ++i)
            {
                GameObject LastMatchPlayer = m_AddedMatchPlayers[i];
                RK_MatchPlayerItem LastMatchPlayerItem = LastMatchPlayer.GetComponent<RK_MatchPlayerItem>();

                bool ReadyForRemove = false;
                if (m_MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
                {
                    ReadyForRemove = (LastMatchPlayerItem.PhotonID == ActorNumber);
                }
                else //m_MultiplayerType = RK_MULTIPLAYER_TYPE.Online
                {
                    ReadyForRemove = (LastMatchPlayerItem.PhotonID == ActorNumber);
                }

                if( true == ReadyForRemove)
                {
                    m_AddedMatchPlayers.RemoveAt(i);
                    GameObject.Destroy(LastMatchPlayer);                    
                    UpdatePlayerColor();
                    break;
                }
            }
        }

        public int AddedMatchPlayers
        {
            get { return m_AddedMatchPlayers.Count; }
        }

        /// <summary>
        /// Tears down in order (rows, name, room, lobby, server connection, then both
        /// RK_Multiplayer flags) before firing the UI manager's close button.
        /// </summary>
        public void OnClose()
        {
            ResetPlayersList();
            _RKUI_GameMatchName.text = "";            
            RK_Multiplayer.Instance.LeaveRoom();
            RK_Multiplayer.Instance.LeaveLobby();             
            RK_Multiplayer.Instance.DisconnectServer();
            RK_Multiplayer.Instance.EnabledMatchMaking = false;
            RK_Multiplayer.Instance.EnabledGameMatch = false;            
            _RKUI_CloseButton_UIManager.onClick.Invoke();
        }

        /// <summary>
        /// Online, only the master client may start. In both modes at least 3 rows are needed, and
        /// SelectPlayer caps rows at 5. The start button is disabled before the three-second wait
        /// so a second press cannot create the match twice.
        /// </summary>
        public void OnStartGameMatch()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            AddDebugMessage("RK_MatchMaking: OnStartGameMatch", RK_MESSAGE_TYPE.Info);
            if (m_MultiplayerType == RK_MULTIPLAYER_TYPE.Online)
            {
                AddDebugMessage("RK_MatchMaking:OnStartGameMatch - RK_MULTIPLAYER_TYPE.Online", RK_MESSAGE_TYPE.Info);
                if (false == RK_Multiplayer.Instance.IsLocalPlayerMasterClient())
                {
                    RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.IM_NOTMASTER, RK_MESSAGE_TYPE.Info);
                    RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
                    return;
                }
                AddDebugMessage("RK_MatchMaking:OnStartGameMatch - RK_MULTIPLAYER_TYPE.Online - IsLocalPlayerMasterClient", RK_MESSAGE_TYPE.Info);
            }
            if (m_AddedMatchPlayers.Count<3)
            {
                AddDebugMessage("RK_MatchMaking: < 3 Player", RK_MESSAGE_TYPE.Info);
                RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.IM_3ATLEAST, RK_MESSAGE_TYPE.Info);
                RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
                return;
            }
            
            CreateGameMatch();            
            _RKUI_StartGameMatchButton.GetComponent<Button>().interactable = false;
            StartCoroutine(WaitFor(3));
        }

        /// <summary>
        /// The match is created immediately, but StartGameMatch runs after WaitForSec seconds.
        /// Client sync is requested only in online mode.
        /// </summary>
        IEnumerator WaitFor(int WaitForSec)
        {
            yield return new WaitForSeconds(WaitForSec);
            StartGameMatch(m_MultiplayerType == RK_MULTIPLAYER_TYPE.Online);
        }

        /// <summary>
        /// Resets the manager's match, stores the name and mode, adds players and then runs
        /// AssignObjective and the creation sync, so both of those see the full player set.
        /// </summary>
        public void CreateGameMatch()
        {
            
            AddDebugMessage("RK_MatchMaking: CreateGameMatch()", RK_MESSAGE_TYPE.Info);
            RK_GameManager.Instance.GameMatch.Reset();
            RK_GameManager.Instance.GameMatch.GameMatchStatus.Name = _RKUI_GameMatchName.text;
            RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType = m_MultiplayerType;
            CreateGameMatchPlayers();
            RK_GameManager.Instance.GameMatch.AssignObjective();
            RK_GameManager.Instance.GameMatch.SynchClientsOnGameMatchCreation();
        }

        /// <summary>
        /// Copies rows into RK_Player objects, starting at a random row and wrapping around. For
        /// example, with 4 rows and RandBase 2, rows 2, 3, 0 and 1 receive IDs 0, 1, 2 and 3. The
        /// IDs are always 0..Count-1, while the seating order changes.
        /// </summary>
        public void CreateGameMatchPlayers()
        {
            AddDebugMessage("RK_MatchMaking: CreateGameMatchPlayers()", RK_MESSAGE_TYPE.Info);
            RK_GameManager.Instance.GameMatch.RemoveAllPlayers();
            int RandBase = Random.Range(0, m_AddedMatchPlayers.Count);

            for (int i = 0; i < m_AddedMatchPlayers.Count; ++i)
            {
                int LastIndex = (RandBase+i) % m_AddedMatchPlayers.Count;
                RK_MatchPlayerItem PlayerItem = m_AddedMatchPlayers[LastIndex].GetComponent<RK_MatchPlayerItem>();
                RK_Player NewPlayer = new RK_Player();
                NewPlayer.Name = PlayerItem.Name;
                NewPlayer.ID = (RK_PLAYER_ID)i;
                NewPlayer.PhotonID = PlayerItem.PhotonID;
                NewPlayer.AvatarID = PlayerItem.AvatarID;
                NewPlayer.Status = RK_PLAYERSTATUS.Playing;
                NewPlayer.AvatarIconURL = "";
                // Online, each client's own player is the row marked local. Local players are all
                // local and master, and MyPlayerID is taken while PlayerNumber is still 0, which
                // is checked before AddPlayer.
                if (m_MultiplayerType == RK_MULTIPLAYER_TYPE.Online)
                {
                    NewPlayer.IsLocal = PlayerItem.IsLocal;
                    NewPlayer.IsMaster = PlayerItem.IsMaster;
                    if (PlayerItem.IsLocal)
                    {
                        RK_GameManager.Instance.GameMatch.MyPlayerID = NewPlayer.ID;
                    }
                }
                else
                {
                    NewPlayer.IsLocal = true;
                    NewPlayer.IsMaster = true;
                    if( 0 == RK_GameManager.Instance.GameMatch.PlayerNumber)
                    {
                        RK_GameManager.Instance.GameMatch.MyPlayerID = NewPlayer.ID;
                    }
                }
                RK_GameManager.Instance.GameMatch.AddPlayer(ref NewPlayer);
                Debug.Log("Added Player to Game Match: " + NewPlayer.Name + " ID: " + NewPlayer.ID.ToString());
            }
            // Player management is initialized from the completed player list, after the loop has
            // added every player.
            RK_GameManager.Instance.GameMatch.GameMatchStatus.InitializePlayersManagement(RK_GameManager.Instance.GameMatch.Players);
        }

        /// <summary>
        /// With SynchClients, RK_Multiplayer starts the match and an RK_SA_STARTGAMEMATCH action is
        /// queued for sending. The rows and the name are cleared either way before the game UI
        /// opens.
        /// </summary>
        public void StartGameMatch(bool SynchClients)
        {
            AddDebugMessage("RK_MatchMaking: StartGameMatch()", RK_MESSAGE_TYPE.Info);
            if (true == SynchClients)
            {
                RK_Multiplayer.Instance.StartGameMatch();
            }
            ResetPlayersList();
            _RKUI_GameMatchName.text = "";            
            if ( true == SynchClients)
            {
                RK_SynchAction NewSynchAction = new RK_SynchAction();
                NewSynchAction.SynchActionID = RK_SYNCHACTION_ID.RK_SA_STARTGAMEMATCH;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(NewSynchAction);
            }

            //Activate GameMatch UI
            _RKUI_StartMatchButton_UIManager.onClick.Invoke();
            //“Disable” Lobby System
            RK_Multiplayer.Instance.EnabledMatchMaking = false;
            // EnabledGameMatch is set last, after the game UI button has been fired.
            RK_Multiplayer.Instance.EnabledGameMatch = true;
        }

        /// <summary>
        /// Does nothing at all when no debug text object is assigned, not even console logging.
        /// Otherwise it appends the message as a new line, logs it when either log switch is on and
        /// forwards only Error messages to the message manager.
        /// </summary>
        void AddDebugMessage(string Msg, RK_MESSAGE_TYPE MsgType)
        {
            if (null == _RKUI_DebugMessages)
            {
                return;
            }
            if (m_ActiveDebugLog || RK_GameSettings.Instance.ActiveLogMessages)
            {
                Debug.Log(Msg);
            }
            string Text = _RKUI_DebugMessages.GetComponent<Text>().text;
            Text += Msg;
            Text += System.Environment.NewLine;
            _RKUI_DebugMessages.GetComponent<Text>().text = Text;
            if (RK_MESSAGE_TYPE.Error == MsgType)
            {
                RK_MessageManager.Instance.AddMessage(Msg, MsgType);
            }
        }
    }
}
