/*
 * Drives a slide-out match status panel. Each frame, Update first rebuilds the per-player rows
 * when the match status ID changes, then slides the panel toward its open or closed x, then
 * refreshes each row's turn marker and asset count and the phase and turn indicators from the game
 * manager's match state. The rows in m_Players are index-aligned with GetPlayerByIdx_(i), so the
 * rebuild has to run before the per-frame updates that index into them. OnNextPlayerClick checks
 * the current phase's requirements before NextPlayer passes the turn, and in online matches it
 * also queues a next-player action. NextPlayer then shows the new player's name with a fade-in,
 * hold and fade-out coroutine chain.
 */
using System;
using Photon;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_Status : MonoBehaviour
    {
        /// <summary>
        /// Local x of the panel: closed is -10 and open is -468, so opening moves left and closing
        /// moves right. At 1600 units per second the 458-unit trip takes about 0.29 s.
        /// </summary>
        private Vector3 m_ClosedPosition = new Vector3(-10f, 0, 0);
        private Vector3 m_OpenPosition = new Vector3(-468f, 0, 0);
        private float m_AnimationSpeed = 1600f;

        public GameObject _StatusPanel;
        public GameObject _ClosePanelButton;
        public GameObject _OpenPanelButton;
        /// <summary>
        /// Set by the button handlers and cleared by UpdatePanel once the panel passes its target;
        /// while a flag is set the panel moves every frame.
        /// </summary>
        private bool m_PanelOpening;
        private bool m_PanelClosing;

        public GameObject _PlayersList;
        public GameObject _PlayerPrefab;
        public GameObject _CurrentGameStatus;
        public GameObject _CurrentTurn;
        public GameObject _CurrentPhaseSetup;
        public GameObject _CurrentPhasePlacement;
        public GameObject _CurrentPhaseAction;
        public GameObject _CurrentPhaseTradeWithChina;
        public GameObject _Hourglass;
        public GameObject _MonopolyStranglehold;

        /// <summary>
        /// Row objects created from _PlayerPrefab, one per player, in the same order as the match's
        /// player indices.
        /// </summary>
        private List<GameObject> m_Players;

        public Text _RKUI_CurrPlayer;

        /// <summary>
        /// Status ID that the rows were last built for; -1 means no build yet, so the first Update
        /// always builds them.
        /// </summary>
        private int SynchronizedToGameMatchID;

        /// <summary>
        /// Starting state: the close button shows, so the panel begins open; the placement
        /// indicator is on; the big current-player label stays hidden until NextPlayer shows it.
        /// </summary>
        void Awake()
        {
            m_Players = new List<GameObject>() ;
            SynchronizedToGameMatchID = -1;
            _CurrentPhasePlacement.SetActive(true);
            _CurrentPhaseAction.SetActive(false);
            _CurrentPhaseTradeWithChina.SetActive(false);
            _ClosePanelButton.SetActive(true);
            _OpenPanelButton.SetActive(false);
            m_PanelOpening = false;
            m_PanelClosing = false;
            _ClosePanelButton.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
            _OpenPanelButton.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);

            _RKUI_CurrPlayer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds the rows only when the status ID differs from the recorded one, so a new match
        /// replaces stale rows without rebuilding every frame.
        /// </summary>
        private void SynchUI()
        {
            if ((-1 == SynchronizedToGameMatchID) || (RK_GameManager.Instance.GameMatch.GameMatchStatus.ID != SynchronizedToGameMatchID))
            {
                CreatePlayersGlobalStatus();
                CreateGameMatchGlobalStatus();

                SynchronizedToGameMatchID = RK_GameManager.Instance.GameMatch.GameMatchStatus.ID;
            }
        }

        void Start()
        {

        }

        /// <summary>
        /// Order matters: SynchUI must create the rows before UpdatePlayersGlobalStatus indexes
        /// m_Players.
        /// </summary>
        void Update()
        {
            SynchUI();
            UpdatePanel();

            UpdatePlayersGlobalStatus();
            UpdateMatchGlobalStatus ();
        }

        private void UpdatePanel()
        {
            // While closing, x grows by deltaTime * speed each frame. At 60 fps the step is about
            // 26.7 units, so the trip from -468 takes about 18 frames. The bound test runs before
            // the move, so the panel can sit up to one step past -10 for a single frame before it
            // snaps back.
            if (m_PanelClosing)
            {
                if (_StatusPanel.transform.localPosition.x > m_ClosedPosition.x)
                {
                    // Snap to the exact closed x and swap the buttons so only the open button
                    // shows.
                    _StatusPanel.transform.localPosition = new Vector3(m_ClosedPosition.x, 0, 0);
                    _ClosePanelButton.SetActive(false);
                    _OpenPanelButton.SetActive(true);
                    m_PanelClosing = false;
                    // Returning skips the opening block for this frame.
                    return;
                }
                _StatusPanel.transform.localPosition = new Vector3(_StatusPanel.transform.localPosition.x + (Time.deltaTime * m_AnimationSpeed), 0, 0);
            }

            // Mirrors the closing branch: x falls until it passes -468, then snaps there and shows
            // only the close button.
            if (m_PanelOpening)
            {
                if (_StatusPanel.transform.localPosition.x < m_OpenPosition.x)
                {
                    _StatusPanel.transform.localPosition = new Vector3(m_OpenPosition.x, 0, 0);
                    _ClosePanelButton.SetActive(true);
                    _OpenPanelButton.SetActive(false);
                    m_PanelOpening = false;
                    return;
                }
                _StatusPanel.transform.localPosition = new Vector3(_StatusPanel.transform.localPosition.x - (Time.deltaTime * m_AnimationSpeed), 0, 0);
            }
        }

        /// <summary>
        /// Only sets the flag; the motion happens in UpdatePanel over later frames.
        /// </summary>
        public void ClosePanel()
        {
            m_PanelClosing = true;
        }

        public void OpenPanel()
        {
            m_PanelOpening = true;
        }

        /// <summary>
        /// Destroys the old rows, then makes one prefab instance per player and fills its children
        /// by fixed index: 0 gets the alpha avatar colour, 2 the avatar colour, 3 the avatar
        /// sprite, 5 the coloured name; 6 is shown and 7 hidden. The prefab must keep its children
        /// in that order.
        /// </summary>
        private void CreatePlayersGlobalStatus()
        {
            //Children destroy
            for (int i = 0; i < _PlayersList.transform.childCount; i++)
            {
                // Unity defers Destroy to the end of the frame, so childCount does not shrink
                // during this loop and each child is reached.
                Destroy(_PlayersList.transform.GetChild(i).gameObject);
            }
            m_Players.Clear();

            // With no match the list stays empty, and no rows are built.
            if (RK_GameManager.Instance.GameMatch == null)
            {
                return;
            }

            int acPlayersNum = RK_GameManager.Instance.GameMatch.PlayerNumber;
            for (int i = 0; i < acPlayersNum; i++)
            {
                // The row goes in at index i, matching GetPlayerByIdx_(i) below and in
                // UpdatePlayersGlobalStatus.
                m_Players.Add (UnityEngine.Object.Instantiate(_PlayerPrefab, _PlayersList.transform));

                RK_Player curPlayer = RK_GameManager.Instance.GameMatch.GetPlayerByIdx_(i);

                m_Players[i].transform.GetChild(0).GetComponent<Image>().color = RK_GameSettings.Instance.GetAvatarAlphaColorByID (curPlayer.ID);
                m_Players[i].transform.GetChild(2).GetComponent<Image>().color = RK_GameSettings.Instance.GetAvatarColorByID (curPlayer.ID);
                // The avatar ID is cast to RK_PLAYER_ID for the AvatarImage lookup.
                m_Players[i].transform.GetChild(3).GetComponent<Image>().sprite = RK_GameManager.Instance.AvatarImage ((RK_PLAYER_ID)curPlayer.AvatarID);
                m_Players[i].transform.GetChild(5).GetComponent<Text>().text = curPlayer.Name;
                m_Players[i].transform.GetChild(5).GetComponent<Text>().color = RK_GameSettings.Instance.GetAvatarColorByID (curPlayer.ID);
                m_Players[i].transform.GetChild(6).GetComponent<Image>().enabled = true;
                m_Players[i].transform.GetChild(7).GetComponent<Image>().enabled = false;
            }
        }


        private void CreateGameMatchGlobalStatus()
        {
        }

        /// <summary>
        /// Per frame, child 1's image marks the players who may act now, and child 8 shows how many
        /// assets each player has to place.
        /// </summary>
        private void UpdatePlayersGlobalStatus()
        {
            int acPlayersNum = RK_GameManager.Instance.GameMatch.PlayerNumber;

            for (int i = 0; i < acPlayersNum; i++)
            {
                RK_Player curPlayer = RK_GameManager.Instance.GameMatch.GetPlayerByIdx_(i);

                // With PhasesTogether, the Reinforcement and TradingChina phases, and the Setup
                // sub-phase tested below, mark every row; any other phase marks only the current
                // player.
                if (RK_GameManager.Instance.GameMatch.GameMatchStatus.PhasesTogether)
                {
                    bool bTogether = false;
                    if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPhase == RK_MATCHPHASE.Setup)
                    {
                        if (   (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.ReinforcementForward)
                            || (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.ReinforcementForward))
                        {
                            bTogether = true;
                        }
                    }
                    if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPhase == RK_MATCHPHASE.Reinforcement)
                    {
                        bTogether = true;
                    }
                    if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPhase == RK_MATCHPHASE.TradingChina)
                    {
                        bTogether = true;
                    }

                    if (bTogether)
                    {
                        m_Players[i].transform.GetChild(1).GetComponent<Image>().enabled = true;
                    }
                    else
                    {
                        if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPlayerID == curPlayer.ID)
                        {
                            m_Players[i].transform.GetChild(1).GetComponent<Image>().enabled = true;
                        }
                        else
                        {
                            m_Players[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
                        }
                    }
                }
                else
                {
                    if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPlayerID == curPlayer.ID)
                    {
                        m_Players[i].transform.GetChild(1).GetComponent<Image>().enabled = true;
                    }
                    else
                    {
                        m_Players[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
                    }
                }

                // Recomputed before it is read, so the count is current; a value of 4 shows as
                // "+4".
                curPlayer.ComputeAbsAssetsToPlace();
                m_Players[i].transform.GetChild(8).GetComponent<Text>().text = "+"+curPlayer.AbsTotAssetsToPLace.ToString ();
            }
        }

        /// <summary>
        /// Shows the phase indicators and the turn counter for the current phase.
        /// </summary>
        private void UpdateMatchGlobalStatus()
        {
            int CurrentTurn = RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentTurn;
            int TotTurn = RK_GameManager.Instance.GameMatch.GameMatchStatus.TotTurnNum;
            // Clamp for display: CurrentTurn 11 with TotTurn 10 shows "10/10".
            if (CurrentTurn > TotTurn)
            {
                CurrentTurn = TotTurn;
            }

            // Each phase turns on one phase indicator. Setup hides the hourglass and turn counter.
            // Reinforcement, Action and TradingChina show both and write the match status and
            // "turn/total". Any other phase hides everything.
            switch (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPhase)
            {
                case RK_MATCHPHASE.Setup:
                    {
                        _Hourglass.SetActive(false);
                        _CurrentTurn.SetActive (false);
                        _CurrentPhasePlacement.SetActive (false);
                        _CurrentPhaseAction.SetActive (false);
                        _CurrentPhaseSetup.SetActive (true);
                        _CurrentPhaseTradeWithChina.SetActive (false);
                    }break;
                case RK_MATCHPHASE.Reinforcement:
                    {
                        _Hourglass.SetActive(true);
                        _CurrentTurn.SetActive(true);
                        _CurrentPhasePlacement.SetActive(true);
                        _CurrentPhaseAction.SetActive(false);
                        _CurrentPhaseSetup.SetActive(false);
                        _CurrentPhaseTradeWithChina.SetActive(false);
                        _CurrentGameStatus.GetComponent<Text>().text = RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus.ToString();
                        _CurrentTurn.GetComponent<Text>().text = CurrentTurn.ToString() + "/" + TotTurn.ToString();
                    }break;
                case RK_MATCHPHASE.Action:
                    {
                        _Hourglass.SetActive(true);
                        _CurrentTurn.SetActive(true);
                        _CurrentPhasePlacement.SetActive(false);
                        _CurrentPhaseAction.SetActive(true);
                        _CurrentPhaseSetup.SetActive(false);
                        _CurrentPhaseTradeWithChina.SetActive(false);
                        _CurrentGameStatus.GetComponent<Text>().text = RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus.ToString();
                        _CurrentTurn.GetComponent<Text>().text = CurrentTurn.ToString() + "/" + TotTurn.ToString();
                    }break;
                case RK_MATCHPHASE.TradingChina:
                    {
                        _Hourglass.SetActive(true);
                        _CurrentTurn.SetActive(true);
                        _CurrentPhasePlacement.SetActive(false);
                        _CurrentPhaseAction.SetActive(false);
                        _CurrentPhaseSetup.SetActive(false);
                        _CurrentPhaseTradeWithChina.SetActive(true);
                        _CurrentGameStatus.GetComponent<Text>().text = RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus.ToString();
                        _CurrentTurn.GetComponent<Text>().text = CurrentTurn.ToString() + "/" + TotTurn.ToString();
                    }break;
                default:
                    {
                        _Hourglass.SetActive(false);
                        _CurrentTurn.SetActive(false);
                        _CurrentPhasePlacement.SetActive(false);
                        _CurrentPhaseAction.SetActive(false);
                        _CurrentPhaseSetup.SetActive(false);
                        _CurrentPhaseTradeWithChina.SetActive(false);
                    }break;
            }
            // The stranglehold badge shows only when the match flag is set and the hourglass is
            // active, so never during Setup or an unlisted phase.
            _MonopolyStranglehold.SetActive (RK_GameManager.Instance.GameMatch.GameMatchStatus.MonopolyStranglehold && _Hourglass.activeSelf);
        }

        /// <summary>
        /// Passes the turn only when the match is Running and CanDo(true) allows it. A phase whose
        /// requirement is not met posts a localized warning, logs it, plays the error sound and
        /// returns without advancing. The Action phase has no check here.
        /// </summary>
        public void OnNextPlayerClick()
        {
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus != RK_MATCHSTATUS.Running)
                return;

            if (! RK_Multiplayer.Instance.CanDo (true))
                return;

            RK_Player CurrPlayer;
            CurrPlayer = RK_GameManager.Instance.GameMatch.GetCurrentPlayer();
            // bExecuteCheck is true, so a failed requirement returns before NextPlayer.
            bool bExecuteCheck = true;

            int RegionOwn = 0;
            RK_MATCHPHASE CurrentPhase = RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPhase;
            switch (CurrentPhase)
            {
                case RK_MATCHPHASE.Setup:
                    {
                        // Territories the current player owns. Matches with 2–3 players need 3
                        // after the forward choice and 5 after the backward one; matches with 4 or
                        // 5 players need 2 and 3. Any other player count skips the Setup checks.
                        RegionOwn = RK_GameManager.Instance.GameMatch.Map.GetTerritoryNumByPlayer(CurrPlayer.ID);
                        int PlayersNum = RK_GameManager.Instance.GameMatch.GameMatchStatus.PlayersNum;

                        switch (PlayersNum)
                        {
                            case 2:
                            case 3:
                                switch (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentSetupPhase)
                                {
                                    case RK_SETUPPHASE.TerritoryChoiceForward:
                                        //Check whater you drew>= 3 
                                        if (RegionOwn < 3)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_SELECTTERRITORIES, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to select 3 Territories");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);
                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                    case RK_SETUPPHASE.TerritoryChoiceBackward:
                                        //Check whater you drew>= 5 
                                        if (RegionOwn < 5)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_SELECTTERRITORIES, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to select 5 Territories");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                    case RK_SETUPPHASE.ReinforcementForward:
                                        // In ReinforcementForward the player must first place
                                        // every pending asset, so TotAssetsToPLace must be 0.
                                        if (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().TotAssetsToPLace > 0)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_PLACEASSET, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to place 6 assets");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                }
                                break;
                            case 4:
                                switch (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentSetupPhase)
                                {
                                    case RK_SETUPPHASE.TerritoryChoiceForward:
                                        if (RegionOwn < 2)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_SELECTTERRITORIES, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to select 2 Territories");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                    case RK_SETUPPHASE.TerritoryChoiceBackward:
                                        if (RegionOwn < 3)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_SELECTTERRITORIES, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to select 4 Territories");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                    case RK_SETUPPHASE.ReinforcementForward:
                                        if (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().TotAssetsToPLace > 0)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_PLACEASSET, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to place 5 assets");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                }
                                break;
                            case 5:
                                switch (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentSetupPhase)
                                {
                                    case RK_SETUPPHASE.TerritoryChoiceForward:
                                        if (RegionOwn < 2)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_SELECTTERRITORIES, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to select 2 Territories");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                    case RK_SETUPPHASE.TerritoryChoiceBackward:
                                        if (RegionOwn <3)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_SELECTTERRITORIES, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to select 3 Territories");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                    case RK_SETUPPHASE.ReinforcementForward:
                                        if (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().TotAssetsToPLace > 0)
                                        {
                                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_PLACEASSET, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You have to place your assets");
                                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                                            if (bExecuteCheck)
                                                return;
                                        }
                                        break;
                                }
                                break;
                        }
                        break;
                    }
                case RK_MATCHPHASE.Reinforcement:
                    {
                        // A player cannot pass while assets remain to place.
                        if (CurrPlayer.TotAssetsToPLace > 0)
                        {
                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_PLACEASSET, RK_MESSAGE_TYPE.Warning);
                            Debug.Log("You have to place all your Assets");
                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                            if (bExecuteCheck)
                                return;
                        }
                        break;
                    }
                case RK_MATCHPHASE.TradingChina:
                    {
                        // A player cannot pass while AllowedTrade is above zero.
                        if (CurrPlayer.AllowedTrade > 0)
                        {
                            RK_MessageManager.Instance.AddMessage(I2.Loc.ScriptLocalization.WM_SELECTOTHERMATERIAL, RK_MESSAGE_TYPE.Warning);
                            Debug.Log("You have to select other raw ");
                            RK_SoundManager.Instance.Play(RK_SOUNDS._04_WrongOperation);

                            if (bExecuteCheck)
                                return;
                        }
                        break;
                    }
            }

            // The local turn advances first. NextPlayer itself queues nothing, so in online
            // matches the RK_SA_NEXTPLAYER action is queued only from this click path.
            NextPlayer();

            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Online)
            {
                RK_SynchAction SA = new RK_SynchAction();
                SA.SynchActionID = RK_SYNCHACTION_ID.RK_SA_NEXTPLAYER;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SA);
            }
        }

        /// <summary>
        /// Advances to the next player who is not Over and announces that player.
        /// </summary>
        public void NextPlayer()
        {
            RK_SynchActionsDispatcher.Instance.PostManageMode = false;

            RK_SoundManager.Instance.Play(RK_SOUNDS._22_NextPlayer);

            // Must run before advancing, because GetCurrentPlayer still returns the outgoing
            // player here.
            RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ResetAddAssetsPerTerritory();

            // The do-while advances at least once and keeps going past each player whose Over is
            // set.
            do
            {
                RK_GameManager.Instance.GameMatch.GameMatchStatus.NextPlayer();
            }
            while(RK_GameManager.Instance.GameMatch.GetCurrentPlayer().Over);

            // The name banner shows in local matches, or in online ones only on the client whose
            // local player now has the turn.
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Local || RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ID == RK_GameManager.Instance.GameMatch.GetLocalPlayer().ID) {
                StartCoroutine(ShowCurrentPlayer(RK_GameManager.Instance.GameMatch.GetCurrentPlayer()));
            }

            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            return;
        }

        /// <summary>
        /// Fades the label's alpha from 0 to 1 over one second, using t / duration as the lerp
        /// factor, so at t = 0.25 alpha is 0.25. It then holds for 2 s and starts the fade-out.
        /// </summary>
        private IEnumerator ShowCurrentPlayer(RK_Player CurrPlayer)
        {
            _RKUI_CurrPlayer.gameObject.SetActive(true);
            _RKUI_CurrPlayer.text = CurrPlayer.Name;
            _RKUI_CurrPlayer.color = RK_GameSettings.Instance.GetAvatarColorByID(CurrPlayer.ID);

            Color FromCol = new Color(_RKUI_CurrPlayer.color.r, _RKUI_CurrPlayer.color.g, _RKUI_CurrPlayer.color.b, 0);
            Color ToCol = new Color(_RKUI_CurrPlayer.color.r, _RKUI_CurrPlayer.color.g, _RKUI_CurrPlayer.color.b, 1);

            float duration = 1.0f;
            for (float t = 0f; t < duration; t += Time.deltaTime)
            {
                float normalizedTime = t / duration;
                _RKUI_CurrPlayer.color = Color.Lerp(FromCol, ToCol, normalizedTime);
                yield return null;
            }
            // The loop ends before t reaches 1, so the final alpha is set exactly here.
            _RKUI_CurrPlayer.color = ToCol;

            yield return new WaitForSeconds (2f);

            // Looks up the current player again at this moment, so if the turn changed during the
            // hold, the fade-out uses the newer player's colour.
            StartCoroutine (HideCurrentPlayer(RK_GameManager.Instance.GameMatch.GetCurrentPlayer()));
        }
        /// <summary>
        /// Reverses the fade, alpha 1 to 0 over one second, then deactivates the label until the
        /// next ShowCurrentPlayer.
        /// </summary>
        private IEnumerator HideCurrentPlayer(RK_Player CurrPlayer)
        {
            _RKUI_CurrPlayer.color = RK_GameSettings.Instance.GetAvatarColorByID(CurrPlayer.ID);

            Color FromCol = new Color(_RKUI_CurrPlayer.color.r, _RKUI_CurrPlayer.color.g, _RKUI_CurrPlayer.color.b, 1);
            Color ToCol = new Color(_RKUI_CurrPlayer.color.r, _RKUI_CurrPlayer.color.g, _RKUI_CurrPlayer.color.b, 0);

            float duration = 1.0f;
            for (float t = 0f; t < duration; t += Time.deltaTime)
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
