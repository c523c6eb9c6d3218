/*
 * Binds the settings screen to the shared game settings. Start copies each stored value into the
 * toggles, input fields, dropdowns and sliders; OnApply reads them back, derives the gender flag
 * from the avatar choice, saves, and runs the apply button's handlers. Controls inside the global
 * and local panels are found by fixed child index, so both methods depend on the same panel
 * layout. The volume sliders preview their level live through the sound manager, and those
 * previews are stopped whenever the panel switches, applies or closes.
 */
using Com.RenlaNia.Rawsiko;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_SettingsManager : MonoBehaviour
    {
        public GameObject _RKUI_SettingsBack;

        public GameObject _RKUI_GlobalSettingsBack;
        public GameObject _RKUI_LocalSettingsBack;

        public Button _RKUI_GlobalSettingsButton;

        public Button _RKUI_Apply_UIManager;
        public Button _RKUI_Close_UIManager;
        public Button _RKUI_MatchButton;

        public Toggle _RKUI_MaleToggle;
        public Toggle _RKUI_FemaleToggle;

        public Slider _RKUI_SoundLevel;
        public Slider _RKUI_MusicLevel;

        public Dropdown _RKUI_AvatarIDList;

        public GameObject _RKUI_LogMessages;

        // Start is called before the first frame update
        void Start()
        {
            // Activating the object once before hiding it lets Unity run Awake on its components,
            // which Unity does only on first activation.
            _RKUI_LogMessages.SetActive(true);
            _RKUI_LogMessages.SetActive(false);

            // Global panel children 0 to 4 map in order to the five global settings set here;
            // OnApply reads the same indices back.
            _RKUI_GlobalSettingsBack.transform.GetChild(0).GetComponent<Toggle>().isOn = RK_GameSettings.Instance.AdvancedSetup;
            _RKUI_GlobalSettingsBack.transform.GetChild(1).GetComponent<Toggle>().isOn = RK_GameSettings.Instance.MonopolyStranglehold;
            _RKUI_GlobalSettingsBack.transform.GetChild(2).GetComponent<Toggle>().isOn = RK_GameSettings.Instance.TradeWithChina;
            _RKUI_GlobalSettingsBack.transform.GetChild(3).GetComponent<InputField>().text = RK_GameSettings.Instance.TotTurnNum.ToString();
            _RKUI_GlobalSettingsBack.transform.GetChild(4).GetComponent<Toggle>().isOn = RK_GameSettings.Instance.PhasesTogether;

            // Local panel children used: 1 is the name, 3 and 4 the avatar icon color and sprite,
            // 8 the language dropdown, and 9 and 19 the message toggles.
            _RKUI_LocalSettingsBack.transform.GetChild(1).GetComponent<InputField>().text = RK_GameSettings.Instance.AvatarPlayerName;

            // The dropdown option order must follow the RK_LANGUAGES enum, because the value is
            // cast in both directions.
            _RKUI_LocalSettingsBack.transform.GetChild(8).GetComponent<Dropdown>().value = (int)RK_GameSettings.Instance.CurrentLanguageID;

            _RKUI_LocalSettingsBack.transform.GetChild(9).GetComponent<Toggle>().isOn = RK_GameSettings.Instance.ActiveMessages;

            _RKUI_LocalSettingsBack.transform.GetChild(19).GetComponent<Toggle>().isOn = RK_GameSettings.Instance.ActiveLogMessages;

            // Settings store volumes as 0 to 100 percent while the sliders use 0 to 1, so 75
            // percent shows as 0.75.
            _RKUI_SoundLevel.value = RK_GameSettings.Instance.SoundVolumePercent / 100.0f;
            _RKUI_MusicLevel.value = RK_GameSettings.Instance.MusicVolumePercent / 100.0f;

            // Stops both slider previews started by SetSoundLevel and SetMusicLevel, so neither
            // carries over.
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._11_SuccededAction);
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._25_EpicBattle_Settings);

            // Both toggles are set as opposites from the single stored flag.
            _RKUI_MaleToggle.isOn = RK_GameSettings.Instance.Male;
            _RKUI_FemaleToggle.isOn = !RK_GameSettings.Instance.Male;

            _RKUI_AvatarIDList.value = RK_GameSettings.Instance.AvatarID;
            _RKUI_AvatarIDList.Select();

            _RKUI_GlobalSettingsBack.SetActive(true);
            _RKUI_LocalSettingsBack.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// Colors the local panel's avatar icon background with the color of the Jack player ID.
        /// </summary>
        private void UpdateAvatarIconOnApply()
        {
            _RKUI_LocalSettingsBack.transform.GetChild(3).GetComponent<Image>().color 
                = RK_GameSettings.Instance.GetAvatarColorByID(RK_PLAYER_ID.Jack);
        }

        public void OnSettingsEnter()
        {
            _RKUI_SettingsBack.SetActive(true);
        }

        public void OnSettingsLeave()
        {
            _RKUI_SettingsBack.SetActive(false);
        }

        /// <summary>
        /// A value of 1 shows the global panel; any other value shows the local panel.
        /// </summary>
        public void SetSettingsType(int iType)
        {
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._11_SuccededAction);
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._25_EpicBattle_Settings);

            if (1 == iType)
            {
                _RKUI_GlobalSettingsBack.SetActive(true);
                _RKUI_LocalSettingsBack.SetActive(false);
            }
            else
            {
                _RKUI_GlobalSettingsBack.SetActive(false);
                _RKUI_LocalSettingsBack.SetActive(true);
            }
        }

        public void OnApply()
        {
            Debug.Log("Rawsiko/RK_SettingsManager: applied Settings");

            RK_GameSettings.Instance.AdvancedSetup 
                = _RKUI_GlobalSettingsBack.transform.GetChild(0).GetComponent<Toggle>().isOn;
            RK_GameSettings.Instance.MonopolyStranglehold 
                = _RKUI_GlobalSettingsBack.transform.GetChild(1).GetComponent<Toggle>().isOn;
            RK_GameSettings.Instance.TradeWithChina 
                = _RKUI_GlobalSettingsBack.transform.GetChild(2).GetComponent<Toggle>().isOn;
            // Non-numeric or empty text keeps the turn count as it was.
            RK_GameSettings.Instance.TotTurnNum
                = int.TryParse(_RKUI_GlobalSettingsBack.transform.GetChild(3).GetComponent<InputField>().text, out int turns) ? turns : RK_GameSettings.Instance.TotTurnNum;
            RK_GameSettings.Instance.PhasesTogether = _RKUI_GlobalSettingsBack.transform.GetChild(4).GetComponent<Toggle>().isOn;

            RK_GameSettings.Instance.AvatarPlayerName = _RKUI_LocalSettingsBack.transform.GetChild(1).GetComponent<InputField>().text;
            RK_GameSettings.Instance.AvatarPlayerIconURL = "";

            RK_GameSettings.Instance.CurrentLanguageID 
                = (RK_LANGUAGES)_RKUI_LocalSettingsBack.transform.GetChild(8).GetComponent<Dropdown>().value;

            RK_GameSettings.Instance.ActiveMessages 
                = _RKUI_LocalSettingsBack.transform.GetChild(9).GetComponent<Toggle>().isOn;

            RK_GameSettings.Instance.ActiveLogMessages
                = _RKUI_LocalSettingsBack.transform.GetChild(19).GetComponent<Toggle>().isOn;

            // Converts the slider's 0 to 1 range back to percent, so 0.4 stores 40.
            RK_GameSettings.Instance.SoundVolumePercent = _RKUI_SoundLevel.value * 100.0f;
            RK_GameSettings.Instance.MusicVolumePercent = _RKUI_MusicLevel.value * 100.0f;

            // The toggle value is stored first, but the avatar-based rule just below overwrites it
            // in both branches.
            RK_GameSettings.Instance.Male = _RKUI_MaleToggle.isOn;

            // Avatar indices 0 to 4 and 10 to 14 mark male, and all others female: 3 or 12 set
            // Male true, while 7 or 15 set it false.
            if ((_RKUI_AvatarIDList.value < 5) ||
                ((_RKUI_AvatarIDList.value >= 10) && (_RKUI_AvatarIDList.value < 15)))
            {
                RK_GameSettings.Instance.Male = true;
            }
            else
            {
                RK_GameSettings.Instance.Male = false;
            }

            RK_GameSettings.Instance.AvatarID = _RKUI_AvatarIDList.value;

            // Saving happens only after every field above has been written.
            RK_GameSettings.Instance.SaveSettings();

            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._11_SuccededAction);
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._25_EpicBattle_Settings);

            // Hands control to the listeners wired on the apply button, after the settings are
            // saved and the previews stopped.
            _RKUI_Apply_UIManager.onClick.Invoke();
        }

        public void OnClose()
        {
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._11_SuccededAction);
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._25_EpicBattle_Settings);

            _RKUI_Close_UIManager.onClick.Invoke();
        }

        /// <summary>
        /// Play resets the clip to full relative volume scaled by the sound setting.
        /// SetNativeVolume must therefore follow it to apply the raw slider level unscaled, so 0.3
        /// plays at 0.3.
        /// </summary>
        public void SetSoundLevel(float Level)
        {
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._25_EpicBattle_Settings);
            RK_SoundManager.Instance.Play(RK_SOUNDS._11_SuccededAction);
            RK_SoundManager.Instance.SetNativeVolume(RK_SOUNDS._11_SuccededAction, Level);
        }

        /// <summary>
        /// The music is started only when it is not already playing, because Play stops and
        /// restarts a track. Dragging the slider therefore changes only the volume.
        /// </summary>
        public void SetMusicLevel(float Level)
        {
            RK_SoundManager.Instance.StopPlay(RK_SOUNDS._11_SuccededAction);
            if(!RK_SoundManager.Instance.IsPlaying(RK_SOUNDS._25_EpicBattle_Settings))
            {
                RK_SoundManager.Instance.Play(RK_SOUNDS._25_EpicBattle_Settings);
            }
            RK_SoundManager.Instance.SetNativeVolume(RK_SOUNDS._25_EpicBattle_Settings, Level);
        }

        public void OnTestSound()
        {
        }

        public void OnTestMusic()
        {
        }

        public void OnAdvancedSetup(bool newValue)
        {
            if (newValue)
            {
                Debug.Log("Rawsiko/RK_SettingsManager: AdvancedSetup is Enabled");
            }
            else
            {
                Debug.Log("Rawsiko/RK_SettingsManager: AdvancedSetup is Disabled");
            }
        }

        public void OnOptionalRule_MS(bool newValue)
        {
            if (newValue)
            {
                Debug.Log("Rawsiko/RK_SettingsManager: Monopoly StangleHold is Enabled");
            }
            else
            {
                Debug.Log("Rawsiko/RK_SettingsManager: Monopoly StangleHold is Disabled");
            }
        }

        public void OnOptionalRule_TwC(bool newValue)
        {
            if (newValue)
            {
                Debug.Log("Rawsiko/RK_SettingsManager: Trade with China is Enabled");
            }
            else
            {
                Debug.Log("Rawsiko/RK_SettingsManager: Trade with China is Disabled");
            }
        }

        public void OnAvatarNameChanged(string newName)
        {
            Debug.Log("Rawsiko/RK_SettingsManager: new Avatar Name: " + newName);
        }

        /// <summary>
        /// Keeps the two toggles opposite. Setting the other toggle's isOn fires its handler, which
        /// writes back the value this toggle already holds; Unity's Toggle sends no event for an
        /// unchanged value, so the exchange stops there.
        /// </summary>
        public void OnMaleToggle(bool newValue)
        {
            _RKUI_FemaleToggle.interactable = false;

            if (newValue)
            {
                _RKUI_FemaleToggle.isOn = false;
            }
            else
            {
                _RKUI_FemaleToggle.isOn = true;
            }

            _RKUI_FemaleToggle.interactable = true;
        }

        /// <summary>
        /// Mirror of OnMaleToggle for the female toggle.
        /// </summary>
        public void OnFemaleToggle(bool newValue)
        {
            _RKUI_MaleToggle.interactable = false;

            if (newValue)
            {
                _RKUI_MaleToggle.isOn = false;
            }
            else
            {
                _RKUI_MaleToggle.isOn = true;
            }

            _RKUI_MaleToggle.interactable = true;
        }


        public void OnRefreshLanguage()
        {
            // This reloads the spreadsheet
            LocalizationManager.Sources[0].Import_Google(true, false);
        }

        /// <summary>
        /// Resets the icon background at child 3 to the unknown player's color and shows the avatar
        /// sprite for the given index, cast directly to RK_PLAYER_ID.
        /// </summary>
        public void SelectPlayer(int PlayerIdx)
        {
            _RKUI_LocalSettingsBack.transform.GetChild(3).GetComponent<Image>().color
                = RK_GameSettings.Instance.GetAvatarColorByID(RK_PLAYER_ID.Unknown);

            _RKUI_LocalSettingsBack.transform.GetChild(4).GetComponent<Image>().sprite
                = RK_GameManager.Instance.AvatarImage((RK_PLAYER_ID)PlayerIdx);
        }
    }
}
