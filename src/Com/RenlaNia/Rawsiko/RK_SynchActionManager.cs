/*
 * Carries queued game actions between Photon clients through the PUN serialization callback. On
 * the owning client, a serialization pass takes the oldest action from RK_SynchActionsDispatcher's
 * send list. It writes a running counter, the action ID and the fields that ID needs, then removes
 * the action from that list. On other clients the same callback reads the values back in the same
 * sequence into a new RK_SynchAction. It hands that action to the dispatcher's manage list unless
 * its counter value was already seen. Writer and reader must keep identical field order and types
 * for every action ID.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections.Generic;



namespace Com.RenlaNia.Rawsiko
{
    public class RK_SynchActionManager : MonoBehaviourPunCallbacks, IPunObservable
    {
        #region Public Fields

        /// <summary>
        /// Set in Awake only when this photon view belongs to the local client; being static, a
        /// later owned instance replaces it.
        /// </summary>
        [Tooltip("The local player instance. Use this to know if the local player is represented in the Scene")]
        public static GameObject _LocalSynchActionInstance;

        #endregion


        #region Private Serializable Fields

        #endregion

        #region Private Fields
        /// <summary>
        /// Sequence value written ahead of each sent action; it starts at 1 and the writer
        /// post-increments it, so the first action carries 1, the next 2, and so on.
        /// </summary>
        private int m_ForceDataChange = 1;
        /// <summary>
        /// Counter values already accepted from remote senders, checked by the reader so a packet
        /// whose counter was seen before is not queued again.
        /// </summary>
        private List<int> m_AlreadyAddToManage;
        /// <summary>
        /// Number of incoming packets dropped as repeats, exposed through AlreadyReceavedCount.
        /// </summary>
        private int m_AlreadyReceavedCount;


        #endregion

        #region Awake & Start

        void Awake()
        {
            // Only the owning client records this object as the local instance.
            if (photonView.IsMine)
            {
                _LocalSynchActionInstance = gameObject;
            }
            // Keeps the object, and with it this serialization link, alive across scene loads.
            DontDestroyOnLoad(gameObject);

            m_ForceDataChange = 1;
            m_AlreadyAddToManage = new List<int>();
            m_AlreadyReceavedCount = 0;
        }
        void Start()
        {
            // Start sets the counter back to 1, so numbering begins at 1 for the first action sent
            // after Start.
            m_ForceDataChange = 1;
        }
        #endregion

        #region Update
        void Update()
        {
            if (photonView.IsMine)
            {
                ProcessInputs();
            }
        }
        void ProcessInputs()
        {
        }
        #endregion

        #region Photon Callbacks
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // PUN calls this with IsWriting true on the owner and false on receivers; both
            // branches must step through the values in the same sequence or every later cast reads
            // the wrong value.
            if (stream.IsWriting)
            {
                // Get first action to send
                RK_SynchAction ActionToSend = RK_SynchActionsDispatcher.Instance.GetFirstSynchActionToSend();

                // Nothing is written when the send list is empty or the dispatcher is in
                // post-manage mode, since GetFirstSynchActionToSend returns null then.
                if (ActionToSend != null)
                {
                    Debug.Log(" OnPhotonSerializeView Writing: " + ActionToSend.SynchActionID.ToString());

                    // Insert a Dummy data to force data change
                    stream.SendNext(m_ForceDataChange++);

                    // Send Action Common Fields
                    stream.SendNext((int)(ActionToSend.SynchActionID));

                    // Send Action Specific Fields
                    switch (ActionToSend.SynchActionID)
                    {
                        // Match setup: eight status values, then the player count, then seven
                        // values per player; the count tells the reader how many player records
                        // follow. For 4 players that is 8 + 1 + 28 = 37 values after the ID.
                        case RK_SYNCHACTION_ID.RK_SA_SYNCHGAMEMATCH:

                            // Send Synch Game Match
                            stream.SendNext(ActionToSend.GameMatchStatus_Name);
                            stream.SendNext(ActionToSend.GameMatchStatus_TotTurnNum);
                            stream.SendNext(ActionToSend.GameMatchStatus_AdvancedSetup);
                            stream.SendNext(ActionToSend.GameMatchStatus_TradeWithChina);
                            stream.SendNext(ActionToSend.GameMatchStatus_MonopolyStranglehold);
                            stream.SendNext(ActionToSend.GameMatchStatus_PhasesTogether);
                            stream.SendNext((int)(ActionToSend.GameMatchStatus_MultiplayerType));
                            stream.SendNext((int)ActionToSend.GameMatchStatus_FirstPlayerID);

                            stream.SendNext(ActionToSend.GamaMatch_Players.Count);
                            for (int idx = 0; idx < ActionToSend.GamaMatch_Players.Count; idx++)
                            {
                                RK_SynchPlayer Player = ActionToSend.GamaMatch_Players[idx];

                                stream.SendNext(Player.PlayerName);
                                stream.SendNext(Player.PlayerID);
                                stream.SendNext(Player.PhotonPlayerID);
                                stream.SendNext(Player.AvatarID);
                                stream.SendNext(Player.IsMaster);
                                stream.SendNext(Player.IsLocal);
                                stream.SendNext(Player.ObjectiveID);
                            }

                            break;

                        // Attack outcome: three dice slots, striker value then defender value for
                        // each, six ints in all.
                        case RK_SYNCHACTION_ID.RK_SA_MANAGEATTACKAFTER:

                            // Send Dices result
                            for (int idxDice = 0; idxDice < 3; idxDice++)
                            {
                                stream.SendNext(ActionToSend.GetStrikerkDicesRes(idxDice));
                                stream.SendNext(ActionToSend.GetDefenderkDicesRes(idxDice));
                            }

                            break;

                        // Chat: the sending player's ID and the message text.
                        case RK_SYNCHACTION_ID.RK_SA_ADDMSGTOCHAT:
                            stream.SendNext((int)(ActionToSend.PlayerID));
                            stream.SendNext(ActionToSend.ChatMsg);
                            break;

                        // Every other action ID shares this six-value layout, so an ID with
                        // different fields needs its own case on both the writing and reading
                        // side.
                        default:
                            stream.SendNext((int)(ActionToSend.PlayerID));
                            stream.SendNext((int)(ActionToSend.ContinentID));
                            stream.SendNext((int)(ActionToSend.TerritoryID));
                            stream.SendNext((int)(ActionToSend.MaterialID));
                            // Position and Assets are sent uncast while the reader unboxes them as
                            // int, so they must be int values here.
                            stream.SendNext(ActionToSend.Position);
                            stream.SendNext(ActionToSend.Assets);
                            break;
                    }


                    // Remove first action in synch queue
                    RK_SynchActionsDispatcher.Instance.RemoveFirstSynchActionToSend();

                }

            }
            else
            {
                // Each received packet builds a fresh action; it is queued for handling only if
                // its counter value is new.
                RK_SynchAction ActionToManage = new RK_SynchAction();

                // Get Dummy data ForceChange
                int LocalForceDataChange = (int)stream.ReceiveNext();

                // Get Action Common Fields
                ActionToManage.SynchActionID = (RK_SYNCHACTION_ID)((int)stream.ReceiveNext());

                // Get Action Specific Fields
                switch (ActionToManage.SynchActionID)
                {
                    // Reads back the match-setup layout; enum values arrive as int and are cast
                    // back to their enum types.
                    case RK_SYNCHACTION_ID.RK_SA_SYNCHGAMEMATCH:
                        ActionToManage.GameMatchStatus_Name = (string)stream.ReceiveNext();
                        ActionToManage.GameMatchStatus_TotTurnNum = (int)stream.ReceiveNext();
                        ActionToManage.GameMatchStatus_AdvancedSetup = (bool)stream.ReceiveNext();
                        ActionToManage.GameMatchStatus_TradeWithChina = (bool)stream.ReceiveNext();
                        ActionToManage.GameMatchStatus_MonopolyStranglehold = (bool)stream.ReceiveNext();
                        ActionToManage.GameMatchStatus_PhasesTogether = (bool)stream.ReceiveNext();
                        ActionToManage.GameMatchStatus_MultiplayerType = (RK_MULTIPLAYER_TYPE)((int)stream.ReceiveNext());
                        ActionToManage.GameMatchStatus_FirstPlayerID = (RK_PLAYER_ID)((int)stream.ReceiveNext());


                        int totPlayers = (int)stream.ReceiveNext();
                        // Empties any entries the new action's player list may hold, so it ends
                        // with exactly totPlayers received records.
                        ActionToManage.GamaMatch_Players.Clear();
                        for (int idx=0; idx< totPlayers; idx++)
                        {
                            RK_SynchPlayer Player = new RK_SynchPlayer();
                            Player.PlayerName = (string)stream.ReceiveNext();
                            Player.PlayerID = (int)stream.ReceiveNext();
                            Player.PhotonPlayerID = (int)stream.ReceiveNext();
                            Player.AvatarID = (int)stream.ReceiveNext();
                            Player.IsMaster = (bool)stream.ReceiveNext();
                            Player.IsLocal = (bool)stream.ReceiveNext();
                            Player.ObjectiveID = (int)stream.ReceiveNext();

                            ActionToManage.GamaMatch_Players.Add(Player);
                        }
                        break;

                    // Six ints, striker and defender alternating for dice slots 0 to 2, matching
                    // the writer.
                    case RK_SYNCHACTION_ID.RK_SA_MANAGEATTACKAFTER:

                        // Get Dices Result
                        for (int idxDice = 0; idxDice < 3; idxDice++)
                        {
                            ActionToManage.SetStrikerkDicesRes(idxDice, (int)stream.ReceiveNext());
                            ActionToManage.SetDefenderkDicesRes(idxDice, (int)stream.ReceiveNext());
                        }

                        break;

                    case RK_SYNCHACTION_ID.RK_SA_ADDMSGTOCHAT:
                        ActionToManage.PlayerID = (RK_PLAYER_ID)((int)stream.ReceiveNext());
                        ActionToManage.ChatMsg = (string)stream.ReceiveNext();
                        break;

                    // Mirror of the writer's default layout.
                    default:
                        ActionToManage.PlayerID = (RK_PLAYER_ID)((int)stream.ReceiveNext());
                        ActionToManage.ContinentID = (RK_CONTINENT_ID)((int)stream.ReceiveNext());
                        ActionToManage.TerritoryID = (RK_TERRITORY_ID)((int)stream.ReceiveNext());
                        ActionToManage.MaterialID = (RK_MATERIALS_ID)((int)stream.ReceiveNext());
                        ActionToManage.Position = (int)stream.ReceiveNext();
                        ActionToManage.Assets = (int)stream.ReceiveNext();
                        break;
                }

                // Add Action to queue, only if the same packet was not already received
                if (IsAlreadyPresent(LocalForceDataChange) == false)
                {
                    // The whole packet has been read before this point, so a repeat is consumed
                    // and then discarded. Example: if a packet carrying counter 5 arrives twice,
                    // the first is queued and 5 recorded; the second finds 5 and is dropped.
                    RK_SynchActionsDispatcher.Instance.AddSynchActionToManage(ActionToManage);

                    Debug.Log("         OnPhotonSerializeView Reading: " + ActionToManage.SynchActionID.ToString());

                    // Recorded after queuing, so any later packet with the same counter value is
                    // skipped.
                    AddToAlreadyReaceved(LocalForceDataChange);
                }
            }
        }
        #endregion


        #region Private Functions

        /// <summary>
        /// Scans accepted counter values from newest to oldest; on a match it bumps the
        /// skipped-packet count and returns true, otherwise false. An empty list returns false.
        /// </summary>
        private bool IsAlreadyPresent(int DummyForceDataChange)
        {
            for (int i = m_AlreadyAddToManage.Count - 1; i >= 0; i-- )
            {
                if (m_AlreadyAddToManage[i] == DummyForceDataChange)
                {
                    m_AlreadyReceavedCount++;
                    Debug.Log("Skipped Data Packet");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Records an accepted counter value for later IsAlreadyPresent checks.
        /// </summary>
        private void AddToAlreadyReaceved(int DummyForceDataChange)
        {
            m_AlreadyAddToManage.Add(DummyForceDataChange);
            Debug.Log("Receaved data packet " + DummyForceDataChange);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Count of received packets that IsAlreadyPresent rejected as repeats.
        /// </summary>
        public int AlreadyReceavedCount
        {
            get { return m_AlreadyReceavedCount; }
        }

        #endregion
    }
}
