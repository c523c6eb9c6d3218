/*
 * Builds the game's two scenes in code and registers their builders with SceneManager under the
 * names "Launcher" and "Main". Each builder creates GameObjects, attaches the game's components,
 * fills their public fields and adds button, toggle, slider and dropdown listeners through the
 * small helpers in the Building blocks region. BuildMain runs its sub-builders in a fixed order
 * because later ones read objects earlier ones stored on RK_UIManager. It also paints the map
 * texture in a grid of cells, one key colour per territory, so that TerritorySpot gives a screen
 * point whose pixel carries that territory's colour.
 */
using System;
using Com.RenlaNia.Rawsiko;
using DanielLochner.Assets.SimpleZoom;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

namespace Rawsiko.Player
{
    /// <summary>
    /// The scenes the Unity editor would hold: each builder makes the objects the game's components
    /// read, sets each public field as the inspector would, and wires each button to its handlers.
    /// Objects are named after the fields that hold them, without the leading underscore.
    /// </summary>
    public static class Scenes
    {
        // The map image is as large as the screen, so a tap at X,Y picks texture pixel X,Y.
        public const int MapWidth = 480, MapHeight = 270, MapColumns = 8;
        /// <summary>
        /// Integer cell size of the 8 by 5 grid that covers the map: 480 / 8 = 60 pixels wide and
        /// 270 / 5 = 54 pixels high.
        /// </summary>
        public static readonly int CellWidth = MapWidth / MapColumns, CellHeight = MapHeight / 5;

        /// <summary>
        /// Must run before any SceneManager.LoadScene of these two names; Program.Main calls it
        /// before loading "Launcher".
        /// </summary>
        public static void Register()
        {
            // The builder is stored, not called here; it runs when the scene of that name is
            // loaded.
            SceneManager.AddScene("Launcher", BuildLauncher);
            SceneManager.AddScene("Main", BuildMain);
        }

        /// <summary>Centre of the map cell painted with a territory's key colour.</summary>
        public static Vector2 TerritorySpot(RK_TERRITORY_ID ID)
        {
            // The territory's enum value is its cell index, filled row by row, eight to a row.
            int i = (int)ID;
            // Column is i % 8 and row is i / 8, each scaled by the cell size plus half a cell. For
            // example, i = 10 gives column 2 and row 1, so the point is (2*60+30, 1*54+27) = (150,
            // 81).
            return new Vector2((i % MapColumns) * CellWidth + CellWidth / 2, (i / MapColumns) * CellHeight + CellHeight / 2);
        }

