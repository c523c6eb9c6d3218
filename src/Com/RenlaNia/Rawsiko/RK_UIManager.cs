/*
 * Switches the game's top-level UI panels between main menu, matchmaking, settings, credits,
 * objective cards, map and final score. Button handlers play the press sound, set a fixed pattern
 * of panels on or off, and start, pause, resume or stop RK_GameManager.Instance.GameMatch. Update
 * checks the match each frame, showing the action tool only in the Action state and opening the
 * final score in the Score state. Settings remembers which screen opened it, and a coroutine pair
 * fades the current player's name in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



namespace Com.RenlaNia.Rawsiko
{
    public class RK_UIManager : MonoBehaviour
    {
        #region Public Properties
        /// <summary>
        /// Panel and button objects assigned in the Inspector and toggled by the handlers below.
        /// </summary>
        public GameObject _RKUI_Background;
        public GameObject _RKUI_SplashScreen;
        public GameObject _RKUI_MainMenu;
        public GameObject _RKUI_MatchMakingButton;
        public GameObject _RKUI_ResumeMatchButton;
        public GameObject _RKUI_MatchMakingButtonWeb;
        public GameObject _RKUI_ResumeMatchButtonWeb;

        public GameObject _RKUI_Map;
        public GameObject _RKUI_IGUI;

        public GameObject _RKUI_SettingsPanel;

        public GameObject _RKUI_FinalScorePanel;
        public GameObject _RKUI_MainMenuButton;
        public GameObject _RKUI_CreditsPanel;        
        public GameObject _RKUI_FullScreenButton;

        public GameObject _RKUI_MatchMakingPanel;
        public GameObject _RKUI_PlayerPanel;
        public GameObject _RKUI_PlayersPanel;
        public GameObject _RKUI_ActionsPanel;
        public GameObject _RKUI_MatchStatusPanel;
        public GameObject _RKUI_ObjectivesPanel;
        public GameObject _RKUI_ObjectivesCardsPanel;

        public GameObject _RKUI_ActionTool;
        public GameObject _RKUI_JoystickTool;

        public GameObject _RKUI_InfoPanel;
        public GameObject _RKUI_MessagePanel;

        public GameObject _RKUI_ChatPanel;
        public GameObject _RKUI_ChatPanelBack;

        /// <summary>
        /// Label showing the current player's name, faded in and out by ShowCurrentPlayer and
        /// HideCurrentPlayer.
        /// </summary>
        public Text _RKUI_CurrPlayer;

        /// <summary>
        /// Guards OnFinalScoreEnter so the score screen is set up once per match end even though
        /// Update calls it every frame in the Score state; OnFinalScoreLeave clears it.
        /// </summary>
        bool FinalScoreEntered;
        #endregion

        #region Private Properties
        /// <summary>
        /// Which screen opened settings: 0 for the main menu, 1 for the matchmaking panel;
        /// OnSettingsLeave uses it to return there.
        /// </summary>
        private int m_SettingsLastCallerID;
        #endregion

        #region Awake & Start Methods
        void Start()
        {
            FinalScoreEntered = false;
            m_SettingsLastCallerID = 0;
            // Enlarges the main menu, settings panel and joystick tool once at startup.
            _RKUI_MainMenu.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            _RKUI_SettingsPanel.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
            _RKUI_JoystickTool.transform.localScale = new Vector3(1.25f, 1.25f, 1f);

            // Hide fullscreen button  by default
            _RKUI_FullScreenButton.SetActive(false);

            // The current-player label stays hidden until ShowCurrentPlayer activates it.
            _RKUI_CurrPlayer.gameObject.SetActive(false);

            // Starts from the menu layout; DefaultMenu also picks the resume or matchmaking button
            // from the match state.
            DefaultMenu();
        }
        #endregion

        #region Update Methods
        void Update()
        {
            // When there is not an underlying game match, always return back
            if (RK_GameManager.Instance.GameMatch == null)
                return;

            // Manage UI according to match state
            switch (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus)
            {
                // The action tool is shown only while the match is Running, started and in the
                // Action state; every other combination hides it.
                case RK_MATCHSTATUS.Running:
                    if (RK_GameManager.Instance.GameMatch.IsStarted())
                    {
                        switch (RK_GameManager.Instance.GameMatch.GameMatchState)
                        {
                            case RK_GAMEMATCH_STATEMACHINE_STATE.Action:
                                _RKUI_ActionTool.SetActive(true);
                                break;
                            // Reaching Score opens the final score screen; FinalScoreEntered turns
                            // the repeat calls on later frames into no-ops.
                            case RK_GAMEMATCH_STATEMACHINE_STATE.Score:
                                _RKUI_ActionTool.SetActive(false);
                                OnFinalScoreEnter();
                                break;
                            default:
                                _RKUI_ActionTool.SetActive(false);
                                break;
                        }
                    }
                    else
                    {
                        _RKUI_ActionTool.SetActive(false);
                    }
                    break;
                case RK_MATCHSTATUS.Paused:
                    _RKUI_ActionTool.SetActive(false);
                    break;
                default:
                    _RKUI_ActionTool.SetActive(false);
                    break;
            }
        }
        #endregion



        #region Private Methods
        #endregion

        #region Public Methods

        /// <summary>
        /// Resets to the main menu layout. With no match or an unstarted one the matchmaking button
        /// shows; with a started match the resume button replaces it.
        /// </summary>
        public void DefaultMenu()
        {
            _RKUI_Background.SetActive(true);
            _RKUI_MatchMakingPanel.SetActive(false);
            _RKUI_MainMenu.SetActive(true);
            _RKUI_MainMenuButton.SetActive(false);

            _RKUI_MatchMakingButton.SetActive(true);
            _RKUI_ResumeMatchButton.SetActive(false);

            _RKUI_Map.SetActive(false);
            _RKUI_IGUI.SetActive(false);
            _RKUI_SettingsPanel.SetActive(false);
            _RKUI_FinalScorePanel.SetActive(false);
            _RKUI_InfoPanel.SetActive(false);
            _RKUI_ChatPanelBack.SetActive(false);
            _RKUI_ObjectivesCardsPanel.SetActive(false);
            _RKUI_CreditsPanel.SetActive(false);

            if (RK_GameManager.Instance.GameMatch != null)
            {
                if (RK_GameManager.Instance.GameMatch.IsStarted())
                {
                    _RKUI_MatchMakingButton.SetActive(false);
                    _RKUI_ResumeMatchButton.SetActive(true);
                }
                else
                {
                    _RKUI_MatchMakingButton.SetActive(true);
                    _RKUI_ResumeMatchButton.SetActive(false);
                }
            }
        }


        /// <summary>
        /// Needs an existing GameMatch, since it pauses it before clearing messages and returning
        /// to the menu layout.
        /// </summary>
        public void OnMainMenuEnter()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);            

            // Pause game
            RK_GameManager.Instance.GameMatch.PauseMatch();

            // Hide messages
            RK_MessageManager.Instance.RemoveAllMessage();


            DefaultMenu();
        }

        /// <summary>
        /// Shared by the matchmaking and resume buttons: a started match returns to the map and
        /// resumes, otherwise the matchmaking panel opens over the background.
        /// </summary>
        public void OnMatchMaking_ResumeEnter()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            // Check if match is ready to be resume
            if (RK_GameManager.Instance.GameMatch.IsStarted() == true)
            {
                _RKUI_Background.SetActive(false);
                _RKUI_MatchMakingPanel.SetActive(false);
                _RKUI_MainMenu.SetActive(false);
                _RKUI_MainMenuButton.SetActive(true);

                _RKUI_Map.SetActive(true);
                _RKUI_IGUI.SetActive(true);
                _RKUI_SettingsPanel.SetActive(false);
                _RKUI_FinalScorePanel.SetActive(false);
                _RKUI_ObjectivesCardsPanel.SetActive(false);
                _RKUI_InfoPanel.SetActive(false);
                _RKUI_CreditsPanel.SetActive(false);

                RK_GameManager.Instance.GameMatch.ResumeMatch();

                // Show current player only if match is not multiplayer or it's local player is the curr player
                if ((RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
                    ||
                    (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ID == RK_GameManager.Instance.GameMatch.GetLocalPlayer().ID)
                    )
                {
                    // Show message
                    StartCoroutine(ShowCurrentPlayer(RK_GameManager.Instance.GameMatch.GetCurrentPlayer()));
                }
            }
            else
            {
                // No started match yet, so matchmaking shows over the background with the main
                // menu button available for going back.
                _RKUI_Background.SetActive(true);
                _RKUI_MatchMakingPanel.SetActive(true);
                _RKUI_MainMenu.SetActive(false);
                _RKUI_MainMenuButton.SetActive(true);


                _RKUI_Map.SetActive(false);
                _RKUI_IGUI.SetActive(false);
                _RKUI_SettingsPanel.SetActive(false);
                _RKUI_FinalScorePanel.SetActive(false);
                _RKUI_ObjectivesCardsPanel.SetActive(false);
                _RKUI_InfoPanel.SetActive(false);
                _RKUI_CreditsPanel.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the map and in-game UI, starts the match, then fades in the name of whoever
        /// GetCurrentPlayer returns after StartMatch.
        /// </summary>
        public void OnStartMatchEnter()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            _RKUI_Background.SetActive(false);
            _RKUI_MatchMakingPanel.SetActive(false);
            _RKUI_MainMenu.SetActive(false);
            _RKUI_MainMenuButton.SetActive(true);

            _RKUI_Map.SetActive(true);
            _RKUI_IGUI.SetActive(true);
            _RKUI_SettingsPanel.SetActive(false);
            _RKUI_FinalScorePanel.SetActive(false);
            _RKUI_ObjectivesCardsPanel.SetActive(false);
            _RKUI_InfoPanel.SetActive(false);
            _RKUI_CreditsPanel.SetActive(false);

            RK_GameManager.Instance.GameMatch.StartMatch();

            // Show message
            StartCoroutine(ShowCurrentPlayer(RK_GameManager.Instance.GameMatch.GetCurrentPlayer()));
        }

        /// <summary>
        /// The final score screen opens only if the match was started when this ran; StopMatch is
        /// called in either case.
        /// </summary>
        public void OnStopMatch()
        {
            // Stop Epic Battle
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._18_EpicBattle);

            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            // Check for the finish score
            if (RK_GameManager.Instance.GameMatch.IsStarted())
            {
                OnFinalScoreEnter();
            }
            // Stop the match
            RK_GameManager.Instance.GameMatch.StopMatch();

            
        }

        /// <summary>
        /// Returns to the main menu, pausing the match through OnMainMenuEnter.
        /// </summary>
        public void OnRulesEnter()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            OnMainMenuEnter();
        }
        /// <summary>
        /// CallerID 0 opens settings from the main menu over the background; 1 swaps the
        /// matchmaking panel for settings. Any other value is stored but changes no panel.
        /// </summary>
        public void OnSettingsEnter(int CallerID)
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            // On entering from main menu
            m_SettingsLastCallerID = CallerID;
            if (CallerID == 0)
            {
                _RKUI_Background.SetActive(true);
                _RKUI_MainMenu.SetActive(false);
                _RKUI_MainMenuButton.SetActive(false);
                _RKUI_Map.SetActive(false);
                _RKUI_IGUI.SetActive(false);
                _RKUI_SettingsPanel.SetActive(false);
                _RKUI_FinalScorePanel.SetActive(false);
                _RKUI_InfoPanel.SetActive(false);
                _RKUI_ObjectivesCardsPanel.SetActive(false);
                _RKUI_CreditsPanel.SetActive(false);

                // After every panel above is hidden, only the background and settings panel are
                // turned back on.
                _RKUI_Background.SetActive(true);
                _RKUI_SettingsPanel.SetActive(true);


            }

            // On entering from matchmaking panel
            if (CallerID == 1)
            {
                _RKUI_MatchMakingPanel.SetActive(false);
                _RKUI_SettingsPanel.SetActive(true);
            }
        }
        /// <summary>
        /// Returns to the screen recorded in m_SettingsLastCallerID: 0 goes through
        /// OnMainMenuEnter, which pauses the match, and 1 restores the matchmaking panel.
        /// </summary>
        public void OnSettingsLeave()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            if (m_SettingsLastCallerID == 0)
            {
                // Switch to main menu
                OnMainMenuEnter();
            }

            if (m_SettingsLastCallerID == 1)
            {
                _RKUI_MatchMakingPanel.SetActive(true);
                _RKUI_SettingsPanel.SetActive(false);
            }

        }

        /// <summary>
        /// Hides every other panel and shows credits over the background.
        /// </summary>
        public void OnCreditsEnter()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            _RKUI_Background.SetActive(true);
            _RKUI_MainMenu.SetActive(false);
            _RKUI_MainMenuButton.SetActive(false);
            _RKUI_Map.SetActive(false);
            _RKUI_IGUI.SetActive(false);
            _RKUI_SettingsPanel.SetActive(false);
            _RKUI_FinalScorePanel.SetActive(false);
            _RKUI_InfoPanel.SetActive(false);
            _RKUI_ObjectivesCardsPanel.SetActive(false);
            _RKUI_CreditsPanel.SetActive(true);

            _RKUI_Background.SetActive(true);
            _RKUI_SettingsPanel.SetActive(false);
        }

        public void OnCreditsLeave()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            OnMainMenuEnter();
        }


        /// <summary>
        /// Pauses the match and shows only the objective cards over the background;
        /// OnCompleteObjectivesLeave resumes it and restores the map.
        /// </summary>
        public void OnCompleteObjectivesEnter()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            // Pause match
            RK_GameManager.Instance.GameMatch.PauseMatch();

            // Switch to Objectives cards panel
            _RKUI_Background.SetActive(true);
            _RKUI_MainMenu.SetActive(false);
            _RKUI_MainMenuButton.SetActive(false);
            _RKUI_Map.SetActive(false);
            _RKUI_IGUI.SetActive(false);
            _RKUI_SettingsPanel.SetActive(false);
            _RKUI_FinalScorePanel.SetActive(false);
            _RKUI_InfoPanel.SetActive(false);
            _RKUI_ObjectivesCardsPanel.SetActive(false);
            _RKUI_CreditsPanel.SetActive(false);

            _RKUI_Background.SetActive(true);
            _RKUI_ObjectivesCardsPanel.SetActive(true);
        }
        /// <summary>
        /// Resumes the match and restores the same map layout used when starting or resuming a
        /// match.
        /// </summary>
        public void OnCompleteObjectivesLeave()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);

            // Resume Match
            RK_GameManager.Instance.GameMatch.ResumeMatch();

            _RKUI_Background.SetActive(false);
            _RKUI_MainMenu.SetActive(false);
            _RKUI_MainMenuButton.SetActive(true);

            _RKUI_Map.SetActive(true);
            _RKUI_IGUI.SetActive(true);
            _RKUI_SettingsPanel.SetActive(false);
            _RKUI_FinalScorePanel.SetActive(false);
            _RKUI_ObjectivesCardsPanel.SetActive(false);
            _RKUI_InfoPanel.SetActive(false);
            _RKUI_CreditsPanel.SetActive(false);
        }





        /// <summary>
        /// Acts once until OnFinalScoreLeave clears the flag: it turns off the multiplayer game
        /// match, stops the battle music and leaves the score panel and background as the visible
        /// screens.
        /// </summary>
        public void OnFinalScoreEnter()
        {
            if (FinalScoreEntered == true)
                return;

            // Disable the multiplayer game match
            RK_Multiplayer.Instance.EnabledGameMatch = false;


            FinalScoreEntered = true;

            // Stop Epic Battle
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._18_EpicBattle);

            _RKUI_FinalScorePanel.SetActive(true);

            _RKUI_Background.SetActive(true);
            _RKUI_MainMenu.SetActive(false);
            _RKUI_MainMenuButton.SetActive(false);
            _RKUI_Map.SetActive(false);
            _RKUI_IGUI.SetActive(false);
            _RKUI_SettingsPanel.SetActive(false);
            _RKUI_InfoPanel.SetActive(false);


            _RKUI_ObjectivesCardsPanel.SetActive(false);
            _RKUI_CreditsPanel.SetActive(false);
            _RKUI_Background.SetActive(true);
        }

        /// <summary>
        /// Stops the match and marks its score closed before returning to the menu; clearing the
        /// flag lets the next match end show the score screen again.
        /// </summary>
        public void OnFinalScoreLeave()
        {
            RK_GameManager.Instance.GameMatch.StopMatch();
            RK_GameManager.Instance.GameMatch.GameMatchStatus.ClosedScore = true;

            // Stop Game Match Won
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._15_GameMatchWon);


            FinalScoreEntered = false;
            OnMainMenuEnter();
        }

        /// <summary>
        /// Flips between fullscreen and windowed.
        /// </summary>
        public void ToggleScreenMode()
        {
            Screen.fullScreen = !Screen.fullScreen;
        }


        /// <summary>
        /// Ignored in local matches. Otherwise it toggles the chat panel through its
        /// RK_ChatManager, keeping the back panel active exactly while the chat is open.
        /// </summary>
        public void OnChatEnter()
        {
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
                return;


            if (_RKUI_ChatPanel.gameObject.GetComponent<RK_ChatManager>().IsOpenPanel() == true)
            {
                _RKUI_ChatPanel.gameObject.GetComponent<RK_ChatManager>().OnClosePanel();
                _RKUI_ChatPanelBack.SetActive(false);
            }
            else
            {
                _RKUI_ChatPanel.gameObject.GetComponent<RK_ChatManager>().OpenPanel();
                _RKUI_ChatPanelBack.SetActive(true);
            }

        }
        /// <summary>
        /// Hides the back panel only; the chat panel itself is not touched here.
        /// </summary>
        public void OnChatLeave()
        {
            _RKUI_ChatPanelBack.SetActive(false);
        }
        #endregion



        /// <summary>
        /// Shows the player's name in their avatar colour and fades alpha from 0 to 1 over one
        /// second of frame time; at t = 0.5 s the alpha is 0.5. The loop stops just short of 1, so
        /// the colour is then set to full. After a two-second hold it starts HideCurrentPlayer.
        /// </summary>
        IEnumerator ShowCurrentPlayer(RK_Player CurrPlayer)
        {
            _RKUI_CurrPlayer.gameObject.SetActive(true);
            _RKUI_CurrPlayer.text = CurrPlayer.Name;
            _RKUI_CurrPlayer.color = RK_GameSettings.Instance.GetAvatarColorByID(CurrPlayer.ID);

            Color FromCol = new Color(_RKUI_CurrPlayer.color.r, _RKUI_CurrPlayer.color.g, _RKUI_CurrPlayer.color.b, 0);
            Color ToCol = new Color(_RKUI_CurrPlayer.color.r, _RKUI_CurrPlayer.color.g, _RKUI_CurrPlayer.color.b, 1);

            float duration = 1f;
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                float normalizedTime = t / duration;

                _RKUI_CurrPlayer.color = Color.Lerp(FromCol, ToCol, normalizedTime);

                yield return null;
            }
            _RKUI_CurrPlayer.color = ToCol;

            yield return new WaitForSeconds(2);
            // Passes the player who is current after the hold, which may differ from the one whose
            // name is shown.
            StartCoroutine(HideCurrentPlayer(RK_GameManager.Instance.GameMatch.GetCurrentPlayer()));
        }
        /// <summary>
        /// Reverse fade from alpha 1 to 0 over one second, then deactivates the label; the text is
        /// left as it was, and only the colour comes from the player passed in.
        /// </summary>
        IEnumerator HideCurrentPlayer(RK_Player CurrPlayer)
        {
            _RKUI_CurrPlayer.color = RK_GameSettings.Instance.GetAvatarColorByID(CurrPlayer.ID);

            Color FromCol = new Color(_RKUI_CurrPlayer.color.r, _RKUI_CurrPlayer.color.g, _RKUI_CurrPlayer.color.b, 1);
            Color ToCol = new Color(_RKUI_CurrPlayer.color.r, _RKUI_CurrPlayer.color.g, _RKUI_CurrPlayer.color.b, 0);

            float duration = 1f;
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                float normalizedTime = t / duration;

                _RKUI_CurrPlayer.color = Color.Lerp(FromCol, ToCol, normalizedTime);

                yield return null;
            }
            _RKUI_CurrPlayer.color = ToCol;

            _RKUI_CurrPlayer.gameObject.SetActive(false);
        }



    }
}
