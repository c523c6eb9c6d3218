/*
 * Keeps the in-game chat log and the chat button's notification state. RK_ChatMessage is a simple
 * pair of player ID and text. RK_ChatManager appends colored lines to a TextMeshPro text and,
 * while the panel is closed, switches the button to red with a pulsing circle. Update animates
 * that pulse. OpenPanel and OnClosePanel flip the open flag that AddMessageToChat checks.
 * OnSendMessage either adds the message locally or also queues it as a sync action, depending on
 * the multiplayer type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Plain holder of a chat line. It starts with RK_PLAYER_ID.Unknown and an empty message.
    /// </summary>
    public class RK_ChatMessage
    {
        private RK_PLAYER_ID m_PlayerID;
        private string m_Message;

        public RK_ChatMessage()
        {
            m_PlayerID = RK_PLAYER_ID.Unknown;
            m_Message = "";
        }

        public string Message
        {
            get
            {
                return m_Message;
            }
            set
            {
                m_Message = value;
            }
        }

        public RK_PLAYER_ID PlayerID
        {
            get
            {
                return m_PlayerID;
            }
            set
            {
                m_PlayerID = value;
            }
        }
    }

    public class RK_ChatManager : MonoBehaviour
    {
        /// <summary>
        /// The pulse fades between these two colors, which differ only in alpha, from 1.0 to 0.2.
        /// </summary>
        private Color redAlphafrom = new Color(1.0f, 0.5f, 0.0f, 1.0f);
        private Color redAlphato = new Color(1.0f, 0.5f, 0.0f, 0.2f);
        public float FadeSpeed = 1.0f;

        public Button _RKUI_CloseButton_UIManager;
        
        public GameObject _RKUI_SendButton;
        public TMP_InputField _RKUI_EditMessageFieldEx;
        public TMP_Text _RKUI_EditMessageFieldExTextOnly;
        public TMP_Text _RKUI_MessagesEx;
        public Scrollbar _RKUI_Scrollbar;
        public GameObject _RKUI_CharButtonRed;
        public GameObject _RKUI_CharButtonGreen;
        public GameObject _RKUI_CharButtonCircle;

        /// <summary>
        /// While true, Update pulses the notification circle. Opening or closing the panel clears
        /// it.
        /// </summary>
        private bool m_Notifing;
        private bool m_OpenPanel;
        // Use this for initialization

        void Awake()
        {
            _RKUI_SendButton.SetActive(false);
            m_OpenPanel = false;
            m_Notifing = false;
            _RKUI_CharButtonRed.SetActive(false);
            _RKUI_CharButtonGreen.SetActive(true);
            _RKUI_CharButtonCircle.SetActive(false);
            // Each font gets 6 points added to its size as set in the editor, once for each time
            // Awake runs.
            _RKUI_MessagesEx.fontSize = _RKUI_MessagesEx.fontSize + 6.0f;
            _RKUI_EditMessageFieldExTextOnly.fontSize = _RKUI_EditMessageFieldExTextOnly.fontSize + 6.0f;
        }

        // Start is called before the first frame update
        void Start()
        {
            m_OpenPanel = false;
            m_Notifing = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (m_Notifing)
            {
                // PingPong moves from 0 to 1 and back. Dividing time by FadeSpeed means a larger
                // FadeSpeed slows the pulse. At 1.0, each fade takes one second.
                _RKUI_CharButtonCircle.GetComponent<Image>().color = Color.Lerp(redAlphafrom, redAlphato, Mathf.PingPong(Time.time / FadeSpeed, 1.0f));
            }
            
        }

        /// <summary>
        /// Writes the red, green and blue bytes as two uppercase hex digits each and drops alpha.
        /// For example, (255,128,0) becomes "FF8000".
        /// </summary>
        string ColorToHexidecimal(Color32 color)
        {
            return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        }

        public void AddMessageToChat(RK_PLAYER_ID PlayerID, string ChatMsg)
        {
            // Messages that arrive before the match has started are dropped.
            if (!RK_GameManager.Instance.GameMatch.IsStarted())
                return;

            Debug.Log("ChatManager AddMessageToChat() " + m_OpenPanel);

            // An open panel shows the message directly. A closed one raises the red button and
            // starts the pulse.
            if (m_OpenPanel)
            {
                //red button off & green on
                _RKUI_CharButtonRed.SetActive(false);
                _RKUI_CharButtonGreen.SetActive(true);
                _RKUI_CharButtonCircle.SetActive(false);
                m_Notifing = false;
            }
            else
            {
                // red button on & green off
                _RKUI_CharButtonRed.SetActive(true);
                _RKUI_CharButtonGreen.SetActive(false);
                _RKUI_CharButtonCircle.SetActive(true);
                m_Notifing = true;
            }

            string hexPlayerColor = ColorToHexidecimal((Color32)RK_GameSettings.Instance.GetAvatarColorByID(PlayerID));
            // Builds TextMeshPro rich text "<#RRGGBB>Name: </color>message" followed by two line
            // breaks, so only the sender's name carries the player's color.
            string NewMsg = "<#";
            NewMsg += hexPlayerColor;
            NewMsg += ">";
            // The player must exist in the current match, or the name lookup fails before the text
            // is appended.
            NewMsg += RK_GameManager.Instance.GameMatch.GetPlayerByID(PlayerID).Name;
            NewMsg += ": ";
            NewMsg += "</color>";
            NewMsg += ChatMsg;
            NewMsg += System.Environment.NewLine;
            NewMsg += System.Environment.NewLine;
            _RKUI_MessagesEx.text += NewMsg;
            // Resets the scrollbar after each message so the view jumps to the same end of the
            // log.
            _RKUI_Scrollbar.value = 0.0f;
        }

        

        public void OnEditMessage()
        {
            _RKUI_EditMessageFieldEx.text = "";
            _RKUI_SendButton.SetActive(true);
        }

        public void OnEditValueChanged(string msg)
        {
            // The send button is visible only while the field holds text.
            if (msg.Equals(string.Empty))
                _RKUI_SendButton.SetActive(false);
            else
                _RKUI_SendButton.SetActive(true);
        }

        public void OnSendMessage()
        {
            if (!RK_GameManager.Instance.GameMatch.IsStarted())
                return;
            // Only a non-Local multiplayer type sends the message as a sync action, tagged with the
            // local player's ID; a Local one adds it only on this client, under the current
            // player's ID.
            if (RK_GameManager.Instance.GameMatch.GameMatchStatus.MultiplayerType != RK_MULTIPLAYER_TYPE.Local)
            {
                AddMessageToChat(RK_GameManager.Instance.GameMatch.GetLocalPlayer().ID , _RKUI_EditMessageFieldEx.text);
                
                // make synch action
                RK_SynchAction SynchAction = new RK_SynchAction();
                SynchAction.SynchActionID = RK_SYNCHACTION_ID.RK_SA_ADDMSGTOCHAT;
                SynchAction.PlayerID = RK_GameManager.Instance.GameMatch.GetLocalPlayer().ID;
                SynchAction.ChatMsg = _RKUI_EditMessageFieldEx.text;
                RK_SynchActionsDispatcher.Instance.AddSynchActionToSend(SynchAction);    
            }
            else
            {
                AddMessageToChat(RK_GameManager.Instance.GameMatch.GetCurrentPlayer().ID, _RKUI_EditMessageFieldEx.text);
            }
            
            // The field is cleared and the button hidden after both branches.
            _RKUI_SendButton.SetActive(false);
            _RKUI_EditMessageFieldEx.text = "";
        }

        public void OnClosePanel()
        {
            _RKUI_SendButton.SetActive(false);
            m_Notifing = false;
            _RKUI_CharButtonCircle.SetActive(false);
            m_OpenPanel = false;
            // Runs the handlers attached to the UI manager's close button, so closing from the
            // chat also does whatever that button does.
            _RKUI_CloseButton_UIManager.onClick.Invoke();
        }
        public void OpenPanel()
        {
            m_OpenPanel = true;
            m_Notifing = false;
            _RKUI_CharButtonCircle.SetActive(false);
            _RKUI_CharButtonRed.SetActive(false);
            _RKUI_CharButtonGreen.SetActive(true);
        }
        public bool IsOpenPanel()
        {
            return m_OpenPanel;
        }
    }
}
