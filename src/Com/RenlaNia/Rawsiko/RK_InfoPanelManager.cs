/*
 * Shows an info panel that prompts the player to click an element, and pauses the match while the
 * panel is open. Closing the panel resumes the match and hides it again. Both buttons play the
 * same press sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Com.RenlaNia.Rawsiko
{
    // Gestore delle azioni da intraprendere in corrispondenza di un evento.
    public class RK_InfoPanelManager : MonoBehaviour
    {
        #region Public Fields
        public GameObject _RKUI_InfoPanel;

        public Text _RKUI_Text;

        #endregion
        #region Private Methods

        // Start is called before the first frame update
        void Start()
        {
            // The panel starts hidden, so it appears only after OnInfoPanelButtonClick.
            _RKUI_InfoPanel.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
        }

        #endregion

        #region Public Methods

        public void OnInfoPanelButtonClick()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            _RKUI_InfoPanel.SetActive(true);
            UpdateText(I2.Loc.ScriptLocalization.IM_CLICKONELEMENT);
            // This PauseMatch pairs with the ResumeMatch in OnInfoPanelButtonClose.
            RK_GameManager.Instance.GameMatch.PauseMatch();

            // Pending messages are cleared so none stay on screen over the open panel.
            RK_MessageManager.Instance.RemoveAllMessage();
        }

        public void OnInfoPanelButtonClose()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            RK_GameManager.Instance.GameMatch.ResumeMatch();
            _RKUI_InfoPanel.SetActive(false);
        }

        public void UpdateText(string text)
        {
            // This overwrites the label. Opening the panel resets it to the localized click
            // prompt.
            _RKUI_Text.text = text;
        }


        #endregion
    }
}
