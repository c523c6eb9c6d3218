/*
 * Holds one territory object per territory ID, in a list whose index equals the ID, and answers
 * ownership queries over that list. The constructor fills the list. Reset and RemovePlayerFromMap
 * clear owners back to Unknown. The query methods scan the list, counting or matching territories
 * by owner, continent or color. The continent count instead reads the chosen-continent arrays of
 * the current match status through the game manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_Map
    {
        public RK_Map()
        {
            CreateTerritories();
        }

        /// <summary>
        /// Keeps the territory objects and clears only their ownership, so anything set on them at
        /// construction survives a reset.
        /// </summary>
        public void Reset()
        {
            for (int iTerritoryIdx = 0; iTerritoryIdx < (int)RK_TERRITORY_ID.NUM; ++iTerritoryIdx)
            {
                m_Territories[iTerritoryIdx].ParentID = RK_PLAYER_ID.Unknown;
            }
        }

        /*
        * Private
        */
        private void CreateTerritories()
        {
            m_Territories = new List<RK_Territory>();

            // The list index and the ID coincide here, which lets every lookup below cast an ID
            // straight to a list index.
            for (int iTerritoryIdx = 0; iTerritoryIdx < (int)RK_TERRITORY_ID.NUM; ++iTerritoryIdx)
            {
                RK_Territory Territory = new RK_Territory((RK_TERRITORY_ID)(iTerritoryIdx));
                m_Territories.Add(Territory);
            }
        }

        /// <summary>
        /// Compares on the 0–255 scale with a tolerance under 5 per channel and ignores alpha; e.g.
        /// a stored red of 0.5 (127.5) matches a sampled 0.51 (130.05), since they differ by 2.55.
        /// The first territory within tolerance wins.
        /// </summary>
        public RK_TERRITORY_ID GetTerritoryByColor(Color color)
        {
            int Epsilon = 5;
            // Starts at 1, so index 0 is never matched, and a color with no match returns Unknown.
            for (int iTerritoryIdx = 1; iTerritoryIdx < (int)RK_TERRITORY_ID.NUM; ++iTerritoryIdx)
            {
                if (Mathf.Abs(m_Territories[iTerritoryIdx].Color.r * 255f - color.r * 255f) < Epsilon &&
                    Mathf.Abs(m_Territories[iTerritoryIdx].Color.g * 255f - color.g * 255f) < Epsilon &&
                    Mathf.Abs(m_Territories[iTerritoryIdx].Color.b * 255f - color.b * 255f) < Epsilon)
                {
                    return (RK_TERRITORY_ID)(iTerritoryIdx);
                }
            }

            return RK_TERRITORY_ID.Unknown;
        }

        public RK_Territory GetTerritoryByID(RK_TERRITORY_ID ID)
        {
            return m_Territories[(int)ID];
        }

        /// <summary>
        /// Returns true as soon as any neighbor of the given territory is owned by the player; the
        /// territory's own owner is not checked.
        /// </summary>
        public bool IsNearToOtherOwnTerritory(RK_CONTINENT_ID ContinentID ,RK_TERRITORY_ID TerritoryID, RK_PLAYER_ID PlayerID)
        {
            RK_Territory Territory = m_Territories[(int)TerritoryID];
            for (int iNeighborIdx = 0; iNeighborIdx < Territory.Neighbors.Count; ++iNeighborIdx)
            {
                if (PlayerID == m_Territories[(int)Territory.Neighbors[iNeighborIdx]].ParentID)
                {
                    return true;
                }
            }
            return false;
        }

        public int GetTerritoryNumInContinentByPlayer(RK_CONTINENT_ID ContinentID, RK_PLAYER_ID PlayerID)
        {
            int iCounter = 0;
            for (int iTerritoryIdx = 0; iTerritoryIdx < (int)RK_TERRITORY_ID.NUM; ++iTerritoryIdx)
            {
                RK_Territory Territory = m_Territories[iTerritoryIdx];
                if (Territory.ContinentID == ContinentID && Territory.ParentID == PlayerID)
                    iCounter++;
            }

            return iCounter;
        }

        public int GetContinentNumInContinentByPlayer(RK_PLAYER_ID PlayerID)
        {
            int iCounter = 0;
            // Walks 6 continent slots in both chosen-continent arrays, so a player listed in both
            // slots of one continent is counted twice.
            for (int iContinentIdx = 0; iContinentIdx < 6; ++iContinentIdx)
            {
                if (PlayerID == RK_GameManager.Instance.GameMatch.GameMatchStatus.ChosenContinents01[iContinentIdx])
                    iCounter++;

                if (PlayerID == RK_GameManager.Instance.GameMatch.GameMatchStatus.ChosenContinents02[iContinentIdx])
                    iCounter++;
            }

            return iCounter;
        }

        public int GetTerritoryNumByPlayer(RK_PLAYER_ID PlayerID)
        {
            int iCounter = 0;
            for (int iTerritoryIdx = 0; iTerritoryIdx < (int)RK_TERRITORY_ID.NUM; ++iTerritoryIdx)
            {
                if (m_Territories[iTerritoryIdx].ParentID == PlayerID)
                    iCounter++;
            }

            return iCounter;
        }

        /// <summary>
        /// Counts territories whose ID, continent and owner all match the arguments.
        /// </summary>
        public int GetTerritoryNumByPlayer(RK_CONTINENT_ID ContinentID, RK_TERRITORY_ID TerritoryID, RK_PLAYER_ID PlayerID)
        {
            int iCounter = 0;
            for (int iTerritoryIdx = 0; iTerritoryIdx < (int)RK_TERRITORY_ID.NUM; ++iTerritoryIdx)
            {
                RK_Territory Territory = m_Territories[iTerritoryIdx];
                if (Territory.ID == TerritoryID && Territory.ContinentID == ContinentID && Territory.ParentID == PlayerID)
                    iCounter++;
            }

            return iCounter;
        }
        /// <summary>
        /// Leaves Unknown on the player's territories, the same state Reset gives all of them.
        /// </summary>
        public void RemovePlayerFromMap(RK_PLAYER_ID PlayerID)
        {
            for (int iTerritoryIdx = 0; iTerritoryIdx < (int)RK_TERRITORY_ID.NUM; ++iTerritoryIdx)
            {
                RK_Territory Territory = m_Territories[iTerritoryIdx];
                if (Territory.ParentID == PlayerID)
                    Territory.ParentID = RK_PLAYER_ID.Unknown;
            }
        }

        private List<RK_Territory> m_Territories;
    }
}
