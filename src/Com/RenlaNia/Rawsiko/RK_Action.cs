/*
 * Holds one player's pending move: its type, source and target territory, how many assets to
 * commit, an active flag, a result and a list of attack results. The asset count is stepped up or
 * down within bounds, and each accepted step can optionally queue a synchronisation message on the
 * shared dispatcher so other clients apply the same step. Reset returns the action to its empty
 * state so the same object can be reused for the next move. The owning player ID is kept across
 * resets.
 */
using System.Collections.Generic;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_Action
    {
        bool m_Active;
        RK_PLAYER_ID m_ParentPlayerID;
        RK_ACTION_TYPE m_ActionType;
        RK_Territory m_TerritoryFrom;
        RK_Territory m_TerritoryTo;
        int m_AssetsToUse;
        int m_MaxAssetsToUse;
        RK_ACTION_RESULT m_ActionResult;
        /// <summary>
        /// Created by Reset when null and then reused, so after construction this list is never
        /// null unless AttackResults is assigned null.
        /// </summary>
        List<int> m_AttackResult;

        /// <summary>
        /// Reset runs first so every field starts from its empty value. The player ID is set
        /// afterwards, and Reset never touches it.
        /// </summary>
        public RK_Action(RK_PLAYER_ID PlayerID)
        {
            Reset();
            m_ParentPlayerID = PlayerID;
        }

        public RK_ACTION_TYPE ActionType
        {
            get
            {
                return m_ActionType;
            }
            set
            {
                m_ActionType = value;
            }
        }

        public RK_PLAYER_ID ParentPlayerID
        {
            get
            {
                return m_ParentPlayerID;
            }
            set
            {
                m_ParentPlayerID = value;
            }
        }

        public RK_Territory TerritoryFrom
        {
            get
            {
                return m_TerritoryFrom;
            }
            set
            {
                m_TerritoryFrom = value;
            }
        }

        public RK_Territory TerritoryTo
        {
            get
            {
                return m_TerritoryTo;
            }
            set
            {
                m_TerritoryTo = value;
            }
        }

        /// <summary>
        /// The setter does no range check, so a value above MaxAssetsToUse or below 1 can be stored
        /// here; only the Inc and Dec methods keep the bounds.
        /// </summary>
        public int AssetsToUse
        {
            get
            {
                return m_AssetsToUse;
            }
            set
            {
                m_AssetsToUse = value;
            }
        }

        public int MaxAssetsToUse
        {
            get
            {
                return m_MaxAssetsToUse;
            }
            set
            {
                m_MaxAssetsToUse = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return m_Active;
            }
            set
            {
                m_Active = value;
            }
        }

        public RK_ACTION_RESULT ActionResult
        {
            get
            {
                return m_ActionResult;
            }
            set
            {
                m_ActionResult = value;
            }
        }

        public List<int> AttackResults
        {
            get
            {
                return m_AttackResult;
            }
            set
            {
                m_AttackResult = value;
            }
        }

        /// <summary>
        /// Raises the count by one only while it is below the maximum, e.g. max 3: 2 becomes 3, but
        /// 3 stays 3 and nothing is sent. After Reset the maximum is 0, so this does nothing until
        /// MaxAssetsToUse is set.
        /// </summary>
        public void IncAssetsToUse(bool SynchClients)
        {
            if (m_AssetsToUse < m_MaxAssetsToUse)
            {
                m_AssetsToUse++;

                if (SynchClients == true)
                {
                    // The message carries only its ID and the player, not the new count, so each
                    // receiver must apply the same single step to stay in step.
                    RK_SynchAction SA = new RK_SynchAction();
                    SA.SynchActionID = RK_SYNCHACTION_ID.RK_SA_INCASSETTOUSE;
                    SA.PlayerID = this.ParentPlayerID;

                    RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SA);
                }
            }
        }

        /// <summary>
        /// The floor is 1, not 0: a count of 1 stays 1, and a count of 0 left by Reset is not
        /// changed. No message is queued when nothing changes.
        /// </summary>
        public void DecAssetsToUse(bool SynchClients)
        {
            if (m_AssetsToUse > 1)
            {
                m_AssetsToUse--;

                if (SynchClients == true)
                {
                    RK_SynchAction SA = new RK_SynchAction();
                    SA.SynchActionID = RK_SYNCHACTION_ID.RK_SA_DECASSETTOUSE;
                    SA.PlayerID = this.ParentPlayerID;

                    RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SA);
                }
            }
        }

        public void Reset()
        {
            m_ActionType = RK_ACTION_TYPE.Unknown;
            m_TerritoryFrom = null;
            m_TerritoryTo = null;
            m_AssetsToUse = 0;
            m_Active = false;
            m_MaxAssetsToUse = 0;
            m_ActionResult = RK_ACTION_RESULT.Unknown;
            // An existing list is kept as it is, including any entries it already holds; only a
            // missing list is created.
            if (m_AttackResult == null)
            {
                m_AttackResult = new List<int>();
            }
        }
    }
}
