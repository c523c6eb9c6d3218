/*
 * Drives the map UI every frame from the current match held by the game manager. Start clones a
 * territory badge onto each dummy placeholder and a material marker onto each material
 * placeholder, indexing them by territory ID and material ID. Update first rebuilds per-match
 * objects when the match ID changes. It then shows continent chooser badges for the current phase
 * and refreshes each territory's owner badge and army text. Last, it shows pulsing markers for
 * owned materials and for materials the objective requires. Start must fill m_OwnMaterials before
 * Update reads it, which Unity's call order gives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_MapManager : MonoBehaviour
    {
        /// <summary>
        /// Its onClick is invoked by SynchUI to reset the view whenever a new match is synced.
        /// </summary>
        public Button _RKUI_ZoomAllButton;

        public GameObject _RKUI_MapBack;
        public GameObject _RKUI_Owners;
        public GameObject _RKUI_DummyOwners;

        public GameObject _RKUI_OwnMaterials;
        public GameObject _RKUI_Materials;

        public GameObject _RKUI_Territory;
        public GameObject _RKUI_ChinaCommerce;
        public GameObject _RKUI_OwnMaterialPrefab;
        public GameObject _RKUI_ContinentOwners;

        /// <summary>
        /// Both color pairs pulse from full alpha down to 0.2 alpha on the same hue; the first pair
        /// marks materials the objective still needs, the second marks owned ones.
        /// </summary>
        private Color redAlphafrom = new Color(1f, 0.5f, 0f, 1f);
        private Color redAlphato = new Color(1f, 0.5f, 0f, 0.2f);
        private Color greenAlphafrom = new Color(0f, 1f, 0f, 1f);
        private Color greenAlphato = new Color(0f, 1f, 0f, 0.2f);
        /// <summary>
        /// Time.time is divided by this value before PingPong, so a larger value slows the pulse:
        /// at 1 a full fade-out and back takes 2 seconds, at 2 it takes 4.
        /// </summary>
        public float FadeSpeed = 1.0f;

        /// <summary>
        /// Per material ID, how many markers Start created; only that many leading slots of each
        /// m_OwnMaterials row are filled.
        /// </summary>
        public int[] m_OwnMaterialsNum;
        /// <summary>
        /// Rows are material IDs and columns are marker instances, with up to 10 per material as
        /// sized in Start.
        /// </summary>
        public GameObject[,] m_OwnMaterials;

        /// <summary>
        /// -1 means no match has been synchronized yet; otherwise this holds the ID of the match
        /// the map objects were last built for.
        /// </summary>
        private int SynchronizedToGameMatchID;

        private void Awake()
        {
            SynchronizedToGameMatchID = -1;
        }

        /// <summary>
        /// Runs every frame but acts only when the match ID differs from the one last synced. A new
        /// match therefore rebuilds the map objects and triggers the zoom-all handlers once.
        /// </summary>
        private void SynchUI()
        {
            if (-1 == SynchronizedToGameMatchID || RK_GameManager.Instance.GameMatch.GameMatchStatus.ID != SynchronizedToGameMatchID)
            {
                CreateMapObjects();

                _RKUI_ZoomAllButton.onClick.Invoke();

                SynchronizedToGameMatchID = RK_GameManager.Instance.GameMatch.GameMatchStatus.ID;
            }
        }

        /// <summary>
        /// Dummy owner children must be ordered by territory ID, because each clone's sibling index
        /// is later cast to RK_TERRITORY_ID in Update and UpdateTerritoryOwner.
        /// </summary>
        private void Start()
        {
            for (int iOwnerIdx = 0; iOwnerIdx < _RKUI_DummyOwners.transform.childCount; ++iOwnerIdx)
            {
                GameObject Prefab = _RKUI_DummyOwners.transform.GetChild(iOwnerIdx).gameObject;
                // Clones are parented to _RKUI_Owners and copy only the dummy's world position;
                // their name is the dummy's name with an "RKUI_" prefix.
                GameObject PrefabTerritory = Instantiate(_RKUI_Territory, _RKUI_Owners.transform);
                PrefabTerritory.transform.position = new Vector3(Prefab.transform.position.x, Prefab.transform.position.y, Prefab.transform.position.z);
                PrefabTerritory.name = "RKUI_" + Prefab.name;

                // Unknown and China still get a clone so that indices stay aligned, but it stays
                // hidden, and Update skips both as well.
                if (iOwnerIdx == (int)RK_TERRITORY_ID.Unknown || iOwnerIdx == (int)RK_TERRITORY_ID.China)
                    PrefabTerritory.SetActive(false);
            }

            // The placeholders only supply positions and names, so they are hidden once copied.
            _RKUI_DummyOwners.SetActive(false);

            int iMaterialInstanceNum = 10;
            m_OwnMaterialsNum = new int[(int)RK_MATERIALS_ID.NUM];
            for (int iMaterialIdx = 0; iMaterialIdx < (int)RK_MATERIALS_ID.NUM; ++iMaterialIdx)
            {
                m_OwnMaterialsNum[iMaterialIdx] = 0;
            }

            // Each placeholder's name selects its material row; e.g. two placeholders for the same
            // material land in columns 0 and 1 and leave that material's count at 2. A material
            // with more than 10 placeholders would overrun the second dimension.
            m_OwnMaterials = new GameObject[(int)RK_MATERIALS_ID.NUM, iMaterialInstanceNum];
            for (int iOwnMaterialIdx = 0; iOwnMaterialIdx < _RKUI_Materials.transform.childCount; ++iOwnMaterialIdx)
            {
                GameObject Prefab = _RKUI_Materials.transform.GetChild(iOwnMaterialIdx).gameObject;
                GameObject PrefabOwnMaterial = Instantiate(_RKUI_OwnMaterialPrefab, _RKUI_OwnMaterials.transform);
                PrefabOwnMaterial.transform.position = new Vector3(Prefab.transform.position.x, Prefab.transform.position.y, Prefab.transform.position.z);
                PrefabOwnMaterial.name = "RKUI_OM_" + Prefab.name;

                RK_MATERIALS_ID MatIdx = RK_Material.GetIDByName(Prefab.name);
                int OwnMatInstIdx = m_OwnMaterialsNum[(int)MatIdx];

                m_OwnMaterials[(int)MatIdx, OwnMatInstIdx] = PrefabOwnMaterial;
                m_OwnMaterialsNum[(int)MatIdx]++;
            }
        }

        /// <summary>
        /// Order matters: SynchUI rebuilds per-match objects before the badges and markers are
        /// refreshed from the same match status.
        /// </summary>
        private void Update()
        {
            SynchUI();
            UpdateContinentOwners();

            // The child index equals the territory ID because Start created the clones in dummy
            // order.
            for (int iOwnerIdx = 0; iOwnerIdx < _RKUI_Owners.transform.childCount; ++iOwnerIdx)
            {
                switch (iOwnerIdx)
                {
                    case (int)RK_TERRITORY_ID.Unknown:
                        break;
                    case (int)RK_TERRITORY_ID.China:
                        break;
                    default:
                        UpdateTerritoryOwner(_RKUI_Owners.transform.GetChild(iOwnerIdx).gameObject, iOwnerIdx);
                        break;
                }
            }

            UpdateOwnMaterials();
        }

        /*
         * Private
         */

        private void CreateMapObjects()
        {
            // The China trade object follows the match's TradeWithChina flag and is set only when
            // a new match is synced.
            _RKUI_ChinaCommerce.SetActive(RK_GameManager.Instance.GameMatch.GameMatchStatus.TradeWithChina);
        }

        /// <summary>
        /// The continent owner container holds two badges per continent: child 2*i for the player
        /// in ChosenContinents01 and child 2*i+1 for ChosenContinents02. Continent 2, for example,
        /// uses children 4 and 5, so at least 12 children are needed. Within a badge, child 0 takes
        /// the player color, child 1 the avatar sprite, and child 3 is a marker shown only during
        /// the China trading phase.
        /// </summary>
        private void UpdateContinentOwners()
        {
            switch (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentPhase)
            {
                case RK_MATCHPHASE.TradingChina:
                    {
                        for (int iContinentIdx = 0; iContinentIdx < 6; ++iContinentIdx)
                        {
                            RK_PLAYER_ID PlayerIdx = RK_GameManager.Instance.GameMatch.GameMatchStatus.ChosenContinents01[iContinentIdx];
                            RK_Player CurrentPlayer = RK_GameManager.Instance.GameMatch.GetPlayerByID(PlayerIdx);

                            // When no player is found, the avatar falls back to Unknown, while the
                            // color is still looked up by the chosen player ID.
                            var playerAvatarIdx = CurrentPlayer == null ? RK_PLAYER_ID.Unknown : (RK_PLAYER_ID)CurrentPlayer.AvatarID;

                            _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                            _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                            _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(0).GetComponent<Image>().color
                                = RK_GameSettings.Instance.GetAvatarColorByID(PlayerIdx);

                            _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(1).GetComponent<Image>().sprite
                                = RK_GameManager.Instance.AvatarImage(playerAvatarIdx);

                            _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(3).gameObject.SetActive(true);

                            // Only the first chooser's badge is shown during trading.
                            _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                            _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);

                        }
                    }
                    break;
                case RK_MATCHPHASE.Setup:
                    switch (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            for (int iContinentIdx = 0; iContinentIdx < 6; ++iContinentIdx)
                            {
                                RK_PLAYER_ID PlayerIdx = RK_GameManager.Instance.GameMatch.GameMatchStatus.ChosenContinents01[iContinentIdx];
                                RK_Player CurrentPlayer = RK_GameManager.Instance.GameMatch.GetPlayerByID(PlayerIdx);

                                var playerAvatarIdx = CurrentPlayer == null ? RK_PLAYER_ID.Unknown :(RK_PLAYER_ID)CurrentPlayer.AvatarID;

                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(0).GetComponent<Image>().color
                                    = RK_GameSettings.Instance.GetAvatarColorByID(PlayerIdx);
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(1).GetComponent<Image>().sprite
                                    = RK_GameManager.Instance.AvatarImage(playerAvatarIdx);
                                // The forward choice pass shows only the first chooser and hides
                                // the trading marker.
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(3).gameObject.SetActive(false);

                                _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                                _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);

                            }
                            break;
                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            for (int iContinentIdx = 0; iContinentIdx < 6; ++iContinentIdx)
                            {
                                RK_PLAYER_ID PlayerIdx = RK_GameManager.Instance.GameMatch.GameMatchStatus.ChosenContinents01[iContinentIdx];
                                RK_Player CurrentPlayer = RK_GameManager.Instance.GameMatch.GetPlayerByID(PlayerIdx);

                                var playerAvatarIdx = CurrentPlayer == null ? RK_PLAYER_ID.Unknown : (RK_PLAYER_ID)CurrentPlayer.AvatarID;

                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(0).GetComponent<Image>().color
                                    = RK_GameSettings.Instance.GetAvatarColorByID(PlayerIdx);
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(1).GetComponent<Image>().sprite
                                    = RK_GameManager.Instance.AvatarImage(playerAvatarIdx);
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).transform.GetChild(3).gameObject.SetActive(false);

                                // With 2 or 3 players only one chooser per continent is shown;
                                // with more, the backward pass fills the second badge from
                                // ChosenContinents02.
                                if (2 == RK_GameManager.Instance.GameMatch.GameMatchStatus.PlayersNum || 3 == RK_GameManager.Instance.GameMatch.GameMatchStatus.PlayersNum)
                                {
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                                }
                                else
                                {
                                    PlayerIdx = RK_GameManager.Instance.GameMatch.GameMatchStatus.ChosenContinents02[iContinentIdx];
                                    CurrentPlayer = RK_GameManager.Instance.GameMatch.GetPlayerByID(PlayerIdx);

                                    playerAvatarIdx = CurrentPlayer == null ? RK_PLAYER_ID.Unknown : (RK_PLAYER_ID)CurrentPlayer.AvatarID;

                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(true);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(true);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).transform.GetChild(0).GetComponent<Image>().color
                                        = RK_GameSettings.Instance.GetAvatarColorByID(PlayerIdx);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).transform.GetChild(1).GetComponent<Image>().sprite
                                        = RK_GameManager.Instance.AvatarImage(playerAvatarIdx);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).transform.GetChild(3).gameObject.SetActive(false);

                                }

                            }
                            break;
                        // Reinforcement only toggles visibility, so the badges keep the color and
                        // avatar last set during territory choice.
                        case RK_SETUPPHASE.ReinforcementForward:
                        case RK_SETUPPHASE.ReinforcementBackward:
                            for (int iContinentIdx = 0; iContinentIdx < 6; ++iContinentIdx)
                            {
                                if (2 == RK_GameManager.Instance.GameMatch.GameMatchStatus.PlayersNum || 3 == RK_GameManager.Instance.GameMatch.GameMatchStatus.PlayersNum)
                                {
                                    _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                                    _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                                }
                                else
                                {
                                    _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                                    _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(true);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(true);
                                    _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(true);
                                }
                            }
                            break;
                        // Any other setup phase hides every continent badge.
                        default:
                            for (int iContinentIdx = 0; iContinentIdx < 6; ++iContinentIdx)
                            {
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(false);
                                _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(false);
                                _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                                _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                            }
                            break;
                    }

                    break;
                // Outside setup and China trading, all continent badges are hidden.
                default:
                    for (int iContinentIdx = 0; iContinentIdx < 6; ++iContinentIdx)
                    {
                        _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(false);
                        _RKUI_ContinentOwners.transform.GetChild(iContinentIdx * 2).gameObject.SetActive(false);
                        _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                        _RKUI_ContinentOwners.transform.GetChild((iContinentIdx * 2) + 1).gameObject.SetActive(false);
                    }
                    break;
            }
        }

        private void UpdateOwnMaterials()
        {
            RK_Player Local;

            // In an online match the local player's materials are shown, otherwise the current
            // player's.
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType != RK_MULTIPLAYER_TYPE.Local)
                Local = RK_GameManager.Instance.GameMatch.GetLocalPlayer();
            else
                Local = RK_GameManager.Instance.GameMatch.GetCurrentPlayer();

            // First pass: every marker of a material is shown, pulsing green, if the player holds
            // at least one of it, and is hidden otherwise.
            for (int iMaterialIdx = 0; iMaterialIdx < (int)RK_MATERIALS_ID.NUM; ++iMaterialIdx)
            {
                bool bOwnMaterial = Local.OwnMaterials[iMaterialIdx] > 0;
                for (int iMaterialInstanceIdx = 0; iMaterialInstanceIdx < m_OwnMaterialsNum[iMaterialIdx]; ++iMaterialInstanceIdx)
                {
                    m_OwnMaterials[iMaterialIdx, iMaterialInstanceIdx].SetActive(bOwnMaterial);
                    if (bOwnMaterial == true)
                        m_OwnMaterials[iMaterialIdx, iMaterialInstanceIdx].GetComponent<Image>().color = Color.Lerp(greenAlphafrom, greenAlphato, Mathf.PingPong(Time.time / FadeSpeed, 1));
                }
            }

            // The objective is taken from the same player chosen for the first pass.
            RK_Objective Objective;

            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType != RK_MULTIPLAYER_TYPE.Local)
                Objective = RK_GameManager.Instance.GameMatch.GetLocalPlayer().Objective;
            else
                Objective = RK_GameManager.Instance.GameMatch.GetCurrentPlayer().Objective;

            // This pass relies on the first one, where instance 0 was left inactive only for
            // materials the player does not own. Requested but missing materials are therefore
            // made visible and pulse in the red pair instead of green. Once one application has
            // shown a material, later applications skip it. Each material an objective requests
            // needs at least one marker, since instance 0 is read.
            for (int iObjectiveApplicationIdx = 0; iObjectiveApplicationIdx < Objective.ObjectiveApplicationsNum; ++iObjectiveApplicationIdx)
            {
                RK_ObjectiveApplication ObjectiveApplication = Objective.GetObjectiveApplicationByIdx(iObjectiveApplicationIdx);

                for (int iMaterialIdx = 0; iMaterialIdx < (int)RK_MATERIALS_ID.NUM; ++iMaterialIdx)
                {
                    if (ObjectiveApplication.RequestedMaterials[iMaterialIdx] > 0 && m_OwnMaterials[iMaterialIdx, 0].activeSelf == false)
                    {
                        for (int iMaterialInstanceIdx = 0; iMaterialInstanceIdx < m_OwnMaterialsNum[iMaterialIdx]; ++iMaterialInstanceIdx)
                        {
                            m_OwnMaterials[iMaterialIdx, iMaterialInstanceIdx].SetActive(true);
                            m_OwnMaterials[iMaterialIdx, iMaterialInstanceIdx].GetComponent<Image>().color = Color.Lerp(redAlphafrom, redAlphato, Mathf.PingPong(Time.time / FadeSpeed, 1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the badge clone and its territory ID; children 0 to 4 are the plus sign, army
        /// text, avatar background, avatar image and metallic frame, as the inline labels note.
        /// </summary>
        private void UpdateTerritoryOwner(GameObject Prefab, int iTerritoryOwnerIdx)
        {
            RK_Territory Territory = RK_GameManager.Instance.GameMatch.Map.GetTerritoryByID((RK_TERRITORY_ID)iTerritoryOwnerIdx);

            if (Territory.ParentID == RK_PLAYER_ID.Unknown)
            {
                Prefab.transform.GetChild(0).gameObject.SetActive(false); //'+'
                Prefab.transform.GetChild(1).gameObject.SetActive(false); //Stone Amount
                Prefab.transform.GetChild(2).gameObject.SetActive(false); //Avatar Background
                Prefab.transform.GetChild(3).gameObject.SetActive(false); //Avatar Image
                Prefab.transform.GetChild(4).gameObject.SetActive(false); //Metallic
            }
            else
            {
                RK_Player CurrentPlayer = RK_GameManager.Instance.GameMatch.GetPlayerByID(Territory.ParentID);
                int iArmySize = CurrentPlayer.GetAssetsByTerritory((RK_TERRITORY_ID)iTerritoryOwnerIdx);
                int iAddedArmySize = CurrentPlayer.GetAddedAssetsByTerritory((RK_TERRITORY_ID)iTerritoryOwnerIdx);

                // When an owned territory has an army of zero, its children keep whatever
                // visibility they had before.
                if (iArmySize > 0)
                {
                    // Shows the armies present before this turn's additions over the total,
                    // clamped at zero; e.g. 7 armies with 3 added reads "4/7", and 2 with 5 added
                    // reads "0/2".
                    int iDirtyArmy = iArmySize - iAddedArmySize >= 0 ? iArmySize - iAddedArmySize : 0;
                    Prefab.transform.GetChild(1).GetComponent<Text>().text = iDirtyArmy.ToString() + "/" + iArmySize.ToString();

                    Prefab.transform.GetChild(0).gameObject.SetActive(true); //'+'
                    Prefab.transform.GetChild(1).gameObject.SetActive(true); //Stone Amount
                    Prefab.transform.GetChild(2).gameObject.SetActive(true); //Avatar Background
                    Prefab.transform.GetChild(3).gameObject.SetActive(true); //Avatar Image
                    Prefab.transform.GetChild(4).gameObject.SetActive(true); //Metallic
                }

                // Color and avatar are refreshed every frame for any owned territory, even when
                // its army count is zero.
                Prefab.transform.GetChild(2).GetComponent<Image>().color = RK_GameSettings.Instance.GetAvatarColorByID(CurrentPlayer.ID);
                Prefab.transform.GetChild(3).GetComponent<Image>().sprite = RK_GameManager.Instance.AvatarImage((RK_PLAYER_ID)CurrentPlayer.AvatarID);

                // Called each frame for each territory the player owns, after that territory's
                // badge has been refreshed.
                CurrentPlayer.ResetSomethingModified();
            }
        }

        /// <summary>
        /// Toggles the map background: hidden if shown, shown if hidden.
        /// </summary>
        public void OnMapEnter()
        {
            if (_RKUI_MapBack.activeSelf == true)
                _RKUI_MapBack.SetActive(false);
            else
                _RKUI_MapBack.SetActive(true);
        }

        /// <summary>
        /// Always hides the background, whatever its current state.
        /// </summary>
        public void OnMapLeave()
        {
            _RKUI_MapBack.SetActive(false);
        }
    }
}
