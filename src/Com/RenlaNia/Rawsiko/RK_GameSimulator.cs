/*
 * Editor or debug controls that drive the shared match status in
 * RK_GameManager.Instance.GameMatch. ToggleGameStatus switches between Running and Paused. The
 * turn, phase and player steps go through only while the match is Running. ForcePlayerOver acts
 * only under a monopoly stranglehold.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    // Gestore delle azioni da intraprendere in corrispondenza di un evento.
    public class RK_GameSimulator : MonoBehaviour
    {
        #region Private Methods

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        #endregion

        #region Public Methods

        public void ToggleGameStatus()
        {
            // Any status other than Running becomes Running, not only Paused.
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus == RK_MATCHSTATUS.Running)
            {
                RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus = RK_MATCHSTATUS.Paused;
            }
            else
            {
                RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus = RK_MATCHSTATUS.Running;
            }
        }

        public void NextTurn()
        {
            // Each step call returns early unless Running, so pausing with ToggleGameStatus
            // freezes turn, phase and player changes.
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus != RK_MATCHSTATUS.Running)
            {
                return;
            }
            RK_GameManager.Instance.GameMatch.GameMatchStatus.NextTurn();
        }
        public void NextPhase()
        {
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus != RK_MATCHSTATUS.Running)
            {
                return;
            }
            RK_GameManager.Instance.GameMatch.GameMatchStatus.NextPhase();
        }
        public void NextPlayer()
        {
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.CurrentMatchStatus != RK_MATCHSTATUS.Running)
            {
                return;
            }
            RK_GameManager.Instance.GameMatch.GameMatchStatus.NextPlayer();
        }
        public void ForcePlayerOver()
        {
            // The only check here is the MonopolyStranglehold flag, not the Running status. When
            // the flag is false, nothing happens.
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MonopolyStranglehold)
            {
                // The player is removed first, so the ID comes from the player who is current
                // before ForceNextTurn runs.
                RK_GameManager.Instance.GameMatch.RemovePlayerFromMap(RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ID, true);
                RK_GameManager.Instance.GameMatch.GameMatchStatus.ForceNextTurn(true);
            }
        }

        #endregion
    }
}
