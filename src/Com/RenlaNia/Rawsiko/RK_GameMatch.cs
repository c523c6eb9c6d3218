/*
 * Runs one match of the game. It keeps the player list, a sorted score list, the map and a shared
 * RK_GameMatchStatus. A state machine moves from Starting through a setup state chosen by player
 * count, then loops Action, Final and Reinforcement until the turn limit, and ends through an
 * optional TradingChina state, Score, Stopping and back to Idle. Each LogicThread call that gets
 * past its guards runs one step of the current state: first its entry branch, then its action
 * branch, which waits for counters in GameMatchStatus (PlayersSetupCount,
 * PlayersReinforcementCount, PlayersActionCount, ClosedScore) that this class resets but never
 * raises. OnPointerUp turns clicks on continents, materials and territories into calls to the
 * assign methods, which check each request against the map and the ChosenContinents arrays and can
 * queue an RK_SynchAction on RK_SynchActionsDispatcher. StartMatch must run first, because a new
 * match sits in Idle and LogicThread skips Idle.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

using I2.Loc;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_GameMatch
    {
        /// <summary>
        /// ID of the player on this device. It starts as Unknown and is set either through
        /// MyPlayerID or by ManageSynchClientsOnGameMatchCreation when a synched player's PhotonID
        /// matches the local one. GetLocalPlayer returns null while it matches no player in
        /// m_Players.
        /// </summary>
        private RK_PLAYER_ID m_MyPlayerID;
        /// <summary>
        /// Shared match status: phase, setup sub-phase, turn, current player index and the progress
        /// counters. The state handlers below read and write it, and outside code reaches the same
        /// object through GameMatchStatus.
        /// </summary>
        private RK_GameMatchStatus m_GameMatchStatus;
        /// <summary>
        /// Holds territories and their owners. Territory ownership is set here by
        /// AssignPlayerToTerritory and cleared by Map.RemovePlayerFromMap and Map.Reset.
        /// </summary>
        private RK_Map m_Map;  


        //Players Management
        private List<RK_Player> m_Players;
        /// <summary>
        /// ComputeScores rebuilds this list, and it holds only players whose Over flag is false.
        /// </summary>
        private List<RK_PlayerScore> m_PlayersScore; //difference from Players: PlayersScore List is sorted


        /// <summary>
        /// Current state. LogicThread does nothing while it is Idle, so it must be moved off Idle
        /// (StartMatch does this) before any state runs.
        /// </summary>
        private RK_GAMEMATCH_STATEMACHINE_STATE m_GameMatchState;
        /// <summary>
        /// Each state runs in two stages. With EntryAction it does its setup and switches this to
        /// Action; later ticks run the action branch until it chooses the next state and sets
        /// EntryAction again. Code that changes m_GameMatchState must also reset this to
        /// EntryAction, as ForceGameOver does, or the new state skips its entry work.
        /// </summary>
        private RK_GAMEMATCH_STATEMACHINE_ACTION m_GameMatchAction;


        /// <summary>
        /// A new match has an Unknown local player, empty lists and the Idle state, so nothing
        /// advances until StartMatch moves the state to Starting.
        /// </summary>
        public RK_GameMatch()
        {
            m_MyPlayerID = RK_PLAYER_ID.Unknown;
            m_Map = new RK_Map();
            m_GameMatchStatus = new RK_GameMatchStatus();
            m_Players = new List<RK_Player>();
            m_PlayersScore = new List<RK_PlayerScore>();

            m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Idle;
            m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;           
        }

        public RK_PLAYER_ID MyPlayerID
        {
            get { return m_MyPlayerID; }
            set { m_MyPlayerID = value; }
        }
        /// <summary>
        /// The setter replaces the whole list reference. Code that kept the previous list will not
        /// see players added afterwards.
        /// </summary>
        public List<RK_Player> Players
        {
            get { return m_Players; }
            set { m_Players = value; }
        }
        /// <summary>
        /// Returns the live list. ComputeScores clears and refills it in place, so a caller holding
        /// this reference sees the newest scores.
        /// </summary>
        public List<RK_PlayerScore> PlayersScore { get { return m_PlayersScore; } }

        public RK_GameMatchStatus GameMatchStatus { get { return m_GameMatchStatus; } }

        public RK_Map Map { get { return m_Map; } }

        /// <summary>
        /// The setter changes the state without touching m_GameMatchAction, so the new state starts
        /// in whichever stage (entry or action) is pending.
        /// </summary>
        public RK_GAMEMATCH_STATEMACHINE_STATE GameMatchState { get { return m_GameMatchState; } set { m_GameMatchState = value; } }

        #region "Match Setup"

        /// <summary>
        /// This is the count of m_Players, including players marked Over. The state machine loops
        /// instead use GameMatchStatus.PlayersNum.
        /// </summary>
        public int PlayerNumber
        {
            get { return m_Players.Count; }
        }

        /// <summary>
        /// Appends to the end, so the new player's index equals the previous PlayerNumber. No
        /// duplicate ID check is made.
        /// </summary>
        public void AddPlayer(ref RK_Player Player)
        {
            m_Players.Add(Player);
        }

        /// <summary>
        /// Empties only the player list. Scores, map ownership and MyPlayerID are left as they
        /// were.
        /// </summary>
        public void RemoveAllPlayers()
        {
            m_Players.Clear();
        }

        #endregion

        #region "Match Handling"

        /// <summary>
        /// Returns quietly for an ID that matches no player. Otherwise it clears the player from
        /// the map, calls Reset on the player and marks it Over, so GetPlayingPlayerNum and
        /// ComputeScores skip it. Unlike RemovePlayerByPhotonID, it neither passes the turn on nor
        /// ends the match.
        /// </summary>
        public void RemovePlayerFromMap(RK_PLAYER_ID PlayerID, bool SynchClients)
        {
            RK_Player rkPlayer = GetPlayerByID(PlayerID);
            if (rkPlayer == null)
                return;

            //Remove Player from Map and Territories
            Map.RemovePlayerFromMap(PlayerID);
            rkPlayer.Reset();
            rkPlayer.Over = true;

            // With SynchClients true, a removal action carrying the player ID is queued. Passing
            // false applies the change only on this client.
            if (SynchClients == true)
            {
                RK_SynchAction synchActionToSend = new RK_SynchAction();
                synchActionToSend.SynchActionID = RK_SYNCHACTION_ID.RK_SA_REMOVEPLAYERFROMMAP;
                synchActionToSend.PlayerID = PlayerID;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(synchActionToSend);
            }
        }

        /// <summary>
        /// Counts players whose Over flag is false. Example: 4 players with one marked Over gives
        /// 3.
        /// </summary>
        private int GetPlayingPlayerNum()
        {
            int sum = 0;
            for (int i = 0; i < PlayerNumber; i++)
            {
                sum += (Players[i].Over == false) ? 1 : 0;
            }
            return sum;
        }

        /// <summary>
        /// Jumps straight to Score with ClosedScore cleared, so ScoreState waits until ClosedScore
        /// is set true elsewhere, then goes to Stopping and Idle. EntryAction makes ScoreState's
        /// entry branch run first.
        /// </summary>
        public void ForceGameOver()
        {
            m_GameMatchStatus.ClosedScore = false;
            m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Score;
            m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
        }

        /// <summary>
        /// Looks the player up by PhotonID and returns quietly if none matches. It only marks the
        /// player Over; unlike RemovePlayerFromMap, territories and player data stay as they are.
        /// </summary>
        public void RemovePlayerByPhotonID(int ActorNumber, bool SynchClients)
        {
            RK_Player rkPlayer = GetPlayerByPhotonID(ActorNumber);
            if (rkPlayer == null)
                return;

            rkPlayer.Over = true;

            //If no more playing player, end the game
            if(GetPlayingPlayerNum() == 0)
            {
                // Reached when every player is Over. This branch matches ForceGameOver, and it
                // returns before the synch block, so no removal action is queued in this case.
                m_GameMatchStatus.ClosedScore = false;
                m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Score;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
                return;
            }

            //Ok, some player left: correct game state if necessary
            if(GetCurrentPlayer().ID == rkPlayer.ID)
            {
                // If the leaver held the turn, its per-territory asset additions are reset, then
                // NextPlayer is called until the current player is not Over. The zero-players
                // check above means at least one such player exists.
                RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ResetAddAssetsPerTerritory();
                do
                {
                    RK_GameManager.Instance.GameMatch.GameMatchStatus.NextPlayer();
                }
                while (RK_GameManager.Instance.GameMatch.GetCurrentPlayer().Over == true);
            }

            //Synch with other clients
            if (SynchClients == true)
            {
                RK_SynchAction synchActionToSend = new RK_SynchAction();
                synchActionToSend.SynchActionID = RK_SYNCHACTION_ID.RK_SA_REMOVEPLAYERBYPHOTONID;
                // Here the PlayerID field carries the Photon actor number, cast only to fit the
                // field; it is not an RK_PLAYER_ID of any player.
                synchActionToSend.PlayerID = (RK_PLAYER_ID)ActorNumber;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(synchActionToSend);
            }
        }

        /// <summary>
        /// Indexes m_Players directly with CurrentPlayerIdx, so an index outside the list throws
        /// ArgumentOutOfRangeException, for example before any players are added.
        /// </summary>
        public RK_Player GetCurrentPlayer()
        {
            return m_Players[m_GameMatchStatus.CurrentPlayerIdx];
        }

        /// <summary>
        /// Returns null when MyPlayerID matches no player. The setup states read .ID from this
        /// result in non-local games.
        /// </summary>
        public RK_Player GetLocalPlayer()
        {
            return GetPlayerByID(m_MyPlayerID);

        }

        /// <summary>
        /// Linear search that returns the first player with a matching ID, or null if none matches.
        /// </summary>
        public RK_Player GetPlayerByID(RK_PLAYER_ID PlayerID)
        {
            for (int i = 0; i < m_Players.Count; i++)
            {
                if (m_Players[i].ID == PlayerID)
                    return m_Players[i];
            }
            return null;
        }

        /// <summary>
        /// Same search by PhotonID. It returns the first match or null.
        /// </summary>
        public RK_Player GetPlayerByPhotonID(int PlayerPhotonID)
        {
            for (int i = 0; i < m_Players.Count; i++)
            {
                if (m_Players[i].PhotonID == PlayerPhotonID)
                    return m_Players[i];
            }
            return null;
        }

        /// <summary>
        /// No bounds check is made: an index outside 0..PlayerNumber-1 throws.
        /// </summary>
        public RK_Player GetPlayerByIdx_(int PlayerIdx)
        {
            return m_Players[PlayerIdx];
        }

        public RK_PLAYER_ID GetPlayerIDByIdx(int idx)
        {
            return m_Players[idx].ID;
        }

        /// <summary>
        /// Does nothing for Local games. Otherwise it packs the match settings and each player's
        /// identity, avatar and objective into one RK_SA_SYNCHGAMEMATCH action. Every player needs
        /// an Objective first (AssignObjective sets them), because ObjectiveID is read from it.
        /// </summary>
        public void SynchClientsOnGameMatchCreation()
        {
            if (GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
                return;

            RK_SynchAction synchActionToSend = new RK_SynchAction();
            synchActionToSend.SynchActionID = RK_SYNCHACTION_ID.RK_SA_SYNCHGAMEMATCH;
            synchActionToSend.GameMatchStatus_Name = GameMatchStatus.Name;
            synchActionToSend.GameMatchStatus_TotTurnNum = GameMatchStatus.TotTurnNum;
            synchActionToSend.GameMatchStatus_AdvancedSetup = GameMatchStatus.AdvancedSetup;
            synchActionToSend.GameMatchStatus_TradeWithChina = GameMatchStatus.TradeWithChina;
            synchActionToSend.GameMatchStatus_MonopolyStranglehold = GameMatchStatus.MonopolyStranglehold;
            synchActionToSend.GameMatchStatus_PhasesTogether = GameMatchStatus.PhasesTogether;
            synchActionToSend.GameMatchStatus_MultiplayerType = GameMatchStatus.MultiplayerType;
            synchActionToSend.GameMatchStatus_FirstPlayerID = GameMatchStatus.FirstPlayerID;

            //Clean Game List to Send
            synchActionToSend.GamaMatch_Players.Clear();

            //Add Players to Game List
            for (int i = 0; i < RK_GameManager.Instance.GameMatch.Players.Count; i++)
            {
                RK_SynchPlayer synchPlayer = new RK_SynchPlayer();
                synchPlayer.PlayerName = Players[i].Name;
                synchPlayer.PlayerID = (int)Players[i].ID;
                synchPlayer.PhotonPlayerID = Players[i].PhotonID;
                synchPlayer.AvatarID = Players[i].AvatarID;
                synchPlayer.IsLocal = Players[i].IsLocal;
                synchPlayer.IsMaster = Players[i].IsMaster;
                Debug.Log("SynchClientsOnGameMatchCreation Player/Avatar " + synchPlayer.PlayerID.ToString() + "/" + synchPlayer.AvatarID.ToString());
                // Reading ObjectiveID throws NullReferenceException for a player whose Objective
                // was never assigned.
                synchPlayer.ObjectiveID = Players[i].Objective.ObjectiveID;

                synchActionToSend.GamaMatch_Players.Add(synchPlayer);
            }

            RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(synchActionToSend);

        }

        /// <summary>
        /// Receiving side of SynchClientsOnGameMatchCreation. It resets the state machine, status
        /// and map, copies the settings, and rebuilds m_Players from the message in the order sent,
        /// so the list indices match the sender's. Finally it hands the new list to
        /// InitializePlayersManagement.
        /// </summary>
        public void ManageSynchClientsOnGameMatchCreation(RK_SynchAction ActionToManage)
        {
            Debug.Log("ManageSynchClientsOnGameMatchCreation");

            //Reset Game Match
            Reset();

            //Update GameMatchStatus
            GameMatchStatus.Name = ActionToManage.GameMatchStatus_Name;
            GameMatchStatus.MultiplayerType = ActionToManage.GameMatchStatus_MultiplayerType;
            GameMatchStatus.TotTurnNum = ActionToManage.GameMatchStatus_TotTurnNum;
            GameMatchStatus.AdvancedSetup = ActionToManage.GameMatchStatus_AdvancedSetup;
            GameMatchStatus.TradeWithChina = ActionToManage.GameMatchStatus_TradeWithChina;
            GameMatchStatus.MonopolyStranglehold = ActionToManage.GameMatchStatus_MonopolyStranglehold;
            GameMatchStatus.PhasesTogether = ActionToManage.GameMatchStatus_PhasesTogether;
            GameMatchStatus.FirstPlayerID = ActionToManage.GameMatchStatus_FirstPlayerID;

            //Update Players list
            RemoveAllPlayers();

            // Each synched player becomes a new RK_Player. It is marked Playing and given an empty
            // avatar icon URL, because the message carries neither field.
            for (int i = 0; i < ActionToManage.GamaMatch_Players.Count; i++)
            {
                RK_SynchPlayer synchPlayer = ActionToManage.GamaMatch_Players[i];

                RK_Player rkPlayer = new RK_Player();
                rkPlayer.Name = synchPlayer.PlayerName;
                rkPlayer.ID = (RK_PLAYER_ID)synchPlayer.PlayerID;
                rkPlayer.PhotonID = synchPlayer.PhotonPlayerID;
                rkPlayer.AvatarID = synchPlayer.AvatarID;
                rkPlayer.Status = RK_PLAYERSTATUS.Playing;
                rkPlayer.AvatarIconURL = "";
                // IsLocal is worked out again by comparing each PhotonID with this device's Photon
                // player; the IsLocal flag in the message is ignored. The player that matches
                // becomes MyPlayerID.
                int localPhotonID = RK_Multiplayer.Instance.PhotonLocalPlayer();
                rkPlayer.IsLocal = (rkPlayer.PhotonID == localPhotonID);
                rkPlayer.IsMaster = synchPlayer.IsMaster;
                if (rkPlayer.IsLocal == true)
                {
                    MyPlayerID = rkPlayer.ID;
                }
                // The objective is rebuilt from its ID alone, so the receiver gets the same
                // objective number the sender assigned.
                rkPlayer.Objective = new RK_Objective(synchPlayer.ObjectiveID);
                Debug.Log("ManageSynchClientsOnGameMatchCreation Player/Avatar " + rkPlayer.ID.ToString() + "/" + rkPlayer.AvatarID.ToString());

                AddPlayer(ref rkPlayer);
                Debug.Log("ManageSynchClientsOnGameMatchCreation(): Added Player:" + rkPlayer.Name + " ID:" + rkPlayer.ID + " PhotonID:" + rkPlayer.PhotonID + " IsLocal:" + rkPlayer.IsLocal + " IsMaster:" + rkPlayer.IsMaster + " LocalPhotonID:" + localPhotonID.ToString());

            }

            //Initialize Players Management
            GameMatchStatus.InitializePlayersManagement(Players);
        }

        /// <summary>
        /// Grants trades for Trade With China. For each of the six continent indices, a player who
        /// is the only owner of territories there gets one AllowedTrade and is written into
        /// ChosenContinents01 for that continent. Example: if a player alone holds territories in
        /// two continents and shares a third, AllowedTrade becomes 2. Players marked Over are not
        /// skipped.
        /// </summary>
        public void PrepareTradeWithChina()
        {
            int i, j;

            //Initialize continent vector
            for (i = 0; i < 6; i++)
            {
                // Clears all six slots first. The setup rounds used ChosenContinents01 for
                // continent choices, and leaving those values would mark the wrong sole owners.
                RK_GameManager.Instance.GameMatch.GameMatchStatus.ChosenContinents01[i] = RK_PLAYER_ID.Unknown;
            }

            for (i = 0; i < GameMatchStatus.PlayersNum; i++)
            {
                RK_Player sp = m_Players[i];
                RK_PLAYER_ID playerID = sp.ID;

                //Initialize number of trading possibility
                sp.AllowedTrade = 0;

                for (j = 0; j < 6; j++)
                {
                    RK_CONTINENT_ID continentID = (RK_CONTINENT_ID)j;
                    // A continent where this player owns no territory cannot grant a trade, so it
                    // is skipped at once.
                    int territoryNum = Map.GetTerritoryNumInContinentByPlayer(continentID, playerID);
                    if (territoryNum > 0)
                    {
                        //To check if other players have territories on the same continent
                        bool otherTerritories = false;
                        // territoryNum is reused for the other players' counts. This is harmless, because
                        // the player's own count is not needed after the territoryNum > 0 test.
                        for (int k = 0; k < PlayerNumber; k++)
                        {
                            // The inner loop stops at the first other player with a territory on
                            // this continent, because one is enough to deny the trade.
                            RK_PLAYER_ID tempPlayerID = GetPlayerIDByIdx(k);
                            if (tempPlayerID != playerID)
                            {
                                territoryNum = Map.GetTerritoryNumInContinentByPlayer(continentID, tempPlayerID);
                                if (territoryNum > 0)
                                {
                                    otherTerritories = true;
                                    break;
                                }
                            }
                        }

                        if (!otherTerritories)
                        {
                            //Only this player has territories on this continent
                            sp.AllowedTrade++;
                            // Records which player is the sole owner of continent j. A continent
                            // with no owner, or with more than one, keeps Unknown.
                            RK_GameManager.Instance.GameMatch.GameMatchStatus.ChosenContinents01[j] = playerID;
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Comparison for List.Sort that orders players by descending PVs, then own materials, then
        /// own territories, and returns 0 on a full tie. Example: A and B both at 5 PVs, A with 3
        /// materials and B with 4, puts B first. List.Sort is not stable, so players tied on all
        /// three values can come out in any order.
        /// </summary>
        static private int SortByScore(RK_PlayerScore ps1, RK_PlayerScore ps2)
        {
            if (ps1.PVs > ps2.PVs) return -1;
            else if (ps1.PVs < ps2.PVs) return 1;
            else
            {//Resolve conflict using materials
                if (ps1.OwnMaterials > ps2.OwnMaterials) return -1;
                if (ps1.OwnMaterials < ps2.OwnMaterials) return 1;
                else
                {//Resolve conflict using Territories
                    if (ps1.OwnTerritories > ps2.OwnTerritories) return -1;
                    if (ps1.OwnTerritories < ps2.OwnTerritories) return 1;
                    else
                    {//Do not resolve conflict
                        return 0;
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds m_PlayersScore from scratch. For each player still playing, every objective
        /// application is checked, and those that are met add their PVs and count as reached.
        /// Material and territory totals are stored for the tie-breaks in SortByScore.
        /// </summary>
        public void ComputeScores()
        {
            m_PlayersScore.Clear();

            //Step 1: Fill PlayersScore BEFORE SORTING
            for (int j = 0; j < PlayerNumber; j++)
            {
                RK_Player sp = m_Players[j];
                // Players marked Over get no score entry, so the sorted list can be shorter than
                // m_Players.
                if (sp.Over == false)
                {


                    //Sum PV's   (if any of its applications are fulfilled)
                    RK_Objective so = sp.Objective;
                    int pvs = 0;
                    int apps = 0;
                    // An application is met when, for every material it requests, the player owns
                    // at least one unit. Example: an application requests materials at indices 1
                    // and 4 and the player owns only index 1, so requestedNum 2 and ownedNum 1 do
                    // not match and its PVs are not added.
                    for (int k = 0; k < so.ObjectiveApplicationsNum; k++)
                    {
                        RK_ObjectiveApplication sa = so.GetObjectiveApplicationByIdx(k);

                        //Sum requested Materials
                        int requestedNum = 0;
                        int ownedNum = 0;
                        // RK_MATERIALS_ID.NUM is the fixed length of both the RequestedMaterials and OwnMaterials
                        // arrays, indexed by material.
                        for (int l = 0; l < (int)RK_MATERIALS_ID.NUM; l++)
                        {
                            // Any nonzero request counts once, whatever the quantity, so asking
                            // for 3 units needs the same single owned unit as asking for 1.
                            if (sa.RequestedMaterials[l] != 0)
                            {
                                requestedNum++;
                                if (sp.OwnMaterials[l] > 0)
                                {
                                    ownedNum++;
                                }
                            }
                        }

                        // An application that asks for no materials has requestedNum = ownedNum = 0, so it is
                        // always counted as met.
                        if (requestedNum == ownedNum)
                        {
                            pvs += sa.PVs;
                            apps++;
                        }
                    }

                    // OwnMaterials and OwnTerritories here are player totals used only for the
                    // tie-breaks, not the per-application check above.
                    RK_PlayerScore ps = new RK_PlayerScore();
                    ps.PlayerID = sp.ID;
                    ps.PVs = pvs;
                    ps.ApplicationsReached = apps;
                    ps.OwnMaterials = sp.GetOwnMaterialsNumber();
                    ps.OwnTerritories = sp.GetOwnTerritoriesNumber();
                    m_PlayersScore.Add(ps);
                }
            }

            //Step 2: Sorting
            m_PlayersScore.Sort(SortByScore);

            //Step 3 (Optional) For debug purpose
            for (int i = 0; i < m_PlayersScore.Count; i++)
            {
                // Logs the final sorted order of PVs, materials and territories for each entry.
                Debug.Log("Player " + m_PlayersScore[i].PlayerID.ToString() + " PVs:" + m_PlayersScore[i].PVs.ToString() + " Mats:" + m_PlayersScore[i].OwnMaterials.ToString() + " Ters:" + m_PlayersScore[i].OwnTerritories.ToString());
            }
        }

        /// <summary>
        /// Gives each player in m_Players a different random objective ID from 0 to 5. It redraws
        /// whenever the ID is already in idsUsed, and any objective the player already had is
        /// replaced.
        /// </summary>
        public void AssignObjective()
        {

            List<int> idsUsed = new List<int>();

            for (int i = 0; i < PlayerNumber; i++)
            {
                int id = -1;
                bool works = true;

                // works starts true only so the loop is entered. Each pass draws an ID, clears
                // works, and sets it again if the ID is already used; an unused ID is recorded and
                // the loop is left.
                while (works == true)
                {
                    id = Random.Range(0, 6); //it returns: [0, 6).. ach!
                    works = false;
                    for (int j = 0; j < idsUsed.Count; j++)
                    {
                        if (id == idsUsed[j])
                        {
                            works = true;
                            break;
                        }
                    }
                    if (works == false)
                    {
                        idsUsed.Add(id);
                        break;
                    }
                }

                // The number logged as PlayerID is the list index i, not the player's
                // RK_PLAYER_ID.
                Debug.Log("AssignObjective(): PlayerID: " + i + " ha ObjectiveID: " + id);
                m_Players[i].Objective = new RK_Objective(id);
            }


        }
        #endregion

        #region "Match State Machines"

        /// <summary>
        /// Sends the state machine back to Idle and resets the status and map. The player list,
        /// scores and MyPlayerID stay as they are.
        /// </summary>
        public void Reset()
        {
            m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Idle;
            m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;

            GameMatchStatus.Reset();
            m_Map.Reset();
        }

        /// <summary>
        /// Marks the match started and Running, which LogicThread needs (it returns while the
        /// status is Idle). It then moves the machine to Starting and starts the battle ambience at
        /// volume 0.1.
        /// </summary>
        public void StartMatch()
        {
            m_GameMatchStatus.StartedMatch = true;
            m_GameMatchStatus.CurrentMatchStatus = RK_MATCHSTATUS.Running;

            //Transition State to Starting
            m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Starting;
            m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;

            //Match ambience sounds
            RK_SoundManager.Instance.Play(RK_SOUNDS._18_EpicBattle);
            RK_SoundManager.Instance.SetVolume(RK_SOUNDS._18_EpicBattle, 0.1f);

            Debug.Log("Start GameMatch and GameMatch StateMachine");
        }

        /// <summary>
        /// Acts only on a started match, so a second call does nothing. It stops the ambience,
        /// marks the match Stopped, turns off RK_Multiplayer's EnabledGameMatch and parks the state
        /// machine in Idle.
        /// </summary>
        public void StopMatch()
        {
            if (m_GameMatchStatus.StartedMatch)
            {
                RK_SoundManager.Instance.StopPlay(RK_SOUNDS._18_EpicBattle);
                m_GameMatchStatus.StartedMatch = false;
                m_GameMatchStatus.CurrentMatchStatus = RK_MATCHSTATUS.Stopped;
                RK_Multiplayer.Instance.EnabledGameMatch = false;

                m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Idle;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
            }
        }

        /// <summary>
        /// Sets Paused and pauses the ambience. LogicThread's guard tests only for the Idle status,
        /// so the state machine keeps advancing while Paused.
        /// </summary>
        public void PauseMatch()
        {
            if (m_GameMatchStatus.StartedMatch)
            {
                RK_SoundManager.Instance.Pause(RK_SOUNDS._18_EpicBattle);
                m_GameMatchStatus.CurrentMatchStatus = RK_MATCHSTATUS.Paused;
            }
        }

        /// <summary>
        /// Sets Running again and resumes the ambience. Like PauseMatch, it does nothing if the
        /// match was never started.
        /// </summary>
        public void ResumeMatch()
        {
            if (m_GameMatchStatus.StartedMatch)
            {
                RK_SoundManager.Instance.Resume(RK_SOUNDS._18_EpicBattle);
                m_GameMatchStatus.CurrentMatchStatus = RK_MATCHSTATUS.Running;
            }
        }

        public bool IsStarted()
        {
            return m_GameMatchStatus.StartedMatch;
        }

        /// <summary>
        /// One step per call. It is skipped while the match status is Idle or the state is Idle.
        /// </summary>
        public void LogicThread()
        {
            if (m_GameMatchStatus.CurrentMatchStatus == RK_MATCHSTATUS.Idle)
                return;

            if (m_GameMatchState == RK_GAMEMATCH_STATEMACHINE_STATE.Idle)
                return;

            StateMachine();
        }


        /// <summary>
        /// Sends the step to the handler for the current state. A state with no case here does
        /// nothing.
        /// </summary>
        private void StateMachine()
        {
            switch (m_GameMatchState)
            {
                case RK_GAMEMATCH_STATEMACHINE_STATE.Idle: IdleState(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Starting: StartingState(); break; //"Starting" is not visualized
                case RK_GAMEMATCH_STATEMACHINE_STATE.Setup: SetupState(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Setup2: SetupState2(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Setup3: SetupState3(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Setup4: SetupState4(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Setup5: SetupState5(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Reinforcement: ReinforcementState(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Action: ActionState(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Final: FinalState(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.TradingChina: TradingChina(); break;
                case RK_GAMEMATCH_STATEMACHINE_STATE.Score: ScoreState(); break; //"Score" is not visualized
                case RK_GAMEMATCH_STATEMACHINE_STATE.Stopping: StoppingState(); break;
            }
        }

        public void IdleState()
        {
            //NOP
        }

        /// <summary>
        /// Takes two ticks: the entry stage sets the turn counter to 1, and the next tick moves to
        /// Setup and plays the phase-change sound.
        /// </summary>
        public void StartingState()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("StartingState - Entry Action");
                m_GameMatchStatus.CurrentTurn = 1;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//StartingState Action
                m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Setup;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;

                RK_SoundManager.Instance.Play(RK_SOUNDS._03_PhaseChange);
            }
        }

        /// <summary>
        /// The entry stage starts the Setup phase in TerritoryChoiceForward with a zero setup
        /// count. The action stage picks the setup variant for 2 to 5 players.
        /// </summary>
        public void SetupState()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("SetupState - Entry Action");
                GameMatchStatus.SetCurrentPhaseEx(RK_MATCHPHASE.Setup, RK_SETUPPHASE.TerritoryChoiceForward);
                m_GameMatchStatus.PlayersSetupCount = 0;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//SetupState Action
                switch (m_GameMatchStatus.PlayersNum)
                {
                    case 2:
                        {
                            m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Setup2;
                            break;
                        }
                    case 3:
                        {
                            m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Setup3;
                            break;
                        }
                    case 4:
                        {
                            m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Setup4;
                            break;
                        }
                    case 5:
                        {
                            m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Setup5;
                            break;
                        }
                    // For any other player count the state stays Setup. Because the action flag is
                    // reset below, Setup's entry branch runs again on the next tick.
                    default:
                        {
                            Debug.Log("SetupState - Invalid Players Num");
                            break;
                        }
                }

                //Next State of the match
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
            }
        }

        /// <summary>
        /// Setup for two players. Its sub-phases run in order: TerritoryChoiceForward,
        /// TerritoryChoiceBackward, ReinforcementForward, then the Action state. Each sub-phase
        /// ends when PlayersSetupCount equals PlayersNum. Unlike the 3 to 5 player variants, the
        /// random-pick marker here follows PlayersSetupCount and the end test uses equality.
        /// </summary>
        public void SetupState2()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("SetupState2 - Entry Action");
                // Starts each setup round from the first player with a zero count, so both the
                // turn order and the progress counter start fresh.
                GameMatchStatus.ResetToFirstPlayer();
                m_GameMatchStatus.PlayersSetupCount = 0;

                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.TerritoryChoiceForward);

                //Choose Continent: Randomized
                if (m_GameMatchStatus.AdvancedSetup)
                {
                    // -1 means no random continent has been picked yet in this sub-phase, so the
                    // first player's pick passes the marker test below.
                    m_GameMatchStatus.RandomContinentPlayerCount = -1;
                }//END Did not already assigned Continent
                else
                {
                    RK_MessageManager.Instance.AddMessage("Each player has to select a Continent and its Territories", RK_MESSAGE_TYPE.Info);
                }//End Choose Continent: Advanced

                // Setup asset count for two players is 6; the 4- and 5-player variants use 7 and
                // 5.
                m_GameMatchStatus.TotAssetToPlaceSetupCount = 6;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//SetupState2 Action


                //Choose Continent: Randomized
                if (m_GameMatchStatus.AdvancedSetup)
                {
                    // In a Local game one device runs every seat, so it always makes the random
                    // pick. Online, only the device whose local player is current picks, and the
                    // choice reaches the other clients through the action queued by
                    // AssignPlayerToContinent.
                    bool AssignRandomly = false;
                    if (m_GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
                    {
                        AssignRandomly = true;
                    }
                    else
                    {
                        if (GetCurrentPlayer().ID == GetLocalPlayer().ID)
                        {
                            AssignRandomly = true;
                        }
                    }

                    if (AssignRandomly == true)
                    {
                        if(m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceForward || m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceBackward)
                        {
                            // Allows one random pick per player per sub-phase. Example: the first
                            // player sees count 0 and marker -1, so a pick is made and the marker
                            // becomes 0; later ticks are skipped until the count reaches 1 and the
                            // next player picks.
                            if (m_GameMatchStatus.PlayersSetupCount < m_GameMatchStatus.PlayersNum && m_GameMatchStatus.RandomContinentPlayerCount != m_GameMatchStatus.PlayersSetupCount)
                            {
                                if(m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceForward)
                                {
                                    // Slot 1 is asked for going forward and slot 2 going backward.
                                    // With two players AssignPlayerToRandomContinent builds a slot
                                    // 01 name either way.
                                    AssignPlayerToRandomContinent(GetCurrentPlayer().ID, 1, RK_SETUPPHASE.TerritoryChoiceForward);
                                }
                                else
                                {
                                    AssignPlayerToRandomContinent(GetCurrentPlayer().ID, 2, RK_SETUPPHASE.TerritoryChoiceBackward);
                                }

                                //Update numer of players that have selected a ContinentWhenRandomized
                                m_GameMatchStatus.RandomContinentPlayerCount = m_GameMatchStatus.PlayersSetupCount;
                            }
                        }
                    }//End randomized Choose Continent

                }//END Skip already done setup

                // Moves on only when the count exactly equals PlayersNum.
                if (m_GameMatchStatus.PlayersSetupCount == m_GameMatchStatus.PlayersNum)
                {

                    switch (m_GameMatchStatus.CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            {
                                // Going forward to backward, the count is zeroed for the second
                                // continent round.
                                m_GameMatchStatus.PlayersSetupCount = 0;

                                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.TerritoryChoiceBackward);

                                //Second continent only
                                if (m_GameMatchStatus.SkipSecondContinent)
                                {
                                    for (int i = 0; i < m_GameMatchStatus.PlayersNum; i++)
                                    {
                                        GetPlayerByIdx_(i).TotAssetsToPLace = 6;
                                    }
                                    GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.ReinforcementForward);
                                    RK_MessageManager.Instance.AddMessage("REMOVE THIS BLOCK! DEBUG ONLY! Skip second Continent", RK_MESSAGE_TYPE.Info);
                                }//End Second continent only
                                else
                                {
                                    //Choose Continent: Randomized
                                    if (m_GameMatchStatus.AdvancedSetup)
                                    {
                                        // Resets the random-pick marker so the first player of the
                                        // backward round can pick again.
                                        m_GameMatchStatus.RandomContinentPlayerCount = -1;
                                    }//END Did not already assigned Continent
                                    else
                                    {
                                        RK_MessageManager.Instance.AddMessage("Each player has to choose another Continent", RK_MESSAGE_TYPE.Info);
                                    }//End Choose Continent: Advanced
                                }//End Both Continents
                            }//END Jump to "TerritoryChoiceBackward" state
                            break;

                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            {
                                // After the backward round every player gets 6 assets to place,
                                // and the sub-phase becomes ReinforcementForward.
                                m_GameMatchStatus.PlayersSetupCount = 0;
                                for (int i = 0; i < m_GameMatchStatus.PlayersNum; i++)
                                {
                                    GetPlayerByIdx_(i).TotAssetsToPLace = 6;
                                }
                                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.ReinforcementForward);

                                RK_MessageManager.Instance.AddMessage("Each player has to place his Assets on own Territories", RK_MESSAGE_TYPE.Info);
                            }//END Jump to "Reinforcement" state
                            break;

                        case RK_SETUPPHASE.ReinforcementForward:
                            {
                                // After placement, the match goes straight to the Action state.
                                // The first Reinforcement state only comes after the first
                                // FinalState.
                                m_GameMatchStatus.PlayersSetupCount = 0;

                                //Next State of the match
                                m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Action;
                                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
                                RK_SoundManager.Instance.Play(RK_SOUNDS._03_PhaseChange);

                            }//End ReinforcementForward
                            break;

                        default: break;
                    }// END State Machine

                }//END Jump to next phase
            }//END SetupState2 Action
        }//End SetupState2

        /// <summary>
        /// Setup for three players, following the same sub-phase order as SetupState2. The
        /// random-pick marker holds the current player's ID as an int, messages are localized, and
        /// the end test uses &gt;=, so a count above PlayersNum still advances.
        /// </summary>
        public void SetupState3()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("SetupState3 - Entry Action");
                GameMatchStatus.ResetToFirstPlayer();
                m_GameMatchStatus.PlayersSetupCount = 0;

                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.TerritoryChoiceForward);

                //Choose Continent: Randomized
                if (m_GameMatchStatus.AdvancedSetup)
                {
                    // -1 lets the first current player's ID differ from the marker, as long as no
                    // player ID casts to -1.
                    m_GameMatchStatus.RandomContinentPlayerCount = -1;
                }//END Did not already assigned Continent
                else
                {
                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_SELECTCONTINENT, RK_MESSAGE_TYPE.Info);
                }//End Choose Continent: Advanced

                // Setup asset count for three players is 6, the same as for two.
                m_GameMatchStatus.TotAssetToPlaceSetupCount = 6;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//SetupState3 Action

                //Choose Continent: Randomized
                if (m_GameMatchStatus.AdvancedSetup)
                {
                    // In a Local game one device runs every seat, so it always makes the random
                    // pick. Online, only the device whose local player is current picks.
                    bool AssignRandomly = false;
                    if (m_GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
                    {
                        AssignRandomly = true;
                    }
                    else
                    {
                        if (GetCurrentPlayer().ID == GetLocalPlayer().ID)
                        {
                            AssignRandomly = true;
                        }
                    }

                    if (AssignRandomly)
                    {
                        if (m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceForward || m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceBackward)
                        {
                            // Picks once per player's turn in this sub-phase. Example: a player
                            // with ID 2 is current and the marker is -1, so a pick is made and the
                            // marker becomes 2; ticks while that player stays current are skipped,
                            // and the next player's different ID triggers the next pick.
                            if (m_GameMatchStatus.RandomContinentPlayerCount != (int)(GetCurrentPlayer().ID))
                            {
                                if (m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceForward)
                                {
                                    AssignPlayerToRandomContinent(GetCurrentPlayer().ID, 1, RK_SETUPPHASE.TerritoryChoiceForward);
                                }
                                else
                                {
                                    AssignPlayerToRandomContinent(GetCurrentPlayer().ID, 2, RK_SETUPPHASE.TerritoryChoiceBackward);
                                }

                                //Update numer of players that have selected a ContinentWhenRandomized
                                m_GameMatchStatus.RandomContinentPlayerCount = (int)(GetCurrentPlayer().ID);
                            }
                        }
                    }//End randomized Choose Continent
                }//END 

                // >= rather than ==, so the sub-phase still advances if the counter passes
                // PlayersNum.
                if (m_GameMatchStatus.PlayersSetupCount >= m_GameMatchStatus.PlayersNum)
                {

                    switch (m_GameMatchStatus.CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            {
                                m_GameMatchStatus.PlayersSetupCount = 0;

                                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.TerritoryChoiceBackward);

                                //Second continent only
                                if (m_GameMatchStatus.SkipSecondContinent)
                                {
                                    for (int i = 0; i < m_GameMatchStatus.PlayersNum; i++)
                                    {
                                        GetPlayerByIdx_(i).TotAssetsToPLace = 6;
                                    }
                                    GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.ReinforcementForward);
                                    RK_MessageManager.Instance.AddMessage("REMOVE THIS BLOCK! DEBUG ONLY! Skip second Continent", RK_MESSAGE_TYPE.Info);
                                }//End Second continent only
                                else
                                {
                                    //Choose Continent: Randomized
                                    if (m_GameMatchStatus.AdvancedSetup)
                                    {
                                        // The reset to -1 matters because the same player can be
                                        // current at the end of the forward round and the start of
                                        // the backward one; without it, that player's second pick
                                        // would be skipped.
                                        m_GameMatchStatus.RandomContinentPlayerCount = -1;
                                    }//END Did not already assigned Continent
                                    else
                                    {
                                        RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_SELECTCONTINENTONLY, RK_MESSAGE_TYPE.Info);
                                    }//End Choose Continent: Advanced
                                }//End Both Continents
                            }//END Jump to "TerritoryChoiceBackward" state
                            break;

                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            {
                                m_GameMatchStatus.PlayersSetupCount = 0;
                                // After the backward round every player gets 6 assets, and the
                                // sub-phase becomes ReinforcementForward.
                                for (int i = 0; i < m_GameMatchStatus.PlayersNum; i++)
                                {
                                    GetPlayerByIdx_(i).TotAssetsToPLace = 6;
                                }
                                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.ReinforcementForward);

                                RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_PLACEASSET, RK_MESSAGE_TYPE.Info);
                            }//END Jump to "Reinforcement" state
                            break;

                        case RK_SETUPPHASE.ReinforcementForward:
                            {
                                // After placement, the match goes to the Action state.
                                m_GameMatchStatus.PlayersSetupCount = 0;

                                //Next State of the match
                                m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Action;
                                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
                                RK_SoundManager.Instance.Play(RK_SOUNDS._03_PhaseChange);

                            }//End ReinforcementForward
                            break;

                        default: break;
                    }// END State Machine

                }//END Jump to next phase

            }//END SetupState3 Action
        }//End SetupState3

        /// <summary>
        /// Setup for four players, the same as SetupState3 except that it has no
        /// SkipSecondContinent branch and each player places 7 assets.
        /// </summary>
        public void SetupState4()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("SetupState4 - Entry Action");
                GameMatchStatus.ResetToFirstPlayer();
                m_GameMatchStatus.PlayersSetupCount = 0;

                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.TerritoryChoiceForward);

                //Choose Continent: Randomized
                if (m_GameMatchStatus.AdvancedSetup)
                {
                    m_GameMatchStatus.RandomContinentPlayerCount = -1;
                }//END Did not already assigned Continent
                else
                {
                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_SELECTCONTINENT, RK_MESSAGE_TYPE.Info);
                }//End Choose Continent: Advanced

                // Setup asset count for four players is 7.
                m_GameMatchStatus.TotAssetToPlaceSetupCount = 7;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//SetupState4 Action

                //Choose Continent: Randomized
                if (m_GameMatchStatus.AdvancedSetup)
                {
                    bool AssignRandomly = false;
                    if (m_GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
                    {
                        AssignRandomly = true;
                    }
                    else
                    {
                        if (GetCurrentPlayer().ID == GetLocalPlayer().ID)
                        {
                            AssignRandomly = true;
                        }
                    }

                    if (AssignRandomly)
                    {
                        if (m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceForward || m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceBackward)
                        {
                            // Picks once per player's turn, tracked by the current player's ID as
                            // an int, like SetupState3.
                            if (m_GameMatchStatus.RandomContinentPlayerCount != (int)(GetCurrentPlayer().ID))
                            {
                                if (m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceForward)
                                {
                                    AssignPlayerToRandomContinent(GetCurrentPlayer().ID, 1, RK_SETUPPHASE.TerritoryChoiceForward);
                                }
                                else
                                {
                                    AssignPlayerToRandomContinent(GetCurrentPlayer().ID, 2, RK_SETUPPHASE.TerritoryChoiceBackward);
                                }

                                //Update numer of players that have selected a ContinentWhenRandomized
                                m_GameMatchStatus.RandomContinentPlayerCount = (int)(GetCurrentPlayer().ID);
                            }
                        }
                    }//End randomized Choose Continent
                }//END 

                // >= lets the sub-phase advance even if the counter passes PlayersNum.
                if (m_GameMatchStatus.PlayersSetupCount >= m_GameMatchStatus.PlayersNum)
                {

                    switch (m_GameMatchStatus.CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            {
                                m_GameMatchStatus.PlayersSetupCount = 0;

                                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.TerritoryChoiceBackward);

                                //Choose Continent: Randomized
                                if (m_GameMatchStatus.AdvancedSetup)
                                {
                                    // Resets the marker so the backward round's first player can
                                    // pick even if they were also the last one forward.
                                    m_GameMatchStatus.RandomContinentPlayerCount = -1;
                                }//END Did not already assigned Continent
                                else
                                {
                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_SELECTCONTINENTONLY, RK_MESSAGE_TYPE.Info);
                                }//End Choose Continent: Advanced
                            }//END Jump to "TerritoryChoiceBackward" state
                            break;

                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            {
                                m_GameMatchStatus.PlayersSetupCount = 0;
                                for (int i = 0; i < m_GameMatchStatus.PlayersNum; i++)
                                {
                                    // Each player gets 7 assets for ReinforcementForward.
                                    GetPlayerByIdx_(i).TotAssetsToPLace = 7;
                                }
                                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.ReinforcementForward);

                                RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_PLACEASSET, RK_MESSAGE_TYPE.Info);
                            }//END Jump to "Reinforcement" state
                            break;

                        case RK_SETUPPHASE.ReinforcementForward:
                            {
                                m_GameMatchStatus.PlayersSetupCount = 0;

                                //Next State of the match
                                m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Action;
                                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
                                RK_SoundManager.Instance.Play(RK_SOUNDS._03_PhaseChange);

                            }//End ReinforcementForward
                            break;

                        default: break;
                    }// END State Machine

                }//END Jump to next phase
            }//END SetupState4 Action
        }//End SetupState4

        /// <summary>
        /// Setup for five players, the same as SetupState4 except that each player places 5 assets.
        /// </summary>
        public void SetupState5()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("SetupState5 - Entry Action");
                GameMatchStatus.ResetToFirstPlayer();
                m_GameMatchStatus.PlayersSetupCount = 0;

                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.TerritoryChoiceForward);

                //Choose Continent: Randomized
                if (m_GameMatchStatus.AdvancedSetup)
                {
                    m_GameMatchStatus.RandomContinentPlayerCount = -1;
                }//END Did not already assigned Continent
                else
                {
                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_SELECTCONTINENT, RK_MESSAGE_TYPE.Info);
                }//End Choose Continent: Advanced

                // Setup asset count for five players is 5.
                m_GameMatchStatus.TotAssetToPlaceSetupCount = 5;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//SetupState5 Action

                //Choose Continent: Randomized
                if (m_GameMatchStatus.AdvancedSetup)
                {
                    bool AssignRandomly = false;
                    if (m_GameMatchStatus.MultiplayerType == RK_MULTIPLAYER_TYPE.Local)
                    {
                        AssignRandomly = true;
                    }
                    else
                    {
                        if (GetCurrentPlayer().ID == GetLocalPlayer().ID)
                        {
                            AssignRandomly = true;
                        }
                    }

                    if (AssignRandomly)
                    {
                        if (m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceForward || m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceBackward)
                        {
                            // Picks once per player's turn, tracked by the current player's ID as
                            // an int, like SetupState3.
                            if (m_GameMatchStatus.RandomContinentPlayerCount != (int)(GetCurrentPlayer().ID))
                            {
                                if (m_GameMatchStatus.CurrentSetupPhase == RK_SETUPPHASE.TerritoryChoiceForward)
                                {
                                    AssignPlayerToRandomContinent(GetCurrentPlayer().ID, 1, RK_SETUPPHASE.TerritoryChoiceForward);
                                }
                                else
                                {
                                    AssignPlayerToRandomContinent(GetCurrentPlayer().ID, 2, RK_SETUPPHASE.TerritoryChoiceBackward);
                                }

                                //Update numer of players that have selected a ContinentWhenRandomized
                                m_GameMatchStatus.RandomContinentPlayerCount = (int)(GetCurrentPlayer().ID);
                            }
                        }
                    }//End randomized Choose Continent
                }//END 

                // >= lets the sub-phase advance even if the counter passes PlayersNum.
                if (m_GameMatchStatus.PlayersSetupCount >= m_GameMatchStatus.PlayersNum)
                {

                    switch (m_GameMatchStatus.CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            {
                                m_GameMatchStatus.PlayersSetupCount = 0;

                                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.TerritoryChoiceBackward);

                                //Choose Continent: Randomized
                                if (m_GameMatchStatus.AdvancedSetup)
                                {
                                    // Resets the marker so the backward round's first player can
                                    // pick again.
                                    m_GameMatchStatus.RandomContinentPlayerCount = -1;
                                }//END Did not already assigned Continent
                                else
                                {
                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_SELECTCONTINENTONLY, RK_MESSAGE_TYPE.Info);
                                }//End Choose Continent: Advanced
                            }//END Jump to "TerritoryChoiceBackward" state
                            break;

                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            {
                                m_GameMatchStatus.PlayersSetupCount = 0;
                                for (int i = 0; i < m_GameMatchStatus.PlayersNum; i++)
                                {
                                    // Each player gets 5 assets for ReinforcementForward.
                                    GetPlayerByIdx_(i).TotAssetsToPLace = 5;
                                }
                                GameMatchStatus.SetCurrentPhaseEx(m_GameMatchStatus.CurrentPhase, RK_SETUPPHASE.ReinforcementForward);

                                RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_PLACEASSET, RK_MESSAGE_TYPE.Info);
                            }//END Jump to "Reinforcement" state
                            break;

                        case RK_SETUPPHASE.ReinforcementForward:
                            {
                                m_GameMatchStatus.PlayersSetupCount = 0;

                                //Next State of the match
                                m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Action;
                                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
                                RK_SoundManager.Instance.Play(RK_SOUNDS._03_PhaseChange);
                            }//End ReinforcementForward
                            break;

                        default: break;
                    }// END State Machine

                }//END Jump to next phase
            }//END SetupState5 Action
        }//End SetupState5

        /// <summary>
        /// The entry stage zeroes the reinforcement count, makes the first player current, has each
        /// player compute its assets to place and sets the Reinforcement phase. The action stage
        /// waits until PlayersReinforcementCount reaches PlayersNum, then moves to Action.
        /// </summary>
        public void ReinforcementState()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("ReinforcementState - Entry Action");
                m_GameMatchStatus.PlayersReinforcementCount = 0;
                m_GameMatchStatus.ForceFirstPlayer();

                //Compute Assets To Place Number for each player
                for (int i = 0; i < m_GameMatchStatus.PlayersNum; i++)
                {
                    // Runs for indices 0 to PlayersNum-1, including players marked Over.
                    GetPlayerByIdx_(i).ComputeAssetsToPlace();
                }

                GameMatchStatus.SetCurrentPhaseEx(RK_MATCHPHASE.Reinforcement, RK_SETUPPHASE.Idle);

                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//ReinforcementState Action
                if (m_GameMatchStatus.PlayersReinforcementCount >= m_GameMatchStatus.PlayersNum)
                {
                    //Next State of the match
                    m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Action;
                    m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
                    RK_SoundManager.Instance.Play(RK_SOUNDS._03_PhaseChange);
                }

            }//END ReinforcementState Action
        }//END ReinforcementState

        /// <summary>
        /// The entry stage sets the Action phase, zeroes PlayersActionCount and makes the first
        /// player current. The action stage waits until every player has acted, then moves to
        /// Final.
        /// </summary>
        public void ActionState()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("ActionState - Entry Action");
                GameMatchStatus.SetCurrentPhaseEx(RK_MATCHPHASE.Action, RK_SETUPPHASE.Idle);
                m_GameMatchStatus.PlayersActionCount = 0;
                m_GameMatchStatus.ForceFirstPlayer();
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//ActionState Action

                if (m_GameMatchStatus.PlayersActionCount >= m_GameMatchStatus.PlayersNum)
                {
                    //Next State of the match
                    m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Final;
                    m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;

                }
            }
        }

        /// <summary>
        /// The entry stage calls NextTurn. The action stage compares CurrentTurn with TotTurnNum:
        /// past the limit the match goes to TradingChina if enabled, otherwise to Score; otherwise
        /// it starts another round at Reinforcement. Example: with TotTurnNum 3, the match ends at
        /// the first Final tick where CurrentTurn is 4 or more.
        /// </summary>
        public void FinalState()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("FinalState - Entry Action");
                m_GameMatchStatus.NextTurn();
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//FinalState Action

                if(m_GameMatchStatus.CurrentTurn > m_GameMatchStatus.TotTurnNum)
                {
                    if (GameMatchStatus.TradeWithChina)
                    {
                        m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.TradingChina;
                        RK_SoundManager.Instance.Play(RK_SOUNDS._03_PhaseChange);
                    }
                    else
                    {
                        // This path enters Score without clearing ClosedScore, unlike TradingChina
                        // and ForceGameOver, so ScoreState acts on whatever value ClosedScore
                        // holds.
                        m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Score;
                    }                        
                }//Game Over
                else
                {
                    m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Reinforcement;
                    RK_SoundManager.Instance.Play(RK_SOUNDS._03_PhaseChange);
                }

                //Next State of the match
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
            }
        }

        /// <summary>
        /// The entry stage works out trade rights with PrepareTradeWithChina, sets the TradingChina
        /// phase and reuses PlayersActionCount as its progress counter. When every player is done,
        /// ClosedScore is cleared and the match moves to Score.
        /// </summary>
        public void TradingChina()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("TradingChina - Entry Action");
                // Trade rights are computed before the phase changes, so AllowedTrade and
                // ChosenContinents01 are ready when material clicks arrive.
                PrepareTradeWithChina();
                GameMatchStatus.SetCurrentPhaseEx(RK_MATCHPHASE.TradingChina, RK_SETUPPHASE.Idle);                
                m_GameMatchStatus.PlayersActionCount = 0;
                RK_MessageManager.Instance.AddMessage(ScriptLocalization.IM_SELECTMATERIAL, RK_MESSAGE_TYPE.Info);
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//TradingChina Action
                if (m_GameMatchStatus.PlayersActionCount >= m_GameMatchStatus.PlayersNum)
                {
                    m_GameMatchStatus.ClosedScore = false;

                    //Next State of the match
                    m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Score;
                    m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;

                }
            }
        }

        /// <summary>
        /// Waits for ClosedScore to become true; no code in this class sets it true. ComputeScores
        /// is not called here.
        /// </summary>
        public void ScoreState()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("ScoreState - Entry Action");
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//ScoreState Action

                if (m_GameMatchStatus.ClosedScore == true)
                {
                    //Next State of the match
                    m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Stopping;
                    m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;
                }
            }
        }

        /// <summary>
        /// Takes two ticks and returns the machine to Idle. It leaves StartedMatch, the match
        /// status and the ambience sound alone; StopMatch is what changes those.
        /// </summary>
        public void StoppingState()
        {
            if (m_GameMatchAction == RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction)
            {
                //Entry action
                Debug.Log("StoppingState - Entry Action");
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.Action;
            }
            else
            {//StoppingState Action
                //Next State of the match
                m_GameMatchState = RK_GAMEMATCH_STATEMACHINE_STATE.Idle;
                m_GameMatchAction = RK_GAMEMATCH_STATEMACHINE_ACTION.EntryAction;

            }
        }
        #endregion

        #region "User Events"
                
        /// <summary>
        /// Checks one territory pick during setup. The first territory on a continent is always
        /// allowed. After that a per-phase cap applies, and each new territory must border one the
        /// player already owns there. Example: with 4 players, going forward, a third territory is
        /// refused because territorySelectedNum is already 2.
        /// </summary>
        public bool IsValidTerritory(RK_PLAYER_ID PlayerID, RK_CONTINENT_ID ContinentID, RK_TERRITORY_ID TerritoryID)
        {
            RK_Territory sTerritory = Map.GetTerritoryByID(TerritoryID);

            //To check if other territories have already been selected
            int territorySelectedNum = Map.GetTerritoryNumInContinentByPlayer(ContinentID, PlayerID);

            if (territorySelectedNum == 0)
                return true;

            // Per-continent caps by player count. With 2 or 3 players, a pick is refused once the
            // player owns 3 territories there going forward, or 2 going backward. With 4 or 5
            // players the limits are 2 and 1. Other player counts and other sub-phases skip the
            // cap and go straight to the neighbour check.
            switch(GameMatchStatus.PlayersNum)
            {
                case 2:
                case 3:
                    switch (GameMatchStatus.CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            {
                                if (territorySelectedNum >= 3)
                                {
                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_SELECTEDALLTERRITORY, RK_MESSAGE_TYPE.Warning);
                                    Debug.Log("You have already selected all Territories");
                                    return false;
                                }
                            } break;

                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            {
                                if (territorySelectedNum >= 2)
                                {
                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_SELECTEDALLTERRITORY, RK_MESSAGE_TYPE.Warning);
                                    Debug.Log("You have already selected all Territories");
                                    return false;
                                }
                            } break;
                    }//End SetupPhase State Machine
                    break;

                case 4:
                    switch (GameMatchStatus.CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            {
                                if (territorySelectedNum >= 2)
                                {
                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_SELECTEDALLTERRITORY, RK_MESSAGE_TYPE.Warning);
                                    Debug.Log("You have already selected all Territories");
                                    return false;
                                }
                            } break;

                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            {
                                if (territorySelectedNum >= 1)
                                {
                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_SELECTEDALLTERRITORY, RK_MESSAGE_TYPE.Warning);
                                    Debug.Log("You have already selected all Territories");
                                    return false;
                                }
                            } break;
                    }//End SetupPhase State Machine
                    break;

                case 5:
                    switch (GameMatchStatus.CurrentSetupPhase)
                    {
                        case RK_SETUPPHASE.TerritoryChoiceForward:
                            {
                                if (territorySelectedNum >= 2)
                                {
                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_SELECTEDALLTERRITORY, RK_MESSAGE_TYPE.Warning);
                                    Debug.Log("You have already selected all Territories");
                                    return false;
                                }
                            } break;

                        case RK_SETUPPHASE.TerritoryChoiceBackward:
                            {
                                if (territorySelectedNum >= 1)
                                {
                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_SELECTEDALLTERRITORY, RK_MESSAGE_TYPE.Warning);
                                    Debug.Log("You have already selected all Territories");
                                    return false;
                                }
                            } break;
                    }//End SetupPhase State Machine
                    break;
            }//End Player Num State Machine


            // After the cap, a new territory must border one the player already owns on that
            // continent, as reported by the map.
            if (Map.IsNearToOtherOwnTerritory(ContinentID, TerritoryID, PlayerID))
            {
                return true;
            }
            else
            {
                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_SELECTNEIGHTBOR, RK_MESSAGE_TYPE.Warning);
                Debug.Log("You have to select a neighbor territory");
                return false;
            }
        }
        
        /// <summary>
        /// With 2 or 3 players only slot 01 is used, so a continent is free when that slot is
        /// Unknown. With more players, both slot 01 and slot 02 must be Unknown.
        /// </summary>
        public bool IsContinentUnassigned(RK_CONTINENT_ID ContinentID)
        {

            if (2 == GameMatchStatus.PlayersNum || 3 == GameMatchStatus.PlayersNum)
            {
                return (RK_PLAYER_ID.Unknown == GameMatchStatus.ChosenContinents01[(int)ContinentID]);
            }

            return (RK_PLAYER_ID.Unknown == GameMatchStatus.ChosenContinents01[(int)ContinentID] && RK_PLAYER_ID.Unknown == GameMatchStatus.ChosenContinents02[(int)ContinentID]);
        }

        /// <summary>
        /// Scans the six continents for one that no player has picked. The first branch runs only
        /// when PlayersNum is 3 and checks slot 01 alone; every other count needs both slots
        /// Unknown.
        /// </summary>
        public bool IsAnyContinentUnassigned()
        {
            if (3 == GameMatchStatus.PlayersNum || 3 == GameMatchStatus.PlayersNum)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (RK_PLAYER_ID.Unknown == GameMatchStatus.ChosenContinents01[i])
                    {
                        return true;
                    }
                }
            }//End if PlayersNum = 3
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    if ((RK_PLAYER_ID.Unknown == GameMatchStatus.ChosenContinents01[i]) && (RK_PLAYER_ID.Unknown == GameMatchStatus.ChosenContinents02[i]))
                    {
                        return true;
                    }
                }
            }//End other PlayersNum
            
            return false;
        }

        /// <summary>
        /// Checks a continent pick for the setup sub-phase given in CheckSetupPhase. Pos says which
        /// slot (1 or 2) is asked for, and HideInfo suppresses on-screen warnings while keeping the
        /// debug logs. With 2 or 3 players, slot 01 must be free and the player may hold no
        /// continent going forward, or at most one going backward; any other sub-phase returns
        /// false.
        /// </summary>
        public bool IsValidContinent(RK_PLAYER_ID PlayerID, RK_CONTINENT_ID ContinentID, int Pos, bool HideInfo, RK_SETUPPHASE CheckSetupPhase)
        {

            //Number of continents already owned by player           
            switch (GameMatchStatus.PlayersNum)
            {
                case 2:
                case 3:
                    {
                        // With 2 or 3 players the slot requested is ignored, and only
                        // ChosenContinents01 decides whether the continent is taken.
                        if (RK_PLAYER_ID.Unknown != GameMatchStatus.ChosenContinents01[(int)ContinentID])
                        {
                            if(!HideInfo)
                                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTEDCONTINENT, RK_MESSAGE_TYPE.Warning);
                            Debug.Log("You can not select an already selected Continent");
                            return false;
                        }
                        int continentSelectedNum = Map.GetContinentNumInContinentByPlayer(PlayerID);
                        switch (CheckSetupPhase)
                        {
                            case RK_SETUPPHASE.TerritoryChoiceForward:
                                {
                                    if (continentSelectedNum > 0)
                                    {
                                        if (!HideInfo)
                                            RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTED, RK_MESSAGE_TYPE.Warning);                                        
                                        Debug.Log("You have already choosen your Continent");
                                        return false;
                                    }
                                } break;

                            case RK_SETUPPHASE.TerritoryChoiceBackward:
                                {
                                    if (continentSelectedNum > 1)
                                    {
                                        if (!HideInfo)
                                            RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_YOUSELECTEDCONTINENT, RK_MESSAGE_TYPE.Warning);
                                        Debug.Log("You have already choosen your Continents");
                                        return false;
                                    }
                                } break;

                            default:
                                return false;
                        }//End SetupPhase State Machine
                        return true;
                    }//End PlayerNum = 2 or 3
                case 4:
                case 5:
                    {
                        // With 4 or 5 players each continent has two slots. Going forward, slot 01
                        // must be free, the player must not already hold either slot, and must own
                        // no continent yet.
                        int continentSelectedNum = Map.GetContinentNumInContinentByPlayer(PlayerID);
                        switch (CheckSetupPhase)
                        {
                            case RK_SETUPPHASE.TerritoryChoiceForward:
                                {
                                    //Not available?
                                    if (RK_PLAYER_ID.Unknown != GameMatchStatus.ChosenContinents01[(int)ContinentID])
                                    {
                                        if (!HideInfo)
                                            RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTEDCONTINENT, RK_MESSAGE_TYPE.Warning);
                                        Debug.Log("You can not select an already selected Continent");
                                        return false;
                                    }

                                    //Already selected?
                                    if (PlayerID == GameMatchStatus.ChosenContinents01[(int)ContinentID] || PlayerID == GameMatchStatus.ChosenContinents02[(int)ContinentID])
                                    {
                                        if (!HideInfo)
                                            RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_YOUSELECTEDCONTINENT, RK_MESSAGE_TYPE.Warning);
                                        Debug.Log("You have already selected this Continent");
                                        return false;
                                    }

                                    //Other continents selected?
                                    if (continentSelectedNum > 0)
                                    {
                                        if (!HideInfo)
                                            RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTED, RK_MESSAGE_TYPE.Warning);
                                        Debug.Log("You have already choosen 1 Continent");
                                        return false;
                                    }

                                } break;

                            case RK_SETUPPHASE.TerritoryChoiceBackward:
                                {
                                    //Not available?
                                    if (Pos == 1)
                                    {
                                        if (RK_PLAYER_ID.Unknown != GameMatchStatus.ChosenContinents01[(int)ContinentID])
                                        {
                                            if (!HideInfo)
                                                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTEDCONTINENT, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You can not select an already selected Continent");
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        if (RK_PLAYER_ID.Unknown != GameMatchStatus.ChosenContinents02[(int)ContinentID])
                                        {
                                            if (!HideInfo)
                                                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTEDCONTINENT, RK_MESSAGE_TYPE.Warning);
                                            Debug.Log("You can not select an already selected Continent");
                                            return false;
                                        }
                                    }
                                    

                                    //Already selected?
                                    if (PlayerID == GameMatchStatus.ChosenContinents01[(int)ContinentID] || PlayerID == GameMatchStatus.ChosenContinents02[(int)ContinentID])
                                    {
                                        if (!HideInfo)
                                            RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTED, RK_MESSAGE_TYPE.Warning);
                                        Debug.Log("You have already selected this Continent");
                                        return false;
                                    }

                                    //Other continents selected?
                                    if (continentSelectedNum > 1)
                                    {
                                        if (!HideInfo)
                                            RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTED, RK_MESSAGE_TYPE.Warning);
                                        Debug.Log("You have already choosen your Continents");
                                        return false;
                                    }

                                    //Continent already selected by others?
                                    if (IsContinentUnassigned(ContinentID))
                                    {
                                        return true;
                                    }//Selecting a continent not yet selected by other

                                    //Are there any available continents?
                                    if (IsAnyContinentUnassigned())
                                    {
                                        if (!HideInfo)
                                            RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_SELECTEDUNSELECTEDCONTINENT, RK_MESSAGE_TYPE.Warning);
                                        Debug.Log("You have to choose one of the unselected Continents");
                                        return false;
                                    }

                                } break;

                            default:
                                return false;
                        }//End SetupPhase State Machine
                        return true;
                    }//End PlayerNum = 4 or 5
            }

            // Player counts other than 2 to 5 reject every continent.
            return false;
        }

        /// <summary>
        /// Tries up to 2000 random continent and slot names, passing each to
        /// AssignPlayerToContinent with HideInfo set so rejected tries show no warnings. It returns
        /// at the first valid one. If every try fails it posts a message and returns false; the
        /// setup states ignore this result.
        /// </summary>
        public bool AssignPlayerToRandomContinent(RK_PLAYER_ID PlayerID, int ChoicePos, RK_SETUPPHASE CheckSetupPhase)
        {
            int rnd;

            string ContinentName;
            int cnt = 2000; //Just to avoid an endless loop

            while (cnt-- > 0)
            {
                //select random continent: RKUI_Europe01/RKUI_Europe02
                rnd = Random.Range(0, 6);

                // Slot 01 is used for first choices and for 2 or 3 players. Slot 02 can only come
                // up going backward with 4 or 5 players.
                if (ChoicePos == 1 || GameMatchStatus.PlayersNum == 2 || GameMatchStatus.PlayersNum == 3)
                {
                    // The name is the continent's tag prefix plus the slot suffix. It must equal
                    // one of the literal names in AssignPlayerToContinent, or that call rejects it
                    // as invalid.
                    ContinentName = RK_Territory.GetContinentTagNameByID((RK_CONTINENT_ID)rnd) + "01";
                }
                else
                {
                    // Random.Range(1, 3) returns 1 or 2, so either slot is chosen with even odds.
                    if (Random.Range(1, 3) == 1)
                    {
                        ContinentName = RK_Territory.GetContinentTagNameByID((RK_CONTINENT_ID)rnd) + "01";
                    }
                    else
                    {
                        ContinentName = RK_Territory.GetContinentTagNameByID((RK_CONTINENT_ID)rnd) + "02";
                    }
                }

                if (AssignPlayerToContinent(PlayerID, ContinentName, true, CheckSetupPhase))
                {
                    return true;
                }
            }

            RK_MessageManager.Instance.AddMessage("Continent Randomizer Failed. Game Match should be stopped", RK_MESSAGE_TYPE.Info);
            return false;
        }
        
        /// <summary>
        /// Maps a continent object name such as RKUI_Europe02 to a continent and slot by exact
        /// string compare, checks it with IsValidContinent, writes it into the local
        /// ChosenContinents arrays, and returns true. An unmatched name logs and returns false
        /// before any check.
        /// </summary>
        public bool AssignPlayerToContinent(RK_PLAYER_ID PlayerID, string ContinentName, bool HideInfo, RK_SETUPPHASE CheckSetupPhase)
        {
            int ContinentPos = 0;
            RK_CONTINENT_ID ContinentID = RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID;

            if (ContinentName == "RKUI_Europe01")
            {
                ContinentID = RK_CONTINENT_ID.Europe;
                ContinentPos = 1;
            }
            if (ContinentName == "RKUI_Europe02")
            {
                ContinentID = RK_CONTINENT_ID.Europe;
                ContinentPos = 2;
            }
            if (ContinentName == "RKUI_Africa01")
            {
                ContinentID = RK_CONTINENT_ID.Africa;
                ContinentPos = 1;
            }
            if (ContinentName == "RKUI_Africa02")
            {
                ContinentID = RK_CONTINENT_ID.Africa;
                ContinentPos = 2;
            }
            if (ContinentName == "RKUI_Asia01")
            {
                ContinentID = RK_CONTINENT_ID.Asia;
                ContinentPos = 1;
            }
            if (ContinentName == "RKUI_Asia02")
            {
                ContinentID = RK_CONTINENT_ID.Asia;
                ContinentPos = 2;
            }
            if (ContinentName == "RKUI_NorthAmerica01")
            {
                ContinentID = RK_CONTINENT_ID.NorthAmerica;
                ContinentPos = 1;
            }
            if (ContinentName == "RKUI_NorthAmerica02")
            {
                ContinentID = RK_CONTINENT_ID.NorthAmerica;
                ContinentPos = 2;
            }
            if (ContinentName == "RKUI_SouthAmerica01")
            {
                ContinentID = RK_CONTINENT_ID.SouthAmerica;
                ContinentPos = 1;
            }
            if (ContinentName == "RKUI_SouthAmerica02")
            {
                ContinentID = RK_CONTINENT_ID.SouthAmerica;
                ContinentPos = 2;
            }
            if (ContinentName == "RKUI_Oceania01")
            {
                ContinentID = RK_CONTINENT_ID.Oceania;
                ContinentPos = 1;
            }
            if (ContinentName == "RKUI_Oceania02")
            {
                ContinentID = RK_CONTINENT_ID.Oceania;
                ContinentPos = 2;
            }


            // RK_INVALID_CONTINENT_ID is still set only when no literal above matched.
            if (RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID == ContinentID)
            {
                Debug.Log("Continent invalid");
                return false;
            }

            if (!IsValidContinent(PlayerID, ContinentID, ContinentPos, HideInfo, CheckSetupPhase))
                return false;


            // The local write goes through the same method that applies picks without any
            // validation, so this client's arrays change even if queuing fails.
            SynchAssignPlayerToContinent(PlayerID, ContinentID, ContinentPos);

            // The continent action is queued only when the multiplayer type is not Local.
            if (GameMatchStatus.MultiplayerType != RK_MULTIPLAYER_TYPE.Local)
            {
                //Synch other clients, if any
                RK_SynchAction action = new RK_SynchAction();
                action.SynchActionID = RK_SYNCHACTION_ID.RK_SA_CHOOSECONTINENT;
                action.ContinentID = ContinentID;
                action.PlayerID = PlayerID;
                action.Position = ContinentPos;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(action);
            }


            return true;
        }

        /// <summary>
        /// Writes the player into the slot without any check. Position 1 selects ChosenContinents01
        /// and any other value selects ChosenContinents02, overwriting an existing owner. It always
        /// returns true.
        /// </summary>
        public bool SynchAssignPlayerToContinent(RK_PLAYER_ID PlayerID, RK_CONTINENT_ID ContinentID, int Position)
        {
            if (1 == Position)
            {
                GameMatchStatus.ChosenContinents01[(int)ContinentID] = PlayerID;
            }
            else
            {
                GameMatchStatus.ChosenContinents02[(int)ContinentID] = PlayerID;
            }

            return true;
        }

        /// <summary>
        /// Spends one AllowedTrade to give the player one unit of the chosen material. Example: a
        /// player with AllowedTrade 2 can pick twice; a third pick is refused with a warning.
        /// Unknown material returns false without a message.
        /// </summary>
        public bool AssignMaterialToPlayerOnTradeWithChina(RK_CONTINENT_ID ContinentID, RK_MATERIALS_ID MaterialID, RK_PLAYER_ID PlayerID, bool SynchClients)
        {
            if (RK_MATERIALS_ID.Unknown == MaterialID)
                return false;

            RK_Player sp = GetPlayerByID(PlayerID);
            if (sp.AllowedTrade <= 0)
            {
                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_CANTSELECTMATERIAL, RK_MESSAGE_TYPE.Warning);
                Debug.Log("You can't choose any other raw material");
                return false;
            }

            // The count drops before the material is added, and there is no way to undo it if
            // AddMaterial fails.
            sp.AllowedTrade--;
            sp.AddMaterial(MaterialID);

            if (SynchClients == true)
            {
                RK_SynchAction synchActionToSend = new RK_SynchAction();
                synchActionToSend.SynchActionID = RK_SYNCHACTION_ID.RK_SA_ASSIGNMATERIALETOPLAYERONTRADEWITHCHINA;
                synchActionToSend.MaterialID = MaterialID;
                synchActionToSend.PlayerID = PlayerID;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(synchActionToSend);
            }

            return true;
        }


        /// <summary>
        /// Gives an unowned territory to the player. It refuses a territory that already has an
        /// owner, or one on a continent where the player holds neither slot. Per-phase caps and
        /// adjacency come from IsValidTerritory; only then is ParentID set and, if asked, the
        /// change queued for other clients.
        /// </summary>
        public bool AssignPlayerToTerritory(RK_PLAYER_ID PlayerID, RK_TERRITORY_ID TerritoryID, bool SynchClients)
        {
            RK_Territory sTerritory = Map.GetTerritoryByID(TerritoryID);
            if (RK_PLAYER_ID.Unknown != sTerritory.ParentID)
            {
                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_ALREADYSELECTEDTERRITORY, RK_MESSAGE_TYPE.Warning);
                Debug.Log("Territory already selected");
                return false;
            }

            //Get ContinentID
            RK_CONTINENT_ID ContinentID = sTerritory.ContinentID;
            // The player must hold slot 01 or slot 02 of the territory's continent; otherwise the
            // pick is refused before the cap and neighbour checks.
            if ((PlayerID != GameMatchStatus.ChosenContinents01[(int)ContinentID]) && (PlayerID != GameMatchStatus.ChosenContinents02[(int)ContinentID]))
            {
                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_HAVENTSELECTEDCONTINENT, RK_MESSAGE_TYPE.Warning);
                Debug.Log("You have not selected this Continent");
                return false;
            }

            if (!IsValidTerritory(PlayerID, ContinentID, sTerritory.ID))
                return false;

            // Ownership is written only after every check has passed, so a refused pick leaves the
            // territory unowned.
            sTerritory.ParentID = PlayerID;
            Debug.Log("Assigned Player " + PlayerID.ToString() + " To Territory ID " + TerritoryID.ToString() + " Name " + sTerritory.Name);

            if (SynchClients == true)
            {
                RK_SynchAction synchActionToSend = new RK_SynchAction();
                synchActionToSend.SynchActionID = RK_SYNCHACTION_ID.RK_SA_ASSIGNPLAYERTOTERRITORY;
                synchActionToSend.TerritoryID = sTerritory.ID;
                synchActionToSend.PlayerID = PlayerID;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(synchActionToSend);
            }
            return true;
        }
        #endregion

        #region "Internal Functions"
        public void OnPointerDown(PointerEventData eventData)
        {

        }

        /// <summary>
        /// Handles a click by the tag of the object under the pointer: continent, one of the six
        /// material tags, or territory. RV stays Unknown if no tag matches or a branch takes no
        /// action. When RK_Multiplayer.CanDo(false) is false, each branch returns ActionSucceded
        /// without changing anything.
        /// </summary>
        public RK_RV OnPointerUp(PointerEventData eventData, RK_InputEventData InputEventData, RK_OutputEventData OutputEventData)
        {
            RK_RV RV = RK_RV.Unknown;

            //CONTINENT
            if ((eventData.pointerCurrentRaycast.gameObject.tag == "RK_TagContinent"))
            {

                if (RK_Multiplayer.Instance.CanDo(false))
                {
                        // In advanced setup, continents are assigned at random, so clicking one is
                        // always answered with Wrong.
                        if (m_GameMatchStatus.AdvancedSetup)
                        {
                            RV = RK_RV.Wrong;
                        }//End Advanced Setup
                        else
                        {
                            // The clicked GameObject's name is used as the continent name, so
                            // scene object names must match the literals in
                            // AssignPlayerToContinent.
                            if (AssignPlayerToContinent(m_GameMatchStatus.CurrentPlayerID, eventData.pointerCurrentRaycast.gameObject.name, false, GameMatchStatus.CurrentSetupPhase))
                            {
                                RV = RK_RV.ActionSucceded;
                            }
                            else
                            {
                                RV = RK_RV.Wrong;
                            }
                        }//End Advanced Setup
                }//End Multiplayer
                else
                {
                    RV = RK_RV.ActionSucceded;
                }

                OutputEventData.GenericStringOuput = "Continent";
            }
            //End Continent

            //MATERIAL
            if ((eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_Europe" || eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_Africa" || eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_Asia" || eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_NorthAmerica" || eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_SouthAmerica" || eventData.pointerCurrentRaycast.gameObject.tag == "RK_Materials_Oceania"))
            {

                if ( RK_Multiplayer.Instance.CanDo(false))
                {
                        // The continent comes from the material's tag and the material from the
                        // object's name.
                        RK_CONTINENT_ID Continent = RK_Material.GetContinentIDByTag(eventData.pointerCurrentRaycast.gameObject.tag);
                        RK_MATERIALS_ID Material = RK_Material.GetIDByName(eventData.pointerCurrentRaycast.gameObject.name);

                        // Outside the TradingChina state, material clicks change nothing and RV
                        // stays Unknown.
                        if (m_GameMatchState == RK_GAMEMATCH_STATEMACHINE_STATE.TradingChina)
                        {
                            if (AssignMaterialToPlayerOnTradeWithChina(Continent, Material, m_GameMatchStatus.CurrentPlayerID, true))
                            {
                                RV = RK_RV.ActionSucceded;
                            }
                            else
                            {
                                RV = RK_RV.Wrong;
                            }
                        }
                }//End Multiplayer
                else
                {
                    RV = RK_RV.ActionSucceded;
                }

                // Material clicks report the same label as continent clicks.
                OutputEventData.GenericStringOuput = "Continent";

            }
            //END MATERIAL

            //TERRITORY
            if (eventData.pointerCurrentRaycast.gameObject.tag == "RK_TagTerritory")
            {
                // The territory is identified by the colour sampled at the click point; a colour
                // that maps to no territory returns Wrong at once.
                RK_TERRITORY_ID TerritoryID = m_Map.GetTerritoryByColor(InputEventData.PickedEntityColor);
                if (RK_TERRITORY_ID.RK_INVALID_TERRITORY_ID == TerritoryID)
                {
                    OutputEventData.GenericStringOuput = "Empty Territory";
                    RV = RK_RV.Wrong;
                    return RV;

                }
                // China is never selectable, so the click is answered with Wrong and nothing is
                // assigned.
                if (TerritoryID == RK_TERRITORY_ID.China)
                {
                    OutputEventData.GenericStringOuput = "China";
                    RV = RK_RV.Wrong;
                    return RV;

                }

                // This lookup is used by the Reinforcement ownership check below.
                RK_Territory TerritorySelected = m_Map.GetTerritoryByID(TerritoryID);
                if (RK_Multiplayer.Instance.CanDo(false))
                {
                        switch (m_GameMatchStatus.CurrentMatchStatus)
                        {
                            case RK_MATCHSTATUS.Idle: break;

                            case RK_MATCHSTATUS.Running:
                                {
                                    switch (m_GameMatchStatus.CurrentPhase)
                                    {
                                        case RK_MATCHPHASE.Idle: break;
                                        case RK_MATCHPHASE.Setup:
                                            {
                                                switch (m_GameMatchStatus.CurrentSetupPhase)
                                                {
                                                    case RK_SETUPPHASE.TerritoryChoiceForward:
                                                        {
                                                            // A territory pick first claims the territory, then
                                                            // grants its material and places one asset. If
                                                            // placing the asset fails, the territory and
                                                            // material stay assigned but the result is Wrong.
                                                            if (AssignPlayerToTerritory(m_GameMatchStatus.CurrentPlayerID, TerritoryID, true))                                                    
                                                            {
                                                                GetCurrentPlayer().AddMaterialByTerritory(TerritoryID, true);
                                                                if (GetCurrentPlayer().AddAssetToTerritory(Map.GetTerritoryByID(TerritoryID), 1, true))
                                                                {
                                                                    RV = RK_RV.ActionSucceded;
                                                                }
                                                                else
                                                                {
                                                                    RV = RK_RV.Wrong;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                RV = RK_RV.Wrong;
                                                            }
                                                        } break;
                                                    case RK_SETUPPHASE.TerritoryChoiceBackward:
                                                        {
                                                            if (AssignPlayerToTerritory(m_GameMatchStatus.CurrentPlayerID, TerritoryID, true))
                                                            {
                                                                GetCurrentPlayer().AddMaterialByTerritory(TerritoryID, true);
                                                                if (GetCurrentPlayer().AddAssetToTerritory(Map.GetTerritoryByID(TerritoryID), 1, true))
                                                                {
                                                                    RV = RK_RV.ActionSucceded;
                                                                }
                                                                else
                                                                {
                                                                    RV = RK_RV.Wrong;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                RV = RK_RV.Wrong;
                                                            }
                                                        } break;
                                                    case RK_SETUPPHASE.ReinforcementForward:
                                                        {
                                                            // In setup placement no ownership check is made
                                                            // here, unlike the Reinforcement phase below. The
                                                            // asset counter drops only when AddAssetToTerritory
                                                            // returns true.
                                                            if (GetCurrentPlayer().TotAssetsToPLace > 0)
                                                            {
                                                                if (GetCurrentPlayer().AddAssetToTerritory(Map.GetTerritoryByID(TerritoryID), 1, true))
                                                                {
                                                                    GetCurrentPlayer().TotAssetsToPLace--;
                                                                    RV = RK_RV.ActionSucceded;
                                                                }
                                                                else
                                                                {
                                                                    RV = RK_RV.ActionFailed;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_CANTPLACEASSET, RK_MESSAGE_TYPE.Warning);
                                                                Debug.Log("No other asset to place for current player");
                                                                RV = RK_RV.Wrong;
                                                            }
                                                        } break;

                                                    case RK_SETUPPHASE.ReinforcementBackward:
                                                        {
                                                            // Works the same as ReinforcementForward: the
                                                            // counter drops only on a successful placement.
                                                            if (GetCurrentPlayer().TotAssetsToPLace > 0)
                                                            {
                                                                if (GetCurrentPlayer().AddAssetToTerritory(Map.GetTerritoryByID(TerritoryID), 1, true))
                                                                {
                                                                    GetCurrentPlayer().TotAssetsToPLace--;
                                                                    RV = RK_RV.ActionSucceded;
                                                                }
                                                                else
                                                                {
                                                                    RV = RK_RV.ActionFailed;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_CANTPLACEASSET, RK_MESSAGE_TYPE.Warning);
                                                                Debug.Log("No other asset to place for current player");
                                                                RV = RK_RV.Wrong;
                                                            }
                                                        } break;
                                                    default: break;
                                                }//End SetupPhase State Machine
                                            } break;
                                        // In a normal Reinforcement phase the territory must
                                        // belong to the current player before any asset is placed.
                                        case RK_MATCHPHASE.Reinforcement:
                                            {
                                                //Check if the territory belongs to the current player
                                                if (TerritorySelected.ParentID != GetCurrentPlayer().ID)
                                                {
                                                    RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_NOTTHEOWNER, RK_MESSAGE_TYPE.Warning);
                                                    Debug.Log("Current player doesn't own this territory: " + TerritorySelected.Name);
                                                    RV = RK_RV.Wrong;
                                                }
                                                else
                                                {
                                                    if (GetCurrentPlayer().TotAssetsToPLace > 0)
                                                    {
                                                        if (GetCurrentPlayer().AddAssetToTerritory(Map.GetTerritoryByID(TerritoryID), 1, true))
                                                        {
                                                            GetCurrentPlayer().TotAssetsToPLace--;
                                                            RV = RK_RV.ActionSucceded;
                                                        }
                                                        else
                                                        {
                                                            RV = RK_RV.ActionFailed;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        RK_MessageManager.Instance.AddMessage(ScriptLocalization.WM_CANTPLACEASSET, RK_MESSAGE_TYPE.Warning);
                                                        Debug.Log("No other asset to place for current player");
                                                        RV = RK_RV.Wrong;
                                                    }
                                                }
                                            } break;
                                        case RK_MATCHPHASE.Action:
                                            {
                                                // In the Action phase the click is handed to the
                                                // current player's ManageAction with the selected
                                                // territory, and its result decides the return
                                                // value.
                                                if (GetCurrentPlayer().ManageAction(Map.GetTerritoryByID(TerritoryID), true))                                                  
                                                {
                                                    RV = RK_RV.ActionSucceded;
                                                }
                                                else
                                                {
                                                    RV = RK_RV.ActionFailed;
                                                }
                                            } break;


                                        default: break;
                                    }//End MatchPhase State Machine
                                } break;
                            default: break;
                        }//End MatchStatus State Machine
                }//End Multiplayer
                else
                {
                    RV = RK_RV.ActionSucceded;
                }

                // Reports the territory's name whether or not the action succeeded.
                OutputEventData.GenericStringOuput = RK_Territory.GetTerritoryName(TerritoryID);
            }
            //End Territory

            return RV;
        }
        #endregion

    }

}
