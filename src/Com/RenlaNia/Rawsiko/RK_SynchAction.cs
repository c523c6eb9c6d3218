/*
 * Holds the payload of one synchronised game action. RK_SynchAction carries an action ID plus
 * whichever fields that action uses: player, continent, territory, material, asset count,
 * position, dice results, per-player objectives and chat text. For match setup it also carries
 * match settings and a list of RK_SynchPlayer entries. RK_Status builds one with only the ID set
 * and queues it on the dispatcher. The copy constructor gives the duplicate its own arrays and new
 * player entries, so changes to the copy do not reach the source's arrays or entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// One player's match-setup data; IsMaster and IsLocal default to false and ObjectiveID
    /// defaults to 0.
    /// </summary>
    public class RK_SynchPlayer
    {
        public string PlayerName;
        public int PlayerID;
        public int AvatarID;
        public int PhotonPlayerID;
        public bool IsMaster = false;
        public bool IsLocal = false;
        public int ObjectiveID = 0;
    }
    public class RK_SynchAction
    {
        private RK_SYNCHACTION_ID m_SynchActionID;
        private int m_PlayerNumber;
        /// <summary>
        /// Five slots, addressed by player index through GetPlayerObjective and SetPlayerObjective;
        /// an index outside 0–4 throws IndexOutOfRangeException.
        /// </summary>
        private int[] m_PlayerObjective = new int[5];
        private RK_PLAYER_ID m_PlayerID;
        private RK_CONTINENT_ID m_ContinentID;
        private RK_TERRITORY_ID m_TerritoryID;
        private RK_MATERIALS_ID m_MaterialID;
        private int m_Position;
        private int m_Assets;
        /// <summary>
        /// Three dice results per side, addressed by index 0–2 through the get and set methods.
        /// </summary>
        private int[] StrikerkDicesRes = new int[3];
        private int[] DefenderkDicesRes = new int[3];
        private string m_ChatMsg;

        public string GameMatchStatus_Name = "";
        public int GameMatchStatus_TotTurnNum = 0;
        public bool GameMatchStatus_AdvancedSetup = false;
        public bool GameMatchStatus_TradeWithChina = false;
        public bool GameMatchStatus_MonopolyStranglehold = false;
        public bool GameMatchStatus_PhasesTogether = false;
        public RK_MULTIPLAYER_TYPE GameMatchStatus_MultiplayerType = RK_MULTIPLAYER_TYPE.Local;
        public RK_PLAYER_ID GameMatchStatus_FirstPlayerID = RK_PLAYER_ID.Unknown;
        /// <summary>
        /// Starts empty; the copy constructor appends to this list.
        /// </summary>
        public List<RK_SynchPlayer> GamaMatch_Players = new List<RK_SynchPlayer>();

        /// <summary>
        /// Defaults: unknown or invalid IDs, Position 1, zero counts. The objective and dice arrays
        /// start as all zeros and the chat text starts null.
        /// </summary>
        public RK_SynchAction()
        {
            m_SynchActionID = RK_SYNCHACTION_ID.RK_SA_UNKNOWN;
            m_PlayerNumber = 0;
            m_PlayerID = RK_PLAYER_ID.Unknown;
            m_ContinentID = RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID;
            m_TerritoryID = RK_TERRITORY_ID.Unknown;
            m_MaterialID = RK_MATERIALS_ID.Unknown;
            m_Position = 1;
            m_Assets = 0;
        }
        /// <summary>
        /// Copies scalar fields by value and the arrays element by element. Each player entry is
        /// rebuilt field by field into a new RK_SynchPlayer and appended to this object's list,
        /// which starts empty.
        /// </summary>
        public RK_SynchAction(RK_SynchAction sa)
        {
            m_SynchActionID = sa.SynchActionID;
            m_PlayerNumber = sa.m_PlayerNumber;
            for (int i=0; i<m_PlayerObjective.Length; i++)
            {
                m_PlayerObjective[i] = sa.m_PlayerObjective[i];
            }
            m_PlayerID = sa.PlayerID;
            m_ContinentID = sa.ContinentID;
            m_TerritoryID = sa.TerritoryID;
            m_MaterialID = sa.MaterialID;
            m_Position = sa.m_Position;
            m_Assets = sa.Assets;
            // Both dice arrays have length 3, so one loop covers them.
            for (int i = 0; i < StrikerkDicesRes.Length; i++)
            {
                StrikerkDicesRes[i] = sa.StrikerkDicesRes[i];
                DefenderkDicesRes[i] = sa.DefenderkDicesRes[i];
            }

            GameMatchStatus_Name = sa.GameMatchStatus_Name;
            GameMatchStatus_TotTurnNum = sa.GameMatchStatus_TotTurnNum;
            GameMatchStatus_AdvancedSetup = sa.GameMatchStatus_AdvancedSetup;
            GameMatchStatus_TradeWithChina = sa.GameMatchStatus_TradeWithChina;
            GameMatchStatus_MonopolyStranglehold = sa.GameMatchStatus_MonopolyStranglehold;
            GameMatchStatus_PhasesTogether = sa.GameMatchStatus_PhasesTogether;
            GameMatchStatus_MultiplayerType = sa.GameMatchStatus_MultiplayerType;
            GameMatchStatus_FirstPlayerID = sa.GameMatchStatus_FirstPlayerID;
            for (int i=0; i<sa.GamaMatch_Players.Count; i++)
            {
                RK_SynchPlayer tmpSP = sa.GamaMatch_Players[i];
                RK_SynchPlayer sp = new RK_SynchPlayer();
                sp.PlayerName = tmpSP.PlayerName;
                sp.PlayerID = tmpSP.PlayerID;
                sp.PhotonPlayerID = tmpSP.PhotonPlayerID;
                sp.AvatarID = tmpSP.AvatarID;
                sp.IsLocal = tmpSP.IsLocal;
                sp.IsMaster = tmpSP.IsMaster;
                sp.ObjectiveID = tmpSP.ObjectiveID;
                GamaMatch_Players.Add(sp);
            }
        }

        public RK_SYNCHACTION_ID SynchActionID
        {
            get { return m_SynchActionID; }
            set { m_SynchActionID = value; }
        }
        public int PlayerNumber
        {
            get { return m_PlayerNumber; }
            set { m_PlayerNumber = value; }
        }
        /// <summary>
        /// Only the array's own bounds are checked.
        /// </summary>
        public int GetPlayerObjective(int PlayerIdx)
        {
            return m_PlayerObjective[PlayerIdx];
        }
        public void SetPlayerObjective(int PlayerIdx, int ObjectiveID)
        {
            m_PlayerObjective[PlayerIdx] = ObjectiveID;
        }

        public int GetStrikerkDicesRes(int item)
        {
            return StrikerkDicesRes[item];
        }

        public int GetDefenderkDicesRes(int item)
        {
            return DefenderkDicesRes[item];
        }

        public void SetStrikerkDicesRes(int item, int value)
        {
            StrikerkDicesRes[item] = value;
        }

        public void SetDefenderkDicesRes(int item, int value)
        {
            DefenderkDicesRes[item] = value;
        }

        public RK_PLAYER_ID PlayerID
        {
            get { return m_PlayerID; }
            set { m_PlayerID = value; }
        }
        public RK_CONTINENT_ID ContinentID
        {
            get { return m_ContinentID; }
            set { m_ContinentID = value; }
        }
        public RK_TERRITORY_ID TerritoryID
        {
            get { return m_TerritoryID; }
            set { m_TerritoryID = value; }
        }
        public RK_MATERIALS_ID MaterialID
        {
            get { return m_MaterialID; }
            set { m_MaterialID = value; }
        }
        public int Assets
        {
            get { return m_Assets; }
            set { m_Assets = value; }
        }
        public int Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }
        public string ChatMsg
        {
            get { return m_ChatMsg; }
            set { m_ChatMsg = value; }
        }
    }
}
