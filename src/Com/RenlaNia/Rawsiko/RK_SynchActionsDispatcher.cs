/*
 * Holds two FIFO lists of RK_SynchAction behind a scene singleton: actions waiting to go to other
 * clients, and received actions waiting to be handled. Producers append with AddSynchActionToSend
 * or AddSynchActionToManage. Consumers peek with the matching GetFirst method and, once finished,
 * call the matching RemoveFirst, so an action stays at the head until explicitly removed. Each
 * list has its own lock object for its add, peek and remove steps, and a running total of every
 * action ever added to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Com.RenlaNia.Rawsiko
{
    public class RK_SynchActionsDispatcher : MonoBehaviour
    {
        #region Public Properties
        #endregion

        #region Private Properties
        /// <summary>
        /// Separate lock objects let the send and manage lists be used independently of each other.
        /// </summary>
        private readonly object _lockToSendQueue = new object();
        private readonly object _lockToManageQueue = new object();
        #endregion

        #region Private Fields
        private List<RK_SynchAction> m_SynchActionToSendQueue;
        private List<RK_SynchAction> m_SynchActionToManageQueue;        
        /// <summary>
        /// Incremented on each add to the send list, not on transmission, so it counts queued
        /// actions.
        /// </summary>
        private int m_TotSentSynchActions;
        /// <summary>
        /// Incremented on each add to the manage list.
        /// </summary>
        private int m_TotManagedSynchActions;
        /// <summary>
        /// When true, GetFirstSynchActionToSend returns null, so nothing is handed out for sending
        /// while adds still accumulate in the list.
        /// </summary>
        private bool m_PostManageMode;
        private static RK_SynchActionsDispatcher _instance;
        public static RK_SynchActionsDispatcher Instance { get { return _instance; } }
        #endregion

        #region Awake & Start Methods
        void Awake()
        {
            Debug.Log("RK_SynchActionsDispatcher Awake is called");
 
            // A second dispatcher destroys its own GameObject and returns before touching the
            // static instance, leaving the first one in place.
            if ((_instance != null) && (_instance != this))
            {
                Destroy(gameObject);
                return;
            }

            _instance = this;

            // Ready in Awake, so others may queue actions from their own Awake or Start.
            m_SynchActionToSendQueue = new List<RK_SynchAction>();
            m_SynchActionToManageQueue = new List<RK_SynchAction>();
            m_TotSentSynchActions = 0;
            m_TotManagedSynchActions = 0;
            m_PostManageMode = false;
        }
        #endregion

        #region Update Methods
        void Update()
        {

        }
        #endregion

        #region Private Methods
        #endregion

        #region Public Methods

        public bool PostManageMode { get { return m_PostManageMode; } set { m_PostManageMode = value; } }
        public int SynchActionsToSendNum { get { return m_SynchActionToSendQueue.Count; } }
        public int SynchActionsToManageNum { get { return m_SynchActionToManageQueue.Count; } }
        public int TotSentSynchActions { get { return m_TotSentSynchActions; } }
        public int TotManagedSynchActions { get { return m_TotManagedSynchActions; } }

        // Handle Queue Send
        public void AddSynchActionToSend(RK_SynchAction ActionToSend)
        {
            Debug.Log("     RK_SynchActionsDispatcher - Calling AddSynchActionToSend..." + ActionToSend.SynchActionID.ToString());

            lock (_lockToSendQueue)
            {
                m_SynchActionToSendQueue.Add(ActionToSend);
                m_TotSentSynchActions++;

                // Debug only
                if (m_SynchActionToSendQueue.Count > 1)
                {
                    Debug.Log("     RK_SynchActionsDispatcher -  SynchActionToSendQueue Items Count = " + m_SynchActionToSendQueue.Count);
                }
            }
        }

        // Handle Queue Manage
        public void AddSynchActionToManage(RK_SynchAction ActionToManage)
        {
            Debug.Log("     RK_SynchActionsDispatcher - Calling AddSynchActionToManage... " + ActionToManage.SynchActionID.ToString());

            lock (_lockToManageQueue)
            {
                m_SynchActionToManageQueue.Add(ActionToManage);
                m_TotManagedSynchActions++;

                // Debug only
                if (m_SynchActionToManageQueue.Count > 1)
                {
                    Debug.Log("     RK_SynchActionsDispatcher -  SynchActionToManageQueue Items Count = " + m_SynchActionToManageQueue.Count);
                }
            }
        }

        /// <summary>
        /// Call only after GetFirstSynchActionToSend returned an action; List.RemoveAt(0) on an
        /// empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveFirstSynchActionToSend()
        {
            Debug.Log("     RK_SynchActionsDispatcher - Calling RemoveFirstSynchActionToSend...");

            lock (_lockToSendQueue)
            {
                m_SynchActionToSendQueue.RemoveAt(0);
            }
        }
        /// <summary>
        /// Same rule for the manage list: peek with GetFirstSynchActionToManage first, then remove
        /// the handled head.
        /// </summary>
        public void RemoveFirstSynchActionToManage()
        {
            Debug.Log("     RK_SynchActionsDispatcher - Calling RemoveFirstSynchActionToManage...");

            lock (_lockToManageQueue)
            {
                m_SynchActionToManageQueue.RemoveAt(0);
            }
        }
        /// <summary>
        /// Returns the head without removing it, or null when the list is empty or post-manage mode
        /// is on.
        /// </summary>
        public RK_SynchAction GetFirstSynchActionToSend()
        {
            if (m_PostManageMode == true)
                return null;

            if (m_SynchActionToSendQueue.Count > 0)
            {
                Debug.Log("     RK_SynchActionsDispatcher - Calling GetFirstSynchActionToSend...");

                RK_SynchAction SynchActionToSend = null;

                lock (_lockToSendQueue)
                {
                    SynchActionToSend = m_SynchActionToSendQueue[0];
                }
                return SynchActionToSend;
            }
            return null;
        }
        /// <summary>
        /// Peeks at the manage list's head; unlike the send side, post-manage mode does not block
        /// it.
        /// </summary>
        public RK_SynchAction GetFirstSynchActionToManage()
        {
            if (m_SynchActionToManageQueue.Count > 0)
            {
                Debug.Log("     RK_SynchActionsDispatcher - Calling GetFirstSynchActionToManage...");

                RK_SynchAction SynchActionToManage = null;

                lock (_lockToManageQueue)
                {
                    SynchActionToManage = m_SynchActionToManageQueue[0];
                }
                return SynchActionToManage;
            }
            return null;
        }
        #endregion
    }
}
