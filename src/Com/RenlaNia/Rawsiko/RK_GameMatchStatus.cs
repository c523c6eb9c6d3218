/*
 * Holds the state of one match of a turn-based game. This covers the options copied from
 * RK_GameSettings, the ordered player list, the current player, turn, phase and setup sub-phase,
 * and per-turn completion counters. The constructor calls Reset. Reset restores defaults and gives
 * the match a new ID. InitializePlayersManagement must then run before NextPlayer,
 * ResetToFirstPlayer or PlayerIdxToID, since they index the player list it fills. NextPlayer moves
 * the current player forward or backward and bumps the counters, and NextTurn zeroes them.
 * SetCurrentPhaseEx also sets the shared dispatcher's PostManageMode for the new phase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_GameMatchStatus
    {
        // Local variables that maintain some data about the game's status
		private int m_GameMatchID;
		private String m_Name;				//!< Match name
		private int m_TotTurnNum;			//!< Total number of turns for the match
		private Boolean m_AdvancedSetup;	//!< Advanced Setup flag
		private Boolean m_TradeWithChina;	//!< Match Trade With China flag
		private Boolean m_MonopolyStranglehold; //!< Monopoly stranglehold flag
		private Boolean m_PhasesTogether;   //!< Phases together flag
		private RK_MULTIPLAYER_TYPE m_MultiplayerType; //!< Multiplayer type
		private RK_PLAYER_ID m_FirstPlayerID;//!< First player to take the match

		/// <summary>
		/// Set from the list given to InitializePlayersManagement and used as the modulus for every
		/// wraparound in NextPlayer.
		/// </summary>
		private int m_PlayersNum;
		private RK_PLAYER_ID m_CurrentPlayerID;
		/// <summary>
		/// Position of the current player in m_PlayersIDs. It is -1 after Reset and until players
		/// are initialized.
		/// </summary>
		private int m_CurrentPlayerIdx;
		/// <summary>
		/// Filled with 0 to n-1 for n players, in the same order as m_PlayersIDs.
		/// </summary>
		private List<int> m_PlayersIdxs;
		/// <summary>
		/// Player IDs in the order passed to InitializePlayersManagement. A player's index is its
		/// position here.
		/// </summary>
		private List<RK_PLAYER_ID> m_PlayersIDs;

		private RK_MATCHSTATUS m_MatchStatus;

		private Boolean m_StartedMatch;
		private int m_CurrentTurn;					
		private RK_MATCHPHASE m_CurrentPhase;		//!< Current game phase
        private RK_SETUPPHASE m_CurrentSetupPhase;  //!< Current setup phase
        private Boolean m_ClosedScore;

        /// <summary>
        /// These three counters are only raised by NextPlayer and ForceFirstPlayer. They are zeroed
        /// by Reset, NextTurn or their setters.
        /// </summary>
        private int m_PlayersSetupCount;            //!< Number of players that have completed the setup phase in a given turn
		private int m_PlayersReinforcementCount;    //!< Number of players that completed the reinforcement phase in a given turn
		private int m_PlayersActionCount;           //!< Number of players that completed the action phase in a given turn

		private int m_TotAssetToPlaceSetupCount;    //!< Number of territories that have received assets during the setup phase
		//!< For advanced setup. Stores how many continents have been divided among players
		private int m_RandomContinentPlayerCount;
		/// <summary>
		/// Each list holds six entries, one per continent position, and Reset sets every entry to
		/// Unknown.
		/// </summary>
		private List<RK_PLAYER_ID> m_ChosenContinents01;
		private List<RK_PLAYER_ID> m_ChosenContinents02;
		private RK_CONTINENT_ID m_LastAssignedContinent;

		public Boolean SkipSecondContinent;


		// ==========================================================================================================  
		// Constructors
		// ==========================================================================================================  

        public RK_GameMatchStatus()
        {
			// Starting at 0 so that the increment inside Reset yields 1 for the first match.
			m_GameMatchID = 0;
            Reset();
        }

        /// ==========================================================================================================  
        ///
        /// This function initializes the game
        ///
        /// ==========================================================================================================  

        public void Reset()
		{
			// Incremented rather than assigned, so every Reset, including repeated ones on the
			// same object, produces a fresh ID.
			m_GameMatchID++;

			m_Name = "No Name";
			// The options are read from the settings singleton here only. A settings change
			// therefore reaches a match at its next Reset, or through the property setters.
			m_TotTurnNum = RK_GameSettings.Instance.TotTurnNum;
			m_AdvancedSetup = RK_GameSettings.Instance.AdvancedSetup;
			m_TradeWithChina = RK_GameSettings.Instance.TradeWithChina;
			m_MonopolyStranglehold = RK_GameSettings.Instance.MonopolyStranglehold;
			m_PhasesTogether = RK_GameSettings.Instance.PhasesTogether;
			m_MultiplayerType = RK_MULTIPLAYER_TYPE.Local;
			m_FirstPlayerID = RK_PLAYER_ID.Unknown;
			m_PlayersNum = 0;
			m_CurrentPlayerID = RK_PLAYER_ID.Unknown;
			m_CurrentPlayerIdx = -1;
			// Existing lists are cleared in place instead of replaced, so a reference obtained
			// earlier still points at the live list.
			if (m_PlayersIdxs == null)
				m_PlayersIdxs = new List<int>();
			else
				m_PlayersIdxs.Clear();

			if (m_PlayersIDs == null)
				m_PlayersIDs = new List<RK_PLAYER_ID>();
			else
				m_PlayersIDs.Clear();

			m_MatchStatus = RK_MATCHSTATUS.Idle;

			m_StartedMatch = false;
			// Turns count from 1, and a match always restarts in the Setup phase at the forward
			// territory-choice sub-phase.
			m_CurrentTurn = 1;
			m_CurrentPhase = RK_MATCHPHASE.Setup;
			m_CurrentSetupPhase = RK_SETUPPHASE.TerritoryChoiceForward;

			m_ClosedScore = false;

			m_PlayersSetupCount = 0;
			m_PlayersReinforcementCount = 0;
			m_PlayersActionCount = 0;

			m_TotAssetToPlaceSetupCount = 0;
			m_RandomContinentPlayerCount = 0;

			if (m_ChosenContinents01 == null)
				m_ChosenContinents01 = new List<RK_PLAYER_ID>();
			else
				m_ChosenContinents01.Clear();

			if (m_ChosenContinents02 == null)
				m_ChosenContinents02 = new List<RK_PLAYER_ID>();
			else
				m_ChosenContinents02.Clear();

			// The lists were just emptied or created, so these loops give each one exactly six
			// Unknown slots. The indexer writes that follow need those slots to exist.
			for (int contIdx = 0; contIdx < 6; contIdx++)
			{
				m_ChosenContinents01.Add(RK_PLAYER_ID.Unknown);
			}
			for (int contIdx = 0; contIdx < 6; contIdx++)
			{
				m_ChosenContinents02.Add(RK_PLAYER_ID.Unknown);
			}

			m_LastAssignedContinent = RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID;

			for (int contIdx = 0; contIdx < 6; contIdx++)
			{
				m_ChosenContinents01[contIdx] = RK_PLAYER_ID.Unknown;
				m_ChosenContinents02[contIdx] = RK_PLAYER_ID.Unknown;
			}
		}

        // ========================================================= 
        /// <summary>
        /// This function initializes the current status
        /// of the game. It records the number of players
        /// and deals with initializing the index of the 
        /// next player.
        /// </summary>
        /// <param name="Players">The players
        /// taking part in the game</param>
        // =========================================================	

        public void InitializePlayersManagement(List<RK_Player> Players)
		{
			// Players must hold at least one player. With none, the m_PlayersIDs[0] read below
			// throws, and the modulo in NextPlayer would divide by zero.
			m_PlayersNum = Players.Count;

			if (m_PlayersIdxs != null)
				m_PlayersIdxs.Clear();
			else
				m_PlayersIdxs = new List<int>();

			if (m_PlayersIDs != null)
				m_PlayersIDs.Clear();
			else
				m_PlayersIDs = new List<RK_PLAYER_ID>();

			for (int idx = 0; idx < Players.Count; idx++)
			{
				m_PlayersIdxs.Add(idx);
				m_PlayersIDs.Add(Players[idx].ID);
			}

			// The first player in the given list becomes both the current player and the
			// remembered first player used by ResetToFirstPlayer.
			m_CurrentPlayerID = m_PlayersIDs[0];
			m_CurrentPlayerIdx = 0;
			m_FirstPlayerID = m_CurrentPlayerID;
		}

        #region _________________________Properties_________________________

		public int ID
        {
			get { return m_GameMatchID; }
			set { m_GameMatchID = value; }
		}

		public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
		public RK_MULTIPLAYER_TYPE MultiplayerType
		{
			get { return m_MultiplayerType; }
			set { m_MultiplayerType = value; }
		}
        public int TotTurnNum
        {
            get { return m_TotTurnNum; }
            set { m_TotTurnNum = value; }
        }
        public bool AdvancedSetup
        {
            get { return m_AdvancedSetup; }
            set { m_AdvancedSetup = value; }
        }
		public bool TradeWithChina
		{
			get { return m_TradeWithChina; }
			set { m_TradeWithChina = value; }
		}

		public bool MonopolyStranglehold
		{
			get { return m_MonopolyStranglehold; }
			set { m_MonopolyStranglehold = value; }
		}

		public bool PhasesTogether
		{
			get { return m_PhasesTogether; }
			set { m_PhasesTogether = value; }
		}

		public int PlayersNum
		{
			get { return m_PlayersNum; }
		}
		/// <summary>
		/// Read-only. It changes only through InitializePlayersManagement, ResetToFirstPlayer,
		/// ForceFirstPlayer and NextPlayer.
		/// </summary>
		public int CurrentPlayerIdx
		{
			get { return m_CurrentPlayerIdx; }
		}
		public RK_PLAYER_ID CurrentPlayerID
		{
			get { return m_CurrentPlayerID; }
		}

		public RK_PLAYER_ID FirstPlayerID
		{
			get { return m_FirstPlayerID; }
			set { m_FirstPlayerID = value; }
		}

		/// <summary>
		/// No range check, so an index outside 0 to PlayersNum-1 throws from the list indexer.
		/// </summary>
		public RK_PLAYER_ID PlayerIdxToID(int PlayerIdx)
		{
			return m_PlayersIDs[PlayerIdx];
		}

		/// <summary>
		/// Linear search over the first m_PlayersNum entries. It returns -1 when the ID is absent,
		/// for example for RK_PLAYER_ID.Unknown.
		/// </summary>
		public int PlayerIDToIdx(RK_PLAYER_ID PlayerID)
		{
			for (int playerIdx = 0; playerIdx < m_PlayersNum; playerIdx++)
			{
				if (PlayerID == m_PlayersIDs[playerIdx])
				{
					return playerIdx;
				}
			}
			return -1;
		}
		public RK_CONTINENT_ID LastAssignedContinent
		{
			get { return m_LastAssignedContinent; }
			set { m_LastAssignedContinent = value; }
		}

		public RK_MATCHSTATUS CurrentMatchStatus
		{
			get { return m_MatchStatus; }
			set { m_MatchStatus = value; }
		}
		public bool StartedMatch
		{
			get { return m_StartedMatch; }
			set { m_StartedMatch = value; }
		}

		public bool ClosedScore
		{
			get { return m_ClosedScore; }
			set { m_ClosedScore = value; }
		}

        public List<RK_PLAYER_ID> ChosenContinents01
        {
            get { return m_ChosenContinents01; }
            set { m_ChosenContinents01 = value; }
        }
        public List<RK_PLAYER_ID> ChosenContinents02
        {
            get { return m_ChosenContinents02; }
            set { m_ChosenContinents02 = value; }
        }

        public int PlayersSetupCount
        {
            get { return m_PlayersSetupCount; }
            set { m_PlayersSetupCount = value; }
        }

		public int RandomContinentPlayerCount
		{
			get { return m_RandomContinentPlayerCount; }
			set { m_RandomContinentPlayerCount = value; }
		}

		public int PlayersReinforcementCount
		{ 
			get { return m_PlayersReinforcementCount; }
			set { m_PlayersReinforcementCount = value; }
		}

		public int PlayersActionCount
		{
			get { return m_PlayersActionCount; }
			set { m_PlayersActionCount = value; }
		}
		public int TotAssetToPlaceSetupCount
        {
            get { return m_TotAssetToPlaceSetupCount; }
            set { m_TotAssetToPlaceSetupCount = value; }
        }

        public int CurrentTurn
        {
            get { return m_CurrentTurn; }
            set { m_CurrentTurn = value; }
        }
        /// <summary>
        /// Read-only. The phase changes through SetCurrentPhaseEx, NextPhase or Reset.
        /// </summary>
        public RK_MATCHPHASE CurrentPhase
        {
            get { return m_CurrentPhase; }
        }
        public RK_SETUPPHASE CurrentSetupPhase
        {
            get { return m_CurrentSetupPhase; }
        }
		#endregion
		/// <summary>
		/// Stores both the phase and the setup sub-phase, then picks PostManageMode. It becomes
		/// PhasesTogether for forward reinforcement in Setup, Reinforcement and TradingChina, and
		/// false for the other listed cases. A setup sub-phase not listed, such as
		/// ReinforcementBackward, only logs and leaves PostManageMode unchanged.
		/// </summary>
		public void SetCurrentPhaseEx(RK_MATCHPHASE CurrentPhaseTo, RK_SETUPPHASE SetupPhasetToSet) 
        {
            m_CurrentPhase = CurrentPhaseTo;
            m_CurrentSetupPhase = SetupPhasetToSet;

			switch (CurrentPhase)
            {
                case RK_MATCHPHASE.Setup:
                    switch (CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            Debug.Log("TerritoryChoiceForward");
							RK_SynchActionsDispatcher.Instance.PostManageMode = false;
							break;
                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            Debug.Log("TerritoryChoiceBackward");
							RK_SynchActionsDispatcher.Instance.PostManageMode = false;
							break;
                        case RK_SETUPPHASE.ReinforcementForward:
                            Debug.Log("ReinforcementForward");
							RK_SynchActionsDispatcher.Instance.PostManageMode = PhasesTogether;
							break;
                        case RK_SETUPPHASE.Final:
                            Debug.Log("Final");
							RK_SynchActionsDispatcher.Instance.PostManageMode = false;
							break;
                        default:
                            Debug.Log("Unknown");
                            break;
                    }
                    break;
                case RK_MATCHPHASE.Reinforcement:
                    Debug.Log("Reinforcement");
					RK_SynchActionsDispatcher.Instance.PostManageMode = PhasesTogether;
					break;
                case RK_MATCHPHASE.Action:
                    Debug.Log("Action");
					RK_SynchActionsDispatcher.Instance.PostManageMode = false;
					break;
				case RK_MATCHPHASE.TradingChina:
					Debug.Log("TradingChina");
					RK_SynchActionsDispatcher.Instance.PostManageMode = PhasesTogether;
					break;
				case RK_MATCHPHASE.Scoring:
					Debug.Log("Scoring");
					RK_SynchActionsDispatcher.Instance.PostManageMode = false;
					break;
				default:
					Debug.Log("Unknown");
					RK_SynchActionsDispatcher.Instance.PostManageMode = false;
					break;
            }
        }

		/// <summary>
		/// If the first player ID is not in the list, the index becomes -1 while the ID still
		/// equals m_FirstPlayerID.
		/// </summary>
		public void ResetToFirstPlayer()
		{
			m_CurrentPlayerID = m_FirstPlayerID;
			m_CurrentPlayerIdx = PlayerIDToIdx(m_FirstPlayerID);
		}

		/// <summary>
		/// Picks the lowest-index player whose Over flag is false and makes that player current.
		/// Each skipped player counts as having finished reinforcement and action this turn. For
		/// example, with four players where 0 and 1 are over, the loop stops at 2 and both counters
		/// rise by 2.
		/// </summary>
		public void ForceFirstPlayer()
		{
			int playerIdx; //!< Keeps track of the current player index

			//!< force the initial player has the 1st one that is not marked as over
			for (playerIdx = 0; playerIdx < PlayersNum; playerIdx++)
			{
				// Player state is read from the RK_GameManager singleton by index, so its player
				// order must match m_PlayersIDs.
				if (!RK_GameManager.Instance.GameMatch.GetPlayerByIdx_(playerIdx).Over)
				{
					break;
				}
				else 
				{
					m_PlayersReinforcementCount++;
					m_PlayersActionCount++;
				}
			}
			m_CurrentPlayerIdx = playerIdx;
			m_CurrentPlayerID = PlayerIdxToID(m_CurrentPlayerIdx);
		}

		// ========================================================= 
		/// <summary>
		/// This function shifts the current player to the next
		/// one in the list, taking into account both the setup and 
		/// playing phases.
		/// </summary>              
		// =========================================================	
		public void NextPlayer()
		{
			// Only the Setup phase looks at the sub-phase. Forward sub-phases walk up the list and
			// backward ones walk down. Other setup sub-phases, such as Final, change nothing.
			switch(m_CurrentPhase)
			{
				case RK_MATCHPHASE.Setup:
					switch(m_CurrentSetupPhase)
					{
						case RK_SETUPPHASE.TerritoryChoiceForward:
						case RK_SETUPPHASE.ReinforcementForward:

							// The counter is compared with m_PlayersNum, so it has to be zeroed
							// before each sub-phase. If it is not, it runs past the player count
							// and the player keeps moving.
							m_PlayersSetupCount++; //!< one more player has completed the setup process

							//!< if setup process is not finished
							if (m_PlayersSetupCount != m_PlayersNum)
							{
								m_CurrentPlayerIdx++;
								m_CurrentPlayerIdx = m_CurrentPlayerIdx % m_PlayersNum;
								m_CurrentPlayerID = PlayerIdxToID(m_CurrentPlayerIdx);
							}
							// Cleared on each hand-over so the next player starts with no
							// continent recorded as just assigned.
							m_LastAssignedContinent = RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID;
							break;

						case RK_SETUPPHASE.TerritoryChoiceBackward:
						case RK_SETUPPHASE.ReinforcementBackward:
							m_PlayersSetupCount++; //!< one more player has completed the setup process

							//!< if setup process is not finished
							if (m_PlayersSetupCount != m_PlayersNum)
							{
								// Adding n-1 and taking the remainder steps back one without a
								// negative index. With three players, index 0 becomes (0+2)%3 = 2
								// and index 2 becomes 1.
								m_CurrentPlayerIdx += m_PlayersNum - 1;
								m_CurrentPlayerIdx = m_CurrentPlayerIdx % m_PlayersNum;
								m_CurrentPlayerID = PlayerIdxToID(m_CurrentPlayerIdx);
							}
							m_LastAssignedContinent = RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID;

							break;
					}
					break;

				case RK_MATCHPHASE.Reinforcement:
				case RK_MATCHPHASE.Action:
				case RK_MATCHPHASE.TradingChina:
				case RK_MATCHPHASE.Scoring:
					// In play phases the player always advances with wraparound, for example from
					// index 2 of three back to 0. All three counters rise, whichever phase it is.
					m_CurrentPlayerIdx++;
					m_CurrentPlayerIdx = m_CurrentPlayerIdx % m_PlayersNum;
					m_CurrentPlayerID = PlayerIdxToID(m_CurrentPlayerIdx);

					m_PlayersSetupCount++;
					m_PlayersReinforcementCount++;
					m_PlayersActionCount++;

					break;

			}
		}

		// ========================================================= 
		/// <summary>
		/// This function shifts the current turn to the next
		/// one and resets the per-turn counters.
		/// </summary>              
		// =========================================================	
		public void NextTurn()
		{
			// The current player and phase are left unchanged here; only the turn number and
			// per-turn counters move.
			m_CurrentTurn++;

			m_PlayersSetupCount = 0;
			m_PlayersReinforcementCount = 0;
			m_PlayersActionCount = 0;

			m_LastAssignedContinent = RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID;
		}

		// ========================================================= 
		/// <summary>
		/// This function shifts the current turn to the next
		/// one, optionally notifying the clients.
		/// </summary>              
		// =========================================================	
		public void ForceNextTurn(Boolean SynchClients)
		{
			// Unlike NextTurn, this leaves the per-turn counters and the last assigned continent
			// as they are.
			m_CurrentTurn++;

			if (SynchClients == true)
			{
				// When asked, the turn change is queued on the dispatcher as an
				// RK_SA_FORCENEXTTURN action for the clients.
				RK_SynchAction localActionToForward = new RK_SynchAction();
				localActionToForward.SynchActionID = RK_SYNCHACTION_ID.RK_SA_FORCENEXTTURN;

				RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(localActionToForward);
			}
		}

		// ========================================================= 
		/// <summary>
		/// This function shifts the current phase to the next
		/// one.
		/// </summary>              
		// =========================================================	
		public void NextPhase()
		{
			// Goes Setup to Reinforcement, Reinforcement to Action, and any other phase back to
			// Reinforcement, so TradingChina and Scoring are never reached here. Unlike
			// SetCurrentPhaseEx, it touches neither the setup sub-phase nor PostManageMode.
			if (m_CurrentPhase == RK_MATCHPHASE.Setup)
			{
				m_CurrentPhase = RK_MATCHPHASE.Reinforcement;
			}
			else if (m_CurrentPhase == RK_MATCHPHASE.Reinforcement)
			{
				m_CurrentPhase = RK_MATCHPHASE.Action;
			}
			else
			{
				m_CurrentPhase = RK_MATCHPHASE.Reinforcement;
			}
		}

		public void SendGameStatusOnNetwork()
		{
		}
	}
}
