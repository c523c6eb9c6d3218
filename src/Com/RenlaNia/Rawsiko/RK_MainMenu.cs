/*
 * Drives a main menu's visibility with two parallel sets of UI objects, a standard set and a "Web"
 * set. Every visibility change here hides the Web set and switches the standard set. Start shows
 * the standard menu with the resume button hidden. OnEnter, OnLeave and OnSettingsClick go through
 * ActiveMainMenu, and every public handler first plays the press-button sound through the
 * RK_SoundManager singleton. The quit handler also ends the RK_Multiplayer session before exiting.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Com.RenlaNia.Rawsiko {
    public class RK_MainMenu : MonoBehaviour {

        /// <summary>
        /// Standard menu objects, assigned in the Inspector; Start and ActiveMainMenu call
        /// SetActive on each one, so an unassigned field throws at that call.
        /// </summary>
        public GameObject _RKUI_MainMenuBack;
        public GameObject _RKUI_MatchMakingButton;
        public GameObject _RKUI_ResumeMatchButton;
        public GameObject _RKUI_StopMatchButton;
        public GameObject _RKUI_SettingsButton;
        public GameObject _RKUI_CreditsButton;
        public GameObject _RKUI_QuitButton;

        /// <summary>
        /// Web variants; no method here ever activates them, and both Start and ActiveMainMenu hide
        /// them.
        /// </summary>
        public GameObject _RKUI_MainMenuBackWeb;
        public GameObject _RKUI_MatchMakingButtonWeb;
        public GameObject _RKUI_ResumeMatchButtonWeb;
        public GameObject _RKUI_StopMatchButtonWeb;
        public GameObject _RKUI_SettingsButtonWeb;
        public GameObject _RKUI_CreditsButtonWeb;

        void Start () {
            _RKUI_MainMenuBackWeb.SetActive(false);
            _RKUI_MatchMakingButtonWeb.SetActive(false);
            _RKUI_ResumeMatchButtonWeb.SetActive(false);
            _RKUI_StopMatchButtonWeb.SetActive(false);
            _RKUI_SettingsButtonWeb.SetActive(false);
            _RKUI_CreditsButtonWeb.SetActive(false);

            _RKUI_MainMenuBack.SetActive(true);
            _RKUI_MatchMakingButton.SetActive(true);
            // At startup the resume button stays hidden while the stop button is shown.
            _RKUI_ResumeMatchButton.SetActive(false);
            _RKUI_StopMatchButton.SetActive(true);
            _RKUI_SettingsButton.SetActive(true);
            _RKUI_CreditsButton.SetActive(true);
            _RKUI_QuitButton.SetActive(true);
        }

	    void Update () {
        
        }

        /// <summary>
        /// Sets all seven standard objects, resume included, to the same state, so entering the
        /// menu shows resume even though Start hid it.
        /// </summary>
        void ActiveMainMenu(bool active) {
            _RKUI_MainMenuBackWeb.SetActive(false);
            _RKUI_MatchMakingButtonWeb.SetActive(false);
            _RKUI_ResumeMatchButtonWeb.SetActive(false);
            _RKUI_StopMatchButtonWeb.SetActive(false);
            _RKUI_SettingsButtonWeb.SetActive(false);
            _RKUI_CreditsButtonWeb.SetActive(false);

            _RKUI_MainMenuBack.SetActive(active);                // MainMenu back
            _RKUI_MatchMakingButton.SetActive(active);           // Play button
            _RKUI_ResumeMatchButton.SetActive(active);         // Resume round button
            _RKUI_StopMatchButton.SetActive(active);            // Stop round button
            _RKUI_SettingsButton.SetActive(active);            // Settings menu button
            _RKUI_CreditsButton.SetActive(active);             // Credits menu button
            _RKUI_QuitButton.SetActive(active);               // Quit menu button
        }

        public void OnEnter()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            ActiveMainMenu(true);
        }

        public void OnLeave()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            ActiveMainMenu(false);
        }

        /// <summary>
        /// Only plays the sound; nothing else happens in this handler.
        /// </summary>
        public void OnMatchMakingClick()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
        }

        public void OnStopMatchClick()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
        }

        public void OnSettingsClick()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            ActiveMainMenu(false);
        }

        public void OnQuitClick()
        {
            RK_SoundManager.Instance.Play(RK_SOUNDS._21_PressButton);
            // Leaves the room, then the lobby, then disconnects from the server, closing the
            // session step by step before Application.Quit, which does nothing inside the Unity
            // editor.
            RK_Multiplayer.Instance.LeaveRoom();
            RK_Multiplayer.Instance.LeaveLobby();
            RK_Multiplayer.Instance.DisconnectServer();
            Application.Quit();
        }
    }
}
