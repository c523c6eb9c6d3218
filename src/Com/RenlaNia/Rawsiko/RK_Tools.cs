using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

namespace Com.RenlaNia.Rawsiko {
	/// <summary> Class to handle messages.
	/// This class is used by the RK_Message Manager.
	/// </summary>
	public class RK_Message {
		private RK_MESSAGE_TYPE		m_MsgType;
		private string		m_Message;

		public RK_Message ( ) {
			m_MsgType				= RK_MESSAGE_TYPE.Info;
			m_Message				= "";	
		}

		public string Message {
			get { return m_Message; }
			set { m_Message = value; }
		}

		public RK_MESSAGE_TYPE MsgType {
			get { return m_MsgType; }
			set { m_MsgType = value; }
		}
	}

	/// <summary> This class manages the messages flow to view in the GUI.
	/// It's based on a FIFO mechanism.
	/// </summary>
	public class RK_MessageManager : MonoBehaviour {
		/// <summary>
		/// Reference to the message panel.
		/// </summary>
		public GameObject _MessagePanel;
		/// <summary>
		/// Reference to the text for messages
		/// </summary>
		public Text _Message;

		/// <summary>
		/// true if it's processing a message.
		/// </summary>
		private bool					m_ManaginigMsg;
		/// <summary>
		/// The messages queue
		/// </summary>
		private List<RK_Message>		m_MessagesQueue;
		/// <summary>
		/// The maximum buffer size.
		/// </summary>
		private int						m_MaxMessageNumber;
		/// <summary>
		/// Indicates how many messages have been stored in the buffer.
		/// </summary>
		private int						m_InsertedMessages;
		
		private static RK_MessageManager 	_instance;

		public static RK_MessageManager Instance {
			get { return _instance; }
		}

		void Awake() {
			Debug.Log ("RK_MessageManager Awake is called");
			
			// Keeps one manager per scene; a duplicate destroys its whole GameObject and skips
			// Initialize.
			if ( _instance != null && _instance != this ) {
				Destroy( this.gameObject );
				return;
			} else {
				_instance = this;
			}
			
			// initialize all data
			Initialize ();
		}

		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start() {
		}

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		private void Initialize() {
			_MessagePanel.SetActive (false);
			m_ManaginigMsg				= false;
			_Message.text 				= "";

			// initialize the buffer
			m_MaxMessageNumber			= 100;
			m_InsertedMessages			= 0;
			m_MessagesQueue				= new List<RK_Message>();
			for ( int i=0; i<m_MaxMessageNumber; i++) {
				m_MessagesQueue.Add( new RK_Message() );
			}
		}

		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update() {
			UpdateMessage ();
		}

		/// <summary> Update the messages' list.
		/// 
		/// </summary>
		private void UpdateMessage() {
			if ( m_InsertedMessages > 0 ) {
				// m_ManaginigMsg keeps the head notice from being reassigned every frame until
				// ClosePanel clears it.
				if ( !m_ManaginigMsg ) {
					_MessagePanel.SetActive (true);
					_Message.text = m_MessagesQueue[0].Message;
					m_ManaginigMsg = true;
				}
			}
			if ( m_InsertedMessages == 0 ) {
				_MessagePanel.SetActive (false);
				m_InsertedMessages = 0;
			}
		}
		/// <summary>
		/// Adds the message to the queue of messages
		/// </summary>
		/// <param name="Msg">Message.</param>
		public void AddMessage( string Msg , RK_MESSAGE_TYPE Type ) {
			if (!RK_GameSettings.Instance.ActiveMessages && Type == RK_MESSAGE_TYPE.Info) {
				return;
			}
			// Only the most recently queued notice is compared, so a repeat is dropped only if
			// nothing else came in between. Type and text must both match.
			if ( m_InsertedMessages > 0 &&
				 m_MessagesQueue [m_InsertedMessages-1].MsgType == Type &&
				 m_MessagesQueue[m_InsertedMessages-1].Message == Msg ) {
				return;
			}
			// When all 100 slots are full, new notices are dropped rather than overwriting old
			// ones.
			if ( m_InsertedMessages >= m_MaxMessageNumber ) {
				return;
			}
			// Slots are preallocated and reused, so this overwrites the fields of an existing
			// RK_Message instead of adding one.
			m_MessagesQueue [m_InsertedMessages].MsgType = Type;
			m_MessagesQueue [m_InsertedMessages].Message = Msg;
			m_InsertedMessages ++;
		}

		/// <summary>
		/// Empties the queue; the panel hides on the next Update, and the next notice shows.
		/// </summary>
		public void RemoveAllMessage() {
			m_InsertedMessages = 0;
			m_ManaginigMsg = false;
		}

		public void RemoveLastMessage() {
			if ( m_InsertedMessages > 0 ) {
				m_InsertedMessages --;
				// With the shown notice gone, the next one shows.
				if ( m_InsertedMessages == 0 ) {
					m_ManaginigMsg = false;
				}
			}
		}

		/// <summary>
		/// Drops the panel's notice, the head slot, by shifting slots 1..n-1 down one, so the next
		/// notice is at index 0. Example: with 3 queued, slots 1,2 move to 0,1 and the count
		/// becomes 2.
		/// </summary>
		public void ClosePanel() {
			_MessagePanel.SetActive (false);
			for (int i=1; i<m_InsertedMessages; i++) {
				m_MessagesQueue [i - 1].MsgType = m_MessagesQueue [i].MsgType;
				m_MessagesQueue [i - 1].Message = m_MessagesQueue [i].Message;
			}
			// An empty queue stays empty.
			if ( m_InsertedMessages > 0 ) {
				m_InsertedMessages--;
			}
			m_ManaginigMsg = false;
		}

		/// <summary> It gets a specific localized string in the read language
		/// 
		/// </summary>
		/// <returns>The localized string.</returns>
		/// <param name="Key">Key.</param>
		public string GetLocalizedString( string Key ) {
            
            return I2.Loc.LocalizationManager.GetTranslation(Key);
		}

	}
}