        #region Building blocks
        /// <summary>
        /// Creates one GameObject, the basis of every other helper. The parent is optional, so null
        /// makes a root object. The tag is set only when one is given.
        /// </summary>
        static GameObject Go(GameObject parent, string name, bool active = true, string tag = null)
        {
            GameObject go = new GameObject(name);
            // With worldPositionStays false, the child keeps its own local position instead of
            // being moved to keep its world position.
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            if (tag != null)
                go.tag = tag;
            // Deactivation comes last, after the object is parented and tagged, so an inactive
            // object is complete when it is hidden.
            if (!active)
                go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Creates a new named child object and returns only the component added to it; the
        /// GameObject is reached through the component's gameObject.
        /// </summary>
        static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
        {
            return Go(parent, name, active).AddComponent<T>();
        }

        /// <summary>
        /// Listeners are added in the order given, and onClick runs them in that order. For
        /// example, the match-making button calls RK_MainMenu.OnMatchMakingClick before
        /// RK_UIManager.OnMatchMaking_ResumeEnter. With no handlers, the button does nothing when
        /// clicked.
        /// </summary>
        static Button Btn(GameObject parent, string name, params UnityAction[] handlers)
        {
            Button button = Add<Button>(parent, name);
            foreach (UnityAction handler in handlers)
                button.onClick.AddListener(handler);
            return button;
        }

        /// <summary>
        /// The text defaults to empty, so labels that the game fills at run time start blank.
        /// </summary>
        static Text Txt(GameObject parent, string name, string text = "")
        {
            Text label = Add<Text>(parent, name);
            label.text = text;
            return label;
        }

        static Image Img(GameObject parent, string name)
        {
            return Add<Image>(parent, name);
        }

        /// <summary>
        /// The handler is optional: toggles the game reads only by child index get none.
        /// </summary>
        static Toggle Tgl(GameObject parent, string name, UnityAction<bool> handler = null)
        {
            Toggle toggle = Add<Toggle>(parent, name);
            if (handler != null)
                toggle.onValueChanged.AddListener(handler);
            return toggle;
        }

        /// <summary>
        /// A handler is required here, so the launcher's loading bar passes an empty lambda.
        /// </summary>
        static Slider Sld(GameObject parent, string name, UnityAction<float> handler)
        {
            Slider slider = Add<Slider>(parent, name);
            slider.onValueChanged.AddListener(handler);
            return slider;
        }

        /// <summary>
        /// Options are appended in the order given, and the value passed to the handler is the
        /// index of the chosen option. A null handler leaves the dropdown unwired. With no options,
        /// the list starts empty, as the online match list does.
        /// </summary>
        static Dropdown Drop(GameObject parent, string name, UnityAction<int> handler, params string[] options)
        {
            Dropdown dropdown = Add<Dropdown>(parent, name);
            dropdown.AddOptions(new System.Collections.Generic.List<string>(options));
            if (handler != null)
                dropdown.onValueChanged.AddListener(handler);
            return dropdown;
        }

        /// <summary>
        /// Child names are numbered from 1 while the returned array is indexed from 0. For example,
        /// prefix "RKUI_DiceAttack" with count 3 makes RKUI_DiceAttack1 to RKUI_DiceAttack3 at
        /// indices 0 to 2.
        /// </summary>
        static GameObject[] Row(GameObject parent, string prefix, int count)
        {
            GameObject[] items = new GameObject[count];
            for (int i = 0; i < count; i++)
                items[i] = Img(parent, prefix + (i + 1)).gameObject;
            return items;
        }

        static string[] AvatarNames()
        {
            // One entry for each RK_PLAYER_ID below Unknown, so Unknown itself gets no name. Entry
            // i is the avatar name RK_GameSettings.Instance gives for ID i, which means that
            // instance must be available when a scene is built.
            string[] names = new string[(int)RK_PLAYER_ID.Unknown];
            for (int i = 0; i < names.Length; i++)
                names[i] = RK_GameSettings.Instance.GetAvatarNameByID((RK_PLAYER_ID)i);
            return names;
        }
        #endregion

        #region Launcher
        /// <summary>
        /// The launcher scene: a canvas that holds the loading group, a scene loader with its
        /// hidden progress panel, and a play button.
        /// </summary>
        static void BuildLauncher()
        {
            GameObject canvas = Go(null, "RKUI_LauncherCanvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<RK_Launcher>();
            GameObject group = Go(canvas, "RKUI_LoadingGroup");
            // RK_LoadingGroupManager sits on the canvas itself but points at the group child.
            canvas.AddComponent<RK_LoadingGroupManager>()._RK_LoadingGroup = group;

            GameObject loaderObject = Go(group, "RK_SceneLoader");
            loaderObject.AddComponent<AudioSource>();
            // The AudioSource is added to the same object before RK_SceneLoader.
            RK_SceneLoader loader = loaderObject.AddComponent<RK_SceneLoader>();
            // The loading panel starts inactive, and its bar and text are its children, so they
            // are hidden with it.
            loader.loadingPanel = Go(group, "RKUI_LoadingPanel", false);
            loader.loadingBar = Sld(loader.loadingPanel, "RKUI_LoadingBar", v => { });
            loader.loadingText = Txt(loader.loadingPanel, "RKUI_LoadingText");
            // "Main" matches the name Register gives BuildMain, so pressing play leads to that
            // builder.
            Btn(group, "RKUI_PlayButton", () => loader.LoadLevel("Main"));
        }
        #endregion

        #region Main
        /// <summary>
        /// Builds the game scene. Managers come first, then the canvas with its message box, then
        /// the screens. Last come the RK_Multiplayer links, which can only be set once the screens
        /// exist.
        /// </summary>
        static void BuildMain()
        {
            // Matches the screen to the map texture, so a tap at X,Y lands on pixel X,Y of the
            // map.
            Screen.SetResolution(MapWidth, MapHeight, false);
            // An inactive root for templates. Objects under it are inactive as well, so these rows
            // and prefabs stay off screen and only their copies show.
            GameObject prefabs = Go(null, "RK_Prefabs", false);

            // Managers
            GameObject managers = Go(null, "RK_Managers");
            RK_GameManager gm = managers.AddComponent<RK_GameManager>();
            // One sprite per RK_PLAYER_ID including Unknown, which is one more entry than
            // AvatarNames returns. Each is a blank 1 by 1 sprite named after its ID.
            gm._AvatarSprites = new Sprite[(int)RK_PLAYER_ID.Unknown + 1];
            for (int i = 0; i < gm._AvatarSprites.Length; i++)
            {
                gm._AvatarSprites[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
                gm._AvatarSprites[i].name = ((RK_PLAYER_ID)i).ToString();
            }
            managers.AddComponent<RK_SynchActionsDispatcher>();
            RK_Multiplayer mp = managers.AddComponent<RK_Multiplayer>();
            managers.AddComponent<RK_LogHandler>();
            GameObject synchPrefab = Go(prefabs, "RK_SynchAction");
            synchPrefab.AddComponent<Photon.Pun.PhotonView>();
            synchPrefab.AddComponent<RK_SynchActionManager>();
            gm._SynchActionPrefab = synchPrefab;
            // The synch-action template is registered in Resources under its object name,
            // RK_SynchAction, as well as being held in _SynchActionPrefab.
            Resources.Add(synchPrefab.name, synchPrefab);
            GameObject sounds = Go(managers, "RK_SoundManager");
            // Adds one AudioSource for each RK_SOUNDS value from 0 up to and including
            // _25_EpicBattle_Settings, all placed before RK_SoundManager on the same object.
            for (int i = 0; i <= (int)RK_SOUNDS._25_EpicBattle_Settings; i++)
                sounds.AddComponent<AudioSource>();
            RK_SoundManager sm = sounds.AddComponent<RK_SoundManager>();

            GameObject canvasObject = Go(null, "RKUI_Canvas");
            Canvas canvas = canvasObject.AddComponent<Canvas>();
            RK_UIManager ui = canvasObject.AddComponent<RK_UIManager>();
            ui._RKUI_Background = Img(canvasObject, "RKUI_Background").gameObject;

            // Messages
            GameObject messages = Go(canvasObject, "RKUI_Messages");
            RK_MessageManager mm = messages.AddComponent<RK_MessageManager>();
            // The chained assignment makes the message manager and the UI manager hold the same
            // panel object.
            mm._MessagePanel = ui._RKUI_MessagePanel = Go(messages, "RKUI_MessagePanel");
            mm._Message = Txt(mm._MessagePanel, "RKUI_Message");
            Btn(mm._MessagePanel, "RKUI_MessageCloseButton", mm.ClosePanel);

            // The order matters. BuildSettings reads RK_MainMenu from ui._RKUI_MainMenu, which
            // BuildMainMenu sets. BuildInGame reads RK_MapManager and RK_InputManager from
            // ui._RKUI_Map, which BuildMap sets.
            BuildMainMenu(canvasObject, ui);
            BuildSettings(canvasObject, ui, ui._RKUI_MainMenu.GetComponent<RK_MainMenu>());
            BuildMatchMaking(canvasObject, ui, prefabs);
            BuildScore(canvasObject, ui, prefabs);
            BuildMap(canvasObject, ui, canvas);
            BuildInGame(canvasObject, ui, prefabs);
            // Each of these links reads a component from a panel field that the calls above
            // filled; run before them, they would find no panel.
            mp._RKUI_MatchMaking = ui._RKUI_MatchMakingPanel.GetComponent<RK_MatchMaking>();
            mp._RKUI_Status = ui._RKUI_MatchStatusPanel.GetComponent<RK_Status>();
            mp._RKUI_ActionToolManager = ui._RKUI_ActionTool.GetComponent<RK_ActionToolManager>();
            mp._RKUI_ChatManager = ui._RKUI_ChatPanel.GetComponent<RK_ChatManager>();
        }

        /// <summary>
        /// The main menu, plus three things that sit on the canvas outside the menu object: the
        /// menu button, the full-screen button and the credits panel.
        /// </summary>
        static void BuildMainMenu(GameObject canvas, RK_UIManager ui)
        {
            GameObject menuObject = Go(canvas, "RKUI_MainMenu");
            RK_MainMenu menu = menuObject.AddComponent<RK_MainMenu>();
            ui._RKUI_MainMenu = menuObject;
            menu._RKUI_MainMenuBack = Img(menuObject, "RKUI_MainMenuBack").gameObject;
            // One button object is stored both on the menu and on the UI manager.
            menu._RKUI_MatchMakingButton = ui._RKUI_MatchMakingButton
                = Btn(menuObject, "RKUI_MatchMakingButton", menu.OnMatchMakingClick, ui.OnMatchMaking_ResumeEnter).gameObject;
            menu._RKUI_ResumeMatchButton = ui._RKUI_ResumeMatchButton
                = Btn(menuObject, "RKUI_ResumeMatchButton", ui.OnMatchMaking_ResumeEnter).gameObject;
            // Stopping calls the menu's handler first, then the UI manager's.
            menu._RKUI_StopMatchButton = Btn(menuObject, "RKUI_StopMatchButton", menu.OnStopMatchClick, ui.OnStopMatch).gameObject;
            // Argument 0 is what the main menu passes; the match-making settings button passes 1.
            menu._RKUI_SettingsButton = Btn(menuObject, "RKUI_SettingsButton", menu.OnSettingsClick, () => ui.OnSettingsEnter(0)).gameObject;
            menu._RKUI_CreditsButton = Btn(menuObject, "RKUI_CreditsButton", ui.OnCreditsEnter).gameObject;
            menu._RKUI_QuitButton = Btn(menuObject, "RKUI_QuitButton", menu.OnQuitClick).gameObject;
            // The Web copy of the menu, which the game only ever hides.
            menu._RKUI_MainMenuBackWeb = Go(menuObject, "RKUI_MainMenuBackWeb");
            // These are plain empty objects with no components, which is enough for code that only
            // turns them on or off.
            menu._RKUI_MatchMakingButtonWeb = ui._RKUI_MatchMakingButtonWeb = Go(menuObject, "RKUI_MatchMakingButtonWeb");
            menu._RKUI_ResumeMatchButtonWeb = ui._RKUI_ResumeMatchButtonWeb = Go(menuObject, "RKUI_ResumeMatchButtonWeb");
            menu._RKUI_StopMatchButtonWeb = Go(menuObject, "RKUI_StopMatchButtonWeb");
            menu._RKUI_SettingsButtonWeb = Go(menuObject, "RKUI_SettingsButtonWeb");
            menu._RKUI_CreditsButtonWeb = Go(menuObject, "RKUI_CreditsButtonWeb");

            ui._RKUI_MainMenuButton = Btn(canvas, "RKUI_MainMenuButton", ui.OnMainMenuEnter).gameObject;
            ui._RKUI_FullScreenButton = Btn(canvas, "RKUI_FullScreenButton", ui.ToggleScreenMode).gameObject;
            ui._RKUI_CreditsPanel = Go(canvas, "RKUI_CreditsPanel");
            Txt(ui._RKUI_CreditsPanel, "RKUI_CreditsText", "Rawsiko - RenlaNia");
            Btn(ui._RKUI_CreditsPanel, "RKUI_CreditsBackButton", ui.OnCreditsLeave);
        }

        /// <summary>
        /// The settings screen. It receives RK_MainMenu so that the hidden leave buttons can bring
        /// the menu back.
        /// </summary>
        static void BuildSettings(GameObject canvas, RK_UIManager ui, RK_MainMenu menu)
        {
            GameObject panel = ui._RKUI_SettingsPanel = Go(canvas, "RKUI_SettingsPanel");
            RK_SettingsManager sm = panel.AddComponent<RK_SettingsManager>();
            sm._RKUI_SettingsBack = Img(panel, "RKUI_SettingsBack").gameObject;
            // The global button selects settings type 1 and the local button type 0.
            sm._RKUI_GlobalSettingsButton = Btn(panel, "RKUI_GlobalSettingsButton", () => sm.SetSettingsType(1));
            Btn(panel, "RKUI_LocalSettingsButton", () => sm.SetSettingsType(0));

            // Global settings: children 0 to 4 as RK_SettingsManager reads them.
            GameObject global = sm._RKUI_GlobalSettingsBack = Go(panel, "RKUI_GlobalSettingsBack");
            // The child order here is what makes each item's index: 0 advanced setup, 1 monopoly
            // stranglehold, 2 trade with China, 3 turn count input, 4 phases together. Inserting
            // or moving a child shifts these indices.
            Tgl(global, "RKUI_AdvancedSetupToggle", sm.OnAdvancedSetup);
            Tgl(global, "RKUI_MonopolyStrangleholdToggle", sm.OnOptionalRule_MS);
            Tgl(global, "RKUI_TradeWithChinaToggle", sm.OnOptionalRule_TwC);
            Add<InputField>(global, "RKUI_TotTurnNumInput");
            Tgl(global, "RKUI_PhasesTogetherToggle");

            // Local settings: children 1, 3, 4, 8, 9 and 19 are read by index.
            GameObject local = sm._RKUI_LocalSettingsBack = Go(panel, "RKUI_LocalSettingsBack");
            // The index rule applies to these children too: 1 is the name input, 3 the avatar
            // colour, 4 the avatar icon, 8 the language dropdown, 9 the active-messages toggle and
            // 19 the active-log toggle. Any child added or removed above
            // RKUI_ActiveLogMessagesToggle moves the indices the settings code reads.
            Txt(local, "RKUI_PlayerNameLabel", "Name");
            // The name is taken when editing ends, not on each keystroke.
            Add<InputField>(local, "RKUI_PlayerNameInput").onEndEdit.AddListener(sm.OnAvatarNameChanged);
            Txt(local, "RKUI_AvatarLabel", "Avatar");
            Img(local, "RKUI_SettingsAvatarColor");
            Img(local, "RKUI_SettingsAvatarIcon");
            sm._RKUI_MaleToggle = Tgl(local, "RKUI_MaleToggle", sm.OnMaleToggle);
            sm._RKUI_FemaleToggle = Tgl(local, "RKUI_FemaleToggle", sm.OnFemaleToggle);
            // The options are the avatar names in RK_PLAYER_ID order, so the index passed to
            // SelectPlayer equals the player ID.
            sm._RKUI_AvatarIDList = Drop(local, "RKUI_AvatarIDList", sm.SelectPlayer, AvatarNames());
            // The options are the RK_LANGUAGES names in declaration order, and no handler is
            // attached.
            Drop(local, "RKUI_LanguageDropdown", null, Enum.GetNames(typeof(RK_LANGUAGES)));
            Tgl(local, "RKUI_ActiveMessagesToggle");
            sm._RKUI_SoundLevel = Sld(local, "RKUI_SoundLevel", sm.SetSoundLevel);
            sm._RKUI_MusicLevel = Sld(local, "RKUI_MusicLevel", sm.SetMusicLevel);
            Btn(local, "RKUI_TestSoundButton", sm.OnTestSound);
            Btn(local, "RKUI_TestMusicButton", sm.OnTestMusic);
            Btn(local, "RKUI_RefreshLanguageButton", sm.OnRefreshLanguage);
            GameObject languages = Go(local, "RKUI_Languages");
            // The three language buttons call the Example_ChangeLanguage component placed on their
            // shared parent.
            Example_ChangeLanguage change = languages.AddComponent<Example_ChangeLanguage>();
            Btn(languages, "RKUI_EnglishButton", change.SetLanguage_English);
            Btn(languages, "RKUI_FrenchButton", change.SetLanguage_French);
            Btn(languages, "RKUI_SpanishButton", change.SetLanguage_Spanish);
            Text hint = Txt(local, "RKUI_LanguageHint");
            // The hint's text comes from the localization term rather than from a literal, which
            // is why Txt gets no text here.
            hint.gameObject.AddComponent<Localize>().Term = "IM_CLICKONELEMENT";
            hint.gameObject.AddComponent<CallbackNotification>();
            sm._RKUI_LogMessages = Txt(local, "RKUI_LogMessages").gameObject;
            Txt(local, "RKUI_LogMessagesLabel", "Log");
            Tgl(local, "RKUI_ActiveLogMessagesToggle");

            Btn(panel, "RKUI_SettingsApplyButton", sm.OnApply);
            Btn(panel, "RKUI_SettingsCloseButton", sm.OnClose);
            // The hidden buttons the settings screen invokes to leave: the menu's buttons come back
            // (RK_MainMenu.OnSettingsClick hid them), then RK_UIManager switches the screen.
            GameObject links = Go(panel, "RKUI_UIManagerLinks", false);
            sm._RKUI_Apply_UIManager = Btn(links, "RKUI_Apply_UIManager", menu.OnEnter, ui.OnSettingsLeave);
            sm._RKUI_Close_UIManager = Btn(links, "RKUI_Close_UIManager", menu.OnEnter, ui.OnSettingsLeave);
        }

        /// <summary>
        /// The match-making screen: local and online mode buttons, the local avatar picker, the
        /// online lobby controls, the player list with its row template, and hidden links back to
        /// the UI manager.
        /// </summary>
        static void BuildMatchMaking(GameObject canvas, RK_UIManager ui, GameObject prefabs)
        {
            GameObject panel = ui._RKUI_MatchMakingPanel = Go(canvas, "RKUI_MatchMakingPanel");
            RK_MatchMaking mk = panel.AddComponent<RK_MatchMaking>();
            // Each button passes its RK_MULTIPLAYER_TYPE as an int.
            mk._RKUI_LocalButton = Btn(panel, "RKUI_LocalButton", () => mk.SetMultiplayerType((int)RK_MULTIPLAYER_TYPE.Local));
            mk._RKUI_OnlineButton = Btn(panel, "RKUI_OnlineButton", () => mk.SetMultiplayerType((int)RK_MULTIPLAYER_TYPE.Online));

            mk._RKUI_LocalMultiplayerPanel = Go(panel, "RKUI_LocalMultiplayerPanel");
            mk._RKUI_AvatarList = Go(mk._RKUI_LocalMultiplayerPanel, "RKUI_AvatarList");
            string[] avatars = AvatarNames();
            for (int i = 0; i < avatars.Length; i++)
            {
                // Each button needs its own copy of the index. A lambda capturing the loop
                // variable i would see its final value, avatars.Length, on every button.
                int avatar = i;
                Btn(mk._RKUI_AvatarList, "RKUI_Avatar_" + avatars[i], () => mk.SelectPlayer(avatar));
            }

            // The online panel starts inactive, so the local panel is the one shown at first.
            GameObject online = mk._RKUI_OnlineMultiplayerPanel = Go(panel, "RKUI_OnlineMultiplayerPanel", false);
            mk._RKUI_GameMatchName = Add<InputField>(online, "RKUI_GameMatchName");
            mk._RKUI_GameServerLabel = Txt(online, "RKUI_GameServerLabel", "Server");
            mk._RKUI_GameServerStatus = Add<InputField>(online, "RKUI_GameServerStatus");
            mk._RKUI_LobbyLabel = Txt(online, "RKUI_LobbyLabel", "Lobby");
            // The list is made with no handler and no options; SetGameMatch is attached on the
            // next line.
            mk._RKUI_GameMatchList = Drop(online, "RKUI_GameMatchList", null);
            mk._RKUI_GameMatchList.onValueChanged.AddListener(mk.SetGameMatch);
            mk._RKUI_OnlineGameMatches = Btn(online, "RKUI_OnlineGameMatches", mk.RefreshOnlineGameMatches).gameObject;
            mk._RKUI_AddGameMatchFrame = Img(online, "RKUI_AddGameMatchFrame").gameObject;
            mk._RKUI_AddGameMatchButton = Btn(online, "RKUI_AddGameMatchButton", mk.AddRoom).gameObject;
            mk._RKUI_AddPlayerToGameMatchFrame = Img(online, "RKUI_AddPlayerToGameMatchFrame").gameObject;
            mk._RKUI_AddPlayerToGameMatch = Btn(online, "RKUI_AddPlayerToGameMatch", mk.AddCurrentPlayer).gameObject;

            mk._RKUI_MatchPlayerList = Go(panel, "RKUI_MatchPlayerList");
            mk._RKUI_StartGameMatch = Go(panel, "RKUI_StartGameMatch");
            mk._RKUI_StartGameMatchButtonFrame = Img(mk._RKUI_StartGameMatch, "RKUI_StartGameMatchButtonFrame").gameObject;
            mk._RKUI_StartGameMatchButton = Btn(mk._RKUI_StartGameMatch, "RKUI_StartGameMatchButton", mk.OnStartGameMatch).gameObject;
            Btn(panel, "RKUI_MatchMakingSettingsButton", () => ui.OnSettingsEnter(1));
            Btn(panel, "RKUI_MatchMakingCloseButton", mk.OnClose);
            // The debug text sits inside an inactive panel, so it stays hidden unless that panel
            // is turned on.
            mk._RKUI_DebugMessages = Txt(Go(panel, "RKUI_DebugPanel", false), "RKUI_DebugMessages").gameObject;
            GameObject links = Go(panel, "RKUI_UIManagerLinks", false);
            mk._RKUI_StartMatchButton_UIManager = Btn(links, "RKUI_StartMatchButton_UIManager", ui.OnStartMatchEnter);
            mk._RKUI_CloseButton_UIManager = Btn(links, "RKUI_CloseButton_UIManager", ui.OnMainMenuEnter);

            // The lobby row: one child per RK_MatchMakingPlayerMembers value, then the remove button.
            GameObject row = mk._RKUI_MatchPlayerPrefab = Go(prefabs, "RKUI_MatchPlayer");
            row.AddComponent<RK_MatchPlayerItem>();
            foreach (RK_MatchMakingPlayerMembers member in Enum.GetValues(typeof(RK_MatchMakingPlayerMembers)))
            {
                GameObject child = Go(row, "RKUI_" + member);
                // Only PlayerLabel and Description carry text; every other member gets an image.
                if (member == RK_MatchMakingPlayerMembers.PlayerLabel || member == RK_MatchMakingPlayerMembers.Description)
                    child.AddComponent<Text>();
                else
                    child.AddComponent<Image>();
            }
            // The remove frame and button come after every enum child, so they don't shift the
            // members' positions. The button has no handler here.
            Img(row, "RKUI_RemovePlayerFrame");
            Btn(row, "RKUI_RemovePlayerButton");
        }

        /// <summary>
        /// One score line: six children named after the line, in the order Back, Avatar, Frame,
        /// Name, PVs, Details. The winner line and the winner-item template share this layout.
        /// </summary>
        static GameObject ScoreLine(GameObject parent, string name)
        {
            GameObject line = Go(parent, name);
            Img(line, name + "Back");
            Img(line, name + "Avatar");
            Img(line, name + "Frame");
            Txt(line, name + "Name");
            Txt(line, name + "PVs");
            Txt(line, name + "Details");
            return line;
        }

        static void BuildScore(GameObject canvas, RK_UIManager ui, GameObject prefabs)
        {
            GameObject panel = ui._RKUI_FinalScorePanel = Go(canvas, "RKUI_FinalScorePanel");
            RK_ScoreManager sc = panel.AddComponent<RK_ScoreManager>();
            sc._RKUI_Winner = ScoreLine(panel, "RKUI_Winner");
            sc._RKUI_WinnersList = Go(panel, "RKUI_WinnersList");
            // Each row template sits under the inactive prefabs root, while the winner line is
            // placed directly on the panel.
            sc._RKUI_WinnerItemPrefab = ScoreLine(prefabs, "RKUI_WinnerItem");
            Btn(panel, "RKUI_ScoreLeaveButton", sc.OnScoreLeave);
            sc._RKUI_CloseScoreButton = Btn(Go(panel, "RKUI_UIManagerLinks", false), "RKUI_CloseScoreButton", ui.OnFinalScoreLeave);
        }

        /// <summary>
        /// The map screen: a scrollable content object holding the painted territory image,
        /// continent and material markers, owner placeholders and the overlay, together with the
        /// input manager's text fields.
        /// </summary>
        static void BuildMap(GameObject canvasObject, RK_UIManager ui, Canvas canvas)
        {
            GameObject mapObject = ui._RKUI_Map = Go(canvasObject, "RKUI_Map");
            RK_MapManager map = mapObject.AddComponent<RK_MapManager>();
            RK_InputManager input = mapObject.AddComponent<RK_InputManager>();
            MultiTouchScrollRect scroll = mapObject.AddComponent<MultiTouchScrollRect>();
            GameObject content = Go(mapObject, "RKUI_MapContent");
            // ScrollRect moves this child, so everything placed under content scrolls with the
            // map.
            scroll.content = content.GetComponent<RectTransform>();
            input.CanvasParent = canvas;

            // The map image: its texture is painted with each territory's key colour, one cell each.
            Image image = Add<Image>(content, "RKUI_MapImage");
            // The tag marks the image as the territory surface.
            image.gameObject.tag = "RK_TagTerritory";
            // The image is the same size as the texture and the screen, which keeps tap
            // coordinates, texture pixels and TerritorySpot in one space.
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(MapWidth, MapHeight);
            Texture2D texture = new Texture2D(MapWidth, MapHeight);
            RK_Map territories = new RK_Map();
            // Painting starts at ID 1, so cell 0 keeps the texture's initial colour.
            for (int id = 1; id < (int)RK_TERRITORY_ID.NUM; id++)
            {
                Vector2 spot = TerritorySpot((RK_TERRITORY_ID)id);
                Color key = territories.GetTerritoryByID((RK_TERRITORY_ID)id).Color;
                // Fills the cell from half a width left of the centre up to, but not including,
                // half a width right of it. For ID 10, whose centre is (150, 81), that is x 120 to
                // 179 and y 54 to 107, which is exactly its 60 by 54 cell.
                for (int x = (int)spot.x - CellWidth / 2; x < spot.x + CellWidth / 2; x++)
                    for (int y = (int)spot.y - CellHeight / 2; y < spot.y + CellHeight / 2; y++)
                        texture.SetPixel(x, y, key);
            }
            // SetPixel changes only the CPU copy; Apply uploads the pixels so the sprite shows
            // them.
            texture.Apply();
            image.sprite = Sprite.Create(texture, new Rect(0, 0, MapWidth, MapHeight), Vector2.zero);

            GameObject continents = Go(content, "RKUI_Continents");
            // The overlay the map button toggles: owners, continent owners and own materials.
            map._RKUI_MapBack = Go(content, "RKUI_MapBack");
            map._RKUI_ContinentOwners = Go(map._RKUI_MapBack, "RKUI_ContinentOwners");
            // Loops through the continent enum from Europe to Oceania by value, making two slots
            // per continent.
            for (RK_CONTINENT_ID c = RK_CONTINENT_ID.Europe; c <= RK_CONTINENT_ID.Oceania; c++)
            {
                for (int slot = 1; slot <= 2; slot++)
                {
                    // Each continent gets two tagged area objects under RKUI_Continents, such as
                    // RKUI_Europe01 and RKUI_Europe02.
                    Go(continents, "RKUI_" + c + "0" + slot, true, "RK_TagContinent");
                    // The matching owner badges, such as RKUI_EuropeOwner01, start inactive inside
                    // the overlay. Each has four image children.
                    GameObject badge = Go(map._RKUI_ContinentOwners, "RKUI_" + c + "Owner0" + slot, false);
                    Img(badge, "RKUI_OwnerColor");
                    Img(badge, "RKUI_OwnerAvatar");
                    Img(badge, "RKUI_OwnerFrame");
                    Img(badge, "RKUI_OwnerChina");
                }
            }

            // Owner placeholders, one per RK_TERRITORY_ID at its cell, and the owner prefab.
            map._RKUI_DummyOwners = Go(content, "RKUI_DummyOwners");
            // Unlike the painting loop, this one starts at ID 0, so every territory ID, including
            // 0, gets a placeholder named after it.
            for (int id = 0; id < (int)RK_TERRITORY_ID.NUM; id++)
                Go(map._RKUI_DummyOwners, ((RK_TERRITORY_ID)id).ToString()).transform.localPosition = TerritorySpot((RK_TERRITORY_ID)id);
            map._RKUI_Owners = Go(map._RKUI_MapBack, "RKUI_Owners");
            // The owner template sits under an inactive RKUI_MapPrefabs object, so it never shows
            // itself.
            GameObject owner = map._RKUI_Territory = Go(Go(mapObject, "RKUI_MapPrefabs", false), "RKUI_TerritoryOwner");
            Txt(owner, "RKUI_Plus", "+");
            Txt(owner, "RKUI_Assets");
            Img(owner, "RKUI_AvatarBackground");
            Img(owner, "RKUI_AvatarImage");
            Img(owner, "RKUI_Metallic");

            // Materials: one per material a territory supplies, named by its code and tagged by
            // the territory's continent; own-material markers are copied onto them.
            map._RKUI_Materials = Go(content, "RKUI_Materials");
            // A territory that supplies several materials gets one marker for each. The same
            // material from different territories gives markers with the same name but at
            // different cells.
            for (int id = 1; id < (int)RK_TERRITORY_ID.NUM; id++)
            {
                RK_Territory territory = territories.GetTerritoryByID((RK_TERRITORY_ID)id);
                foreach (RK_MATERIALS_ID material in territory.Materials)
                {
                    // The tag joins "RK_Materials_" with the territory's continent ID, which
                    // groups the markers by continent.
                    GameObject marker = Go(map._RKUI_Materials, material.ToString(), true, "RK_Materials_" + territory.ContinentID);
                    marker.transform.localPosition = TerritorySpot(territory.ID);
                }
            }
            map._RKUI_OwnMaterials = Go(map._RKUI_MapBack, "RKUI_OwnMaterials");
            // owner's parent is the inactive RKUI_MapPrefabs object, so this template sits beside
            // the owner template and stays hidden.
            map._RKUI_OwnMaterialPrefab = Img(owner.transform.parent.gameObject, "RKUI_OwnMaterial").gameObject;
            map._RKUI_ChinaCommerce = Img(content, "RKUI_ChinaCommerce").gameObject;
            // Zoom-all puts the content back at the origin.
            map._RKUI_ZoomAllButton = Btn(mapObject, "RKUI_ZoomAllButton", () => content.transform.localPosition = Vector3.zero);
            input._RKUI_Text = Txt(mapObject, "RKUI_InputText");
            input._RKUI_AppVersion = Txt(mapObject, "RKUI_AppVersion");
            input.Resolution = Txt(mapObject, "RKUI_Resolution");
        }

        /// <summary>
        /// The in-game screens: status, player, action tool, info, chat, and the simulator and dice
        /// controls. It needs BuildMap to have run, because it reads the map's components from
        /// ui._RKUI_Map.
        /// </summary>
        static void BuildInGame(GameObject canvas, RK_UIManager ui, GameObject prefabs)
        {
            GameObject igui = ui._RKUI_IGUI = Go(canvas, "RKUI_IGUI");
            RK_MapManager map = ui._RKUI_Map.GetComponent<RK_MapManager>();
            RK_InputManager input = ui._RKUI_Map.GetComponent<RK_InputManager>();
            ui._RKUI_CurrPlayer = Txt(igui, "RKUI_CurrPlayer");
            ui._RKUI_JoystickTool = Go(igui, "RKUI_JoystickTool");
            Btn(igui, "RKUI_MapButton", map.OnMapEnter);
            Btn(igui, "RKUI_ObjectivesButton", ui.OnCompleteObjectivesEnter);
            // The objectives panel sits on the canvas rather than on the in-game root. Both UI
            // manager fields point to it.
            ui._RKUI_ObjectivesPanel = ui._RKUI_ObjectivesCardsPanel = Go(canvas, "RKUI_ObjectivesCardsPanel");
            Btn(ui._RKUI_ObjectivesCardsPanel, "RKUI_ObjectivesCloseButton", ui.OnCompleteObjectivesLeave);

            // Match status panel
            GameObject statusObject = ui._RKUI_MatchStatusPanel = ui._RKUI_PlayersPanel = Go(igui, "RKUI_MatchStatusPanel");
            RK_Status st = statusObject.AddComponent<RK_Status>();
            st._StatusPanel = Go(statusObject, "RKUI_StatusPanel");
            st._StatusPanel.transform.localPosition = new Vector3(-468f, 0, 0);
            st._ClosePanelButton = Btn(statusObject, "RKUI_StatusCloseButton", st.ClosePanel).gameObject;
            st._OpenPanelButton = Btn(statusObject, "RKUI_StatusOpenButton", st.OpenPanel).gameObject;
            st._PlayersList = Go(st._StatusPanel, "RKUI_PlayersList");
            st._CurrentGameStatus = Txt(st._StatusPanel, "RKUI_CurrentGameStatus").gameObject;
            st._CurrentTurn = Txt(st._StatusPanel, "RKUI_CurrentTurn").gameObject;
            st._CurrentPhaseSetup = Txt(st._StatusPanel, "RKUI_CurrentPhaseSetup", "Setup").gameObject;
            st._CurrentPhasePlacement = Txt(st._StatusPanel, "RKUI_CurrentPhasePlacement", "Placement").gameObject;
            st._CurrentPhaseAction = Txt(st._StatusPanel, "RKUI_CurrentPhaseAction", "Action").gameObject;
            st._CurrentPhaseTradeWithChina = Txt(st._StatusPanel, "RKUI_CurrentPhaseTradeWithChina", "Trade with China").gameObject;
            st._Hourglass = Img(st._StatusPanel, "RKUI_Hourglass").gameObject;
            st._MonopolyStranglehold = Txt(st._StatusPanel, "RKUI_MonopolyStranglehold", "Monopoly Stranglehold").gameObject;
            // The status panel and the UI manager share one current-player text.
            st._RKUI_CurrPlayer = ui._RKUI_CurrPlayer;
            Btn(st._StatusPanel, "RKUI_NextPlayerButton", st.OnNextPlayerClick);
            // The status row template is built under the inactive prefabs root, with nine children
            // in a fixed order.
            GameObject statusRow = st._PlayerPrefab = Go(prefabs, "RKUI_StatusPlayer");
            Img(statusRow, "RKUI_Back");
            Img(statusRow, "RKUI_Current");
            Img(statusRow, "RKUI_Front");
            Img(statusRow, "RKUI_Avatar");
            Img(statusRow, "RKUI_Frame");
            Txt(statusRow, "RKUI_Name");
            Img(statusRow, "RKUI_Playing");
            Img(statusRow, "RKUI_Over");
            Txt(statusRow, "RKUI_AssetsToPlace");

            // Player panel
            GameObject playerObject = ui._RKUI_PlayerPanel = Go(igui, "RKUI_PlayerPanel");
            RK_PlayerManager pm = playerObject.AddComponent<RK_PlayerManager>();
            pm._StatusPanel = Go(playerObject, "RKUI_PlayerStatusPanel");
            pm._StatusPanel.transform.localPosition = new Vector3(-475f, 0, 0);
            pm._ClosePanelButton = Btn(playerObject, "RKUI_PlayerCloseButton", pm.ClosePanel).gameObject;
            pm._OpenPanelButton = Btn(playerObject, "RKUI_PlayerOpenButton", pm.OpenPanel).gameObject;
            pm._AvatarBack = Img(pm._StatusPanel, "RKUI_AvatarBack").gameObject;
            pm._AvatarIcon = Img(pm._StatusPanel, "RKUI_AvatarIcon").gameObject;
            pm._PlayerName = Txt(pm._StatusPanel, "RKUI_PlayerName").gameObject;
            pm._TotAssets = Txt(pm._StatusPanel, "RKUI_TotAssets").gameObject;
            pm._TotAssetsToPlace = Txt(pm._StatusPanel, "RKUI_TotAssetsToPlace").gameObject;
            pm._CurrentPlayerIcon = Img(pm._StatusPanel, "RKUI_CurrentPlayerIcon").gameObject;
            pm._GameServerStatusOn = Txt(pm._StatusPanel, "RKUI_GameServerStatusOn", "Server on").gameObject;
            pm._GameServerStatusOff = Txt(pm._StatusPanel, "RKUI_GameServerStatusOff", "Server off").gameObject;
            pm._GameServerStatusNone = Txt(pm._StatusPanel, "RKUI_GameServerStatusNone", "Local").gameObject;
            Btn(pm._StatusPanel, "RKUI_ForceCreatedRoomButton", pm.OnForceManuallyCreatedRoom);

            // Action tool
            GameObject toolObject = ui._RKUI_ActionTool = ui._RKUI_ActionsPanel = Go(igui, "RKUI_ActionTool");
            input._RKUI_ActionTool = input._RKUI_ActionToolPanel = toolObject;
            RK_ActionToolManager tool = toolObject.AddComponent<RK_ActionToolManager>();
            tool._ActionAttack = Txt(toolObject, "RKUI_ActionAttack", "Attack").gameObject;
            tool._ActionMove = Txt(toolObject, "RKUI_ActionMove", "Move").gameObject;
            tool._ActionOccupacy = Txt(toolObject, "RKUI_ActionOccupacy", "Occupy").gameObject;
            tool._TerritoryFrom = Txt(toolObject, "RKUI_TerritoryFrom").gameObject;
            tool._TerritoryTo = Txt(toolObject, "RKUI_TerritoryTo").gameObject;
            tool._AssetToUse = Txt(toolObject, "RKUI_AssetToUse").gameObject;
            Btn(toolObject, "RKUI_MinusButton", tool.OnMinusClick);
            Btn(toolObject, "RKUI_PlusButton", tool.OnPlusClick);
            Btn(toolObject, "RKUI_RemoveButton", tool.OnRemoveClick);
            Btn(toolObject, "RKUI_ApplyButton", tool.OnApplyClick);
            tool._Dices = Go(toolObject, "RKUI_Dices");
            // Four rows of three dice images. All are children of RKUI_Dices and are named with
            // suffixes 1 to 3.
            tool._DicesToAttackBack = Row(tool._Dices, "RKUI_DiceAttackBack", 3);
            tool._DicesToDefendBack = Row(tool._Dices, "RKUI_DiceDefendBack", 3);
            tool._DicesToAttack = Row(tool._Dices, "RKUI_DiceAttack", 3);
            tool._DicesToDefend = Row(tool._Dices, "RKUI_DiceDefend", 3);

            // Info panel
            GameObject infoObject = Go(igui, "RKUI_Info");
            RK_InfoPanelManager info = infoObject.AddComponent<RK_InfoPanelManager>();
            Btn(infoObject, "RKUI_InfoButton", info.OnInfoPanelButtonClick);
            info._RKUI_InfoPanel = ui._RKUI_InfoPanel = Go(infoObject, "RKUI_InfoPanel");
            info._RKUI_Text = Txt(info._RKUI_InfoPanel, "RKUI_InfoText");
            Btn(info._RKUI_InfoPanel, "RKUI_InfoCloseButton", info.OnInfoPanelButtonClose);

            // Chat: the badge buttons stay on the screen, the panel opens under them.
            GameObject chatObject = ui._RKUI_ChatPanel = Go(igui, "RKUI_ChatPanel");
            RK_ChatManager chat = chatObject.AddComponent<RK_ChatManager>();
            chat._RKUI_CharButtonGreen = Btn(chatObject, "RKUI_CharButtonGreen", ui.OnChatEnter).gameObject;
            chat._RKUI_CharButtonRed = Btn(chatObject, "RKUI_CharButtonRed", ui.OnChatEnter).gameObject;
            chat._RKUI_CharButtonCircle = Img(chatObject, "RKUI_CharButtonCircle").gameObject;
            GameObject chatBack = ui._RKUI_ChatPanelBack = Go(chatObject, "RKUI_ChatPanelBack");
            chat._RKUI_MessagesEx = Add<TextMeshProUGUI>(chatBack, "RKUI_MessagesEx");
            chat._RKUI_Scrollbar = Add<Scrollbar>(chatBack, "RKUI_Scrollbar");
            chat._RKUI_EditMessageFieldEx = Add<TMP_InputField>(chatBack, "RKUI_EditMessageFieldEx");
            chat._RKUI_EditMessageFieldEx.onValueChanged.AddListener(chat.OnEditValueChanged);
            // The text-only field is made a child of the input field's own object.
            chat._RKUI_EditMessageFieldExTextOnly = Add<TextMeshProUGUI>(chat._RKUI_EditMessageFieldEx.gameObject, "RKUI_EditMessageFieldExTextOnly");
            chat._RKUI_SendButton = Btn(chatBack, "RKUI_SendButton", chat.OnSendMessage).gameObject;
            Btn(chatBack, "RKUI_ChatCloseButton", chat.OnClosePanel);
            // The close link sits under an inactive container inside the chat back, like the other
            // RKUI_UIManagerLinks objects.
            chat._RKUI_CloseButton_UIManager = Btn(Go(chatBack, "RKUI_UIManagerLinks", false), "RKUI_CloseButton_UIManager", ui.OnChatLeave);

            // Debug controls and the dice roller
            GameObject simulatorObject = Go(igui, "RKUI_GameSimulator");
            RK_GameSimulator simulator = simulatorObject.AddComponent<RK_GameSimulator>();
            Btn(simulatorObject, "RKUI_ToggleGameStatusButton", simulator.ToggleGameStatus);
            Btn(simulatorObject, "RKUI_NextTurnButton", simulator.NextTurn);
            Btn(simulatorObject, "RKUI_NextPhaseButton", simulator.NextPhase);
            Btn(simulatorObject, "RKUI_SimulatorNextPlayerButton", simulator.NextPlayer);
            Btn(simulatorObject, "RKUI_ForcePlayerOverButton", simulator.ForcePlayerOver);
            GameObject rollerObject = Go(igui, "RKUI_DiceRoller");
            RK_RollingDices roller = rollerObject.AddComponent<RK_RollingDices>();
            Btn(rollerObject, "RKUI_RollDicesButton", () => roller.RollDices());
            // The roller builds its own four rows of three dice images, separate from the action
            // tool's rows.
            roller._DicesToAttackBack = Row(rollerObject, "RKUI_RollAttackBack", 3);
            roller._DicesToDefendBack = Row(rollerObject, "RKUI_RollDefendBack", 3);
            roller._DicesToAttack = Row(rollerObject, "RKUI_RollAttack", 3);
            roller._DicesToDefend = Row(rollerObject, "RKUI_RollDefend", 3);
        }
        #endregion
    }
}
