/*
 * Drives the end-of-match results panel. On the first frame after Start it plays the win sound
 * and, after a 4.3 second delay, fills the winner panel and a list of the other players from the
 * match scores, then shows both. Each frame it compares the current match ID with the one it last
 * cleared for and clears the panel when they differ. Leaving the results hides the panels, rearms
 * the display, leaves the multiplayer session and runs the close button's click handlers.
 */
using System.Collections;
using System.Collections.Generic;
using Com.RenlaNia.Rawsiko;
using UnityEngine;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_ScoreManager : MonoBehaviour
    {
        public GameObject _RKUI_Winner;
        public GameObject _RKUI_WinnersList;
        public GameObject _RKUI_WinnerItemPrefab;
        public Button _RKUI_CloseScoreButton;

        /// <summary>
        /// Rows instantiated for the non-winning players; entry i holds the player at score index i
        /// + 1.
        /// </summary>
        private List<GameObject> m_Winners;
        /// <summary>
        /// Match ID the panel was last cleared for. The value -1 means none yet, which forces a
        /// clear on the first check.
        /// </summary>
        private int SynchronizedToGameMatchID;
        /// <summary>
        /// False means Update still has to start the results sequence. It is set true once the
        /// sequence starts, so it runs once until OnScoreLeave resets it.
        /// </summary>
        private bool m_ActivePanel;

        private void SynchUI()
        {
            if ((-1 == SynchronizedToGameMatchID) ||
                (RK_GameManager.Instance.GameMatch.GameMatchStatus.ID != SynchronizedToGameMatchID))
            {
                ClearScore();
                SynchronizedToGameMatchID = RK_GameManager.Instance.GameMatch.GameMatchStatus.ID;
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            m_Winners = new List<GameObject>();
            SynchronizedToGameMatchID = -1;
            m_ActivePanel = false;

            _RKUI_WinnersList.SetActive(false);
            _RKUI_Winner.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            SynchUI();

            if (!m_ActivePanel)
            {
                StartCoroutine(Score());
                RK_SoundManager.Instance.Play(RK_SOUNDS._15_GameMatchWon);
                m_ActivePanel = true;
            }
        }

        IEnumerator Score()
        {
            // The win sound starts in the same frame as this coroutine, so the panels appear 4.3
            // seconds after it.
            yield return new WaitForSeconds(4.3f);

            CreateWinners();

            _RKUI_WinnersList.SetActive(true);
            _RKUI_Winner.SetActive(true);
        }

        public void OnScoreLeave()
        {
            _RKUI_Winner.SetActive(false);
            _RKUI_WinnersList.SetActive(false);
            m_ActivePanel = false;

            RK_Multiplayer.Instance.LeaveRoom();
            RK_Multiplayer.Instance.LeaveLobby();
            RK_Multiplayer.Instance.DisconnectServer();
            // The close button's listeners run last, after the room, lobby and server connection
            // have been left in that order.
            _RKUI_CloseScoreButton.onClick.Invoke();
        }

        private void ClearScore()
        {
            _RKUI_WinnersList.SetActive(false);
            _RKUI_Winner.SetActive(false);

            // Resets the winner panel's children by fixed index: 0 is the avatar color, 1 the
            // avatar sprite, and 3 to 5 the name, points and stats text. Child 2 is left alone.
            // The prefab rows in CreateWinners use the same layout.
            _RKUI_Winner.transform.GetChild(0).GetComponent<Image>().color
                = RK_GameSettings.Instance.GetAvatarColorByID(RK_PLAYER_ID.Unknown);
            _RKUI_Winner.transform.GetChild(1).GetComponent<Image>().sprite
                = RK_GameManager.Instance.AvatarImage(RK_PLAYER_ID.Unknown);
            _RKUI_Winner.transform.GetChild(3).GetComponent<Text>().text = "";
            _RKUI_Winner.transform.GetChild(4).GetComponent<Text>().text = "";
            _RKUI_Winner.transform.GetChild(5).GetComponent<Text>().text = "";

            // Destroy takes effect at the end of the frame, so childCount does not change during
            // the loop and every row is visited.
            for (int iCnt = 0; iCnt < _RKUI_WinnersList.transform.childCount; iCnt++)
            {
                Destroy(_RKUI_WinnersList.transform.GetChild(iCnt).gameObject);
            }

            m_Winners.Clear();
        }

        private void CreateWinners()
        {
            // Scores are recomputed first. The list is then read with index 0 as the headline
            // winner, so it must hold at least one entry or indexing throws.
            RK_GameManager.Instance.GameMatch.ComputeScores();

            List<RK_PlayerScore> PlayersScore = RK_GameManager.Instance.GameMatch.PlayersScore;

            int iCnt;

            RK_PlayerScore PlayerScore;
            RK_Player Player;

            PlayerScore = PlayersScore[0];
            Player = RK_GameManager.Instance.GameMatch.GetPlayerByID(PlayerScore.PlayerID);

            _RKUI_Winner.transform.GetChild(0).GetComponent<Image>().color
            = RK_GameSettings.Instance.GetAvatarColorByID(Player.ID);

            _RKUI_Winner.transform.GetChild(1).GetComponent<Image>().sprite
                = RK_GameManager.Instance.AvatarImage((RK_PLAYER_ID)Player.AvatarID);

            _RKUI_Winner.transform.GetChild(3).GetComponent<Text>().text = Player.Name;
            _RKUI_Winner.transform.GetChild(3).GetComponent<Text>().color
                = RK_GameSettings.Instance.GetAvatarColorByID(Player.ID);

            _RKUI_Winner.transform.GetChild(4).GetComponent<Text>().text = PlayerScore.PVs.ToString() + " PV";
            // Stats line format: 3 applications, 5 materials and 2 territories give "A3 | M5 |
            // T2".
            _RKUI_Winner.transform.GetChild(5).GetComponent<Text>().text =
                "A" + PlayerScore.ApplicationsReached.ToString() +
                " | M" + PlayerScore.OwnMaterials.ToString() +
                " | T" + PlayerScore.OwnTerritories.ToString();

            for (iCnt = 0; iCnt < _RKUI_WinnersList.transform.childCount; iCnt++)
            {
                Destroy(_RKUI_WinnersList.transform.GetChild(iCnt).gameObject);
            }

            m_Winners.Clear();

            // Rows start at score index 1, and each row is appended to m_Winners after the clear,
            // so m_Winners[iCnt - 1] is the row just created. With four players, indices 1 to 3
            // fill rows 0 to 2.
            for (iCnt = 1; iCnt < PlayersScore.Count; iCnt++)
            {
                PlayerScore = PlayersScore[iCnt];

                m_Winners.Add(GameObject.Instantiate(_RKUI_WinnerItemPrefab, _RKUI_WinnersList.transform));

                Player = RK_GameManager.Instance.GameMatch.GetPlayerByID(PlayerScore.PlayerID);

                m_Winners[iCnt - 1].transform.GetChild(0).GetComponent<Image>().color
                = RK_GameSettings.Instance.GetAvatarColorByID(Player.ID);

                m_Winners[iCnt - 1].transform.GetChild(1).GetComponent<Image>().sprite
                    = RK_GameManager.Instance.AvatarImage((RK_PLAYER_ID)Player.AvatarID);

                m_Winners[iCnt - 1].transform.GetChild(3).GetComponent<Text>().text = Player.Name;

                m_Winners[iCnt - 1].transform.GetChild(3).GetComponent<Text>().color
                    = RK_GameSettings.Instance.GetAvatarColorByID(Player.ID);

                m_Winners[iCnt - 1].transform.GetChild(4).GetComponent<Text>().text = PlayerScore.PVs.ToString() + " PV";
                m_Winners[iCnt - 1].transform.GetChild(5).GetComponent<Text>().text =
                    "A" + PlayerScore.ApplicationsReached.ToString() +
                    " | M" + PlayerScore.OwnMaterials.ToString() +
                    " | T" + PlayerScore.OwnTerritories.ToString();
            }
        }
    }
}
