/*
 * Holds the scene's single game manager, which owns the current RK_GameMatch, and drives that
 * match's logic every frame. Awake keeps the first instance in a static field and destroys later
 * copies. Start creates the match once, and Update calls the match's LogicThread after that. The
 * manager also spawns the networked sync-action prefab through Photon and maps player IDs to
 * avatar sprites.
 */
using System;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Com.RenlaNia.Rawsiko
{   
    public class RK_GameManager : MonoBehaviour
    {
        private static RK_GameManager _instance;

        [Tooltip("The prefab to use for representing te synchronized action")]
        public GameObject _SynchActionPrefab;


        private bool m_Started;

        public Sprite[] _AvatarSprites;

        RK_GameMatch m_GameMatch;

        RK_GAMESTATE m_CurrentGameStatus;
        public static RK_GameManager Instance
        {
            get
            {
                return _instance;
            }
        }

        private void Awake()
        {         
            Debug.Log("RK_GameManager Awake is called");
            // A second manager in the scene destroys its whole GameObject, so Instance always
            // points to the first one that awoke.
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }

            _instance = this;
        }

        void Start()
        {
            Debug.Log("RK_GameManager Start is called");
            if (m_Started)
                return;

            m_GameMatch = new RK_GameMatch();
            // going to instance settings to have the default value always available:
            RK_GameSettings _settings = RK_GameSettings.Instance;
            m_CurrentGameStatus = RK_GAMESTATE.Idle;
            m_Started = true;
        }
     

        public void Update()
        {
            // Match logic waits until Start has created the match.
            if (!m_Started)
                    return;

            MainThread();
        }

        public void InstanceSynchActionPrefab()
        {
            if (RK_SynchActionManager._LocalSynchActionInstance == null)
            {
                Debug.LogFormat("We are Instantiating SynchActionPrefab from {0}", SceneManagerHelper.ActiveSceneName);
                // PhotonNetwork.Instantiate loads the prefab by name, so the name must match a
                // prefab that PUN can load. It is skipped when a local sync-action instance
                // already exists.
                PhotonNetwork.Instantiate(this._SynchActionPrefab.name, new Vector3(0f, 0f, 0f), Quaternion.identity, 0);
            }
            else
            {
                Debug.LogFormat("Ignoring scene load for {0}", SceneManagerHelper.ActiveSceneName);
            }
        }

        // This Method constantly checks if we have not ended the game or if there's some state logick to perform
        private void MainThread()
        {
            m_GameMatch.LogicThread();
        }

        public RK_GAMESTATE GameStatus
        {
            get
            {
                return m_CurrentGameStatus;
            }
            set
            {
                m_CurrentGameStatus = value;
            }
        }

        public RK_GameMatch GameMatch
        {
            get
            {
                return m_GameMatch;
            }
            set
            {
                m_GameMatch = value;
            }
        }

        public Sprite AvatarImage(RK_PLAYER_ID iAvatarID)
        {
            // IDs below 0 or above Unknown give null. Unknown takes the last sprite, and any other
            // ID indexes the array directly, so the array needs one entry per ID and the Unknown
            // sprite last.
            if ((int)iAvatarID < 0 || (int)iAvatarID > (int)RK_PLAYER_ID.Unknown)
            {
                return null;
            }
            
            if (RK_PLAYER_ID.Unknown == iAvatarID)
                return _AvatarSprites[_AvatarSprites.Length - 1];
            else
                return _AvatarSprites[(int)iAvatarID];
        }

        public String GetAvatarIconURLByID(int iAvatarID)
        {
            return "TODO";
        }
    }

    /// <summary>
    /// Plain per-player score record with public fields and no logic.
    /// </summary>
    public class RK_PlayerScore
    {
        public RK_PLAYER_ID PlayerID;
        public int PVs;
        public int ApplicationsReached;
        public int OwnMaterials;
        public int OwnTerritories;
    }
}
