/*
 * Holds the game's user settings as one shared object, gives them defaults, restores them from
 * Unity PlayerPrefs and writes them back. The constructor sets every default first, then
 * LoadSettings overwrites only the keys already stored, and last it builds the per-avatar color,
 * translucent color and name tables that the lookup methods index by RK_PLAYER_ID. Callers reach
 * the object through Instance and change values through the properties. SaveSettings must be
 * called for changes to survive a restart, because nothing here writes them automatically.
 */
using System.Collections.Generic;

using UnityEngine;


namespace Com.RenlaNia.Rawsiko
{
    public class RK_GameSettings
    {
        /// <summary>
        /// Shared instance. Both Instance, on first access, and every constructor call set it, so
        /// building another object directly replaces what Instance returns.
        /// </summary>
        private static RK_GameSettings _instance = null;
        private int m_SettingsVersion;
        /// <summary>
        /// Highest settings layout this code reads. The constructor copies it into
        /// m_SettingsVersion, so a fresh install counts as version 1 even when no key is stored.
        /// </summary>
        private int m_LastSettingsVersion = 1;
        /// <summary>
        /// Indexed by the int value of RK_PLAYER_ID, with the entry for Unknown kept last. The
        /// three avatar lists stay null until the constructor fills them.
        /// </summary>
        private List<Color> m_AvatarColors;
        private List<Color> m_AvatarAlphaColors;
        private List<string> m_AvatarNames;

        int m_TotTurnNum;
        bool m_AdvancedSetup;
        bool m_MonopolyStranglehold;
        bool m_TradeWithChina;
        bool m_PhasesTogether;
        string m_AvatarPlayerName;
        bool m_Male;
        string m_AvatarPlayerIconURL;
        /// <summary>
        /// Language is kept twice, as a code string ('en' by default) and as an enum. Each is set,
        /// saved and loaded on its own, so nothing here keeps the two in step.
        /// </summary>
        string m_CurrentLanguage;
        RK_LANGUAGES m_CurrentLanguageID;
        float m_MusicVolumePercent;
        float m_SoundVolumePercent;
        bool m_ActiveMessages;
        int m_AvatarID;
        bool m_ActiveLogMessages;

        public static RK_GameSettings Instance
        {
            get
            {
                // Built lazily on first read. The constructor stores the new object in _instance
                // itself, so this assignment sets the same reference again.
                if (_instance == null)
                    _instance = new RK_GameSettings();

                return _instance;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public RK_GameSettings()
        {
            // Registering here, before defaults and loading, means even a directly constructed
            // object becomes the one Instance returns.
            _instance = this;

            // All defaults must be set before LoadSettings, because it only overwrites values
            // whose keys exist. A missing key keeps the value chosen here.
            m_SettingsVersion = m_LastSettingsVersion;
            m_TotTurnNum = 6;
            m_AdvancedSetup = true;
            m_MonopolyStranglehold = false;
            m_TradeWithChina = true;
            m_PhasesTogether = false;
            m_AvatarPlayerName = "Unnamed";
            m_Male = true;
            m_AvatarPlayerIconURL = "";
            m_CurrentLanguage = "en";
            m_CurrentLanguageID = RK_LANGUAGES.English;
            m_MusicVolumePercent = 100;
            m_SoundVolumePercent = 100;
            m_ActiveMessages = true;
            // -1 marks no avatar chosen yet. This class never checks the stored value against the
            // avatar lists.
            m_AvatarID = -1;
            m_ActiveLogMessages = false;

            LoadSettings();
            // The tables do not depend on the loaded settings. They are rebuilt from the fixed
            // values below on every construction.
            AssignAvatarColors();
            AssignAvatarNames();

            Debug.Log("RK_GameSettings Awake is called");
        }

        //--------------------------------------------------------------------------------------------------------

        private void AssignAvatarColors()
        {
            // Components are 0-255 values divided by 255 into Unity's 0-1 range, e.g. 128f/255f is
            // about 0.502. Positions must match the RK_PLAYER_ID order noted beside each entry,
            // since the lookups cast the enum straight to an index. From Kate onward the entries
            // repeat one five-color group three times, so those avatars share colors.
            m_AvatarColors = new List<Color>();
            m_AvatarColors.Add(new Color(90f / 255f, 255f / 255f, 0 / 255f));//RK_PLAYER_ID.Jack
            m_AvatarColors.Add(new Color(250f / 255f, 128f / 255f, 50f / 255f));//RK_PLAYER_ID.Sawyer
            m_AvatarColors.Add(new Color(0 / 255f, 255f / 255f, 255f / 255f));//RK_PLAYER_ID.Jin
            m_AvatarColors.Add(new Color(255f / 255f, 255f / 255f, 0 / 255f));//RK_PLAYER_ID.Michael
            m_AvatarColors.Add(new Color(255f / 255f, 165f / 255f, 255f / 255f));//RK_PLAYER_ID.Ben
            m_AvatarColors.Add(new Color(255f / 255f, 0 / 255f, 0 / 255f));//RK_PLAYER_ID.Kate
            m_AvatarColors.Add(new Color(0 / 255f, 154f / 255f, 229f / 255f));//RK_PLAYER_ID.Claire
            m_AvatarColors.Add(new Color(0 / 255f, 64f / 255f, 128f / 255f));//RK_PLAYER_ID.Sun
            m_AvatarColors.Add(new Color(225f / 255f, 225f / 255f, 0 / 255f));//RK_PLAYER_ID.Alex
            m_AvatarColors.Add(new Color(140f / 255f, 140f / 255f, 0 / 255f));//RK_PLAYER_ID.Kyra
            m_AvatarColors.Add(new Color(255f / 255f, 0 / 255f, 0 / 255f));//RK_PLAYER_ID.Charlie
            m_AvatarColors.Add(new Color(0 / 255f, 154f / 255f, 229f / 255f));//RK_PLAYER_ID.Daniel
            m_AvatarColors.Add(new Color(0 / 255f, 64f / 255f, 128f / 255f));//RK_PLAYER_ID.Desmond
            m_AvatarColors.Add(new Color(225f / 255f, 225f / 255f, 0 / 255f));//RK_PLAYER_ID.Hugo
            m_AvatarColors.Add(new Color(140f / 255f, 140f / 255f, 0 / 255f));//RK_PLAYER_ID.Sayid
            m_AvatarColors.Add(new Color(255f / 255f, 0 / 255f, 0 / 255f));//RK_PLAYER_ID.Juliet
            m_AvatarColors.Add(new Color(0 / 255f, 154f / 255f, 229f / 255f));//RK_PLAYER_ID.Libby
            m_AvatarColors.Add(new Color(0 / 255f, 64f / 255f, 128f / 255f));//RK_PLAYER_ID.Penny
            m_AvatarColors.Add(new Color(225f / 255f, 225f / 255f, 0 / 255f));//RK_PLAYER_ID.Rose
            m_AvatarColors.Add(new Color(140f / 255f, 140f / 255f, 0 / 255f));//RK_PLAYER_ID.Shannon
            // Twenty-first and last entry, index 20. The lookups send Unknown here by position,
            // whatever Unknown's own enum value is.
            m_AvatarColors.Add(new Color(255f / 255f, 255f / 255f, 255f / 255f));//RK_PLAYER_ID.Unknown

            m_AvatarAlphaColors = new List<Color>();
            // 102/255 is 0.4, so each translucent copy keeps the avatar's RGB at 40 percent
            // opacity.
            float alpha = 102f / 255f;
            // Built from the finished color list, so any entry added above also gets a translucent
            // twin at the same index.
            for (int i = 0; i < m_AvatarColors.Count; i++)
            {
                m_AvatarAlphaColors.Add(new Color(m_AvatarColors[i].r, m_AvatarColors[i].g, m_AvatarColors[i].b, alpha));
            }
        }

        //--------------------------------------------------------------------------------------------------------

        private void AssignAvatarNames()
        {
            // Same order and count (21) as the color list. GetAvatarNameByID relies on the two
            // lists having equal length.
            m_AvatarNames = new List<string>();
            m_AvatarNames.Add("Jack");//RK_PLAYER_ID.Jack
            m_AvatarNames.Add("Sawyer");//RK_PLAYER_ID.Sawyer
            m_AvatarNames.Add("Jin");//RK_PLAYER_ID.Jin
            m_AvatarNames.Add("Michael");//RK_PLAYER_ID.Michael
            m_AvatarNames.Add("Ben");//RK_PLAYER_ID.Ben
            m_AvatarNames.Add("Kate");//RK_PLAYER_ID.Kate
            m_AvatarNames.Add("Claire");//RK_PLAYER_ID.Claire
            m_AvatarNames.Add("Sun");//RK_PLAYER_ID.Sun
            m_AvatarNames.Add("Alex");//RK_PLAYER_ID.Alex
            m_AvatarNames.Add("Kyra");//RK_PLAYER_ID.Kyra
            m_AvatarNames.Add("Charlie");//RK_PLAYER_ID.Charlie
            m_AvatarNames.Add("Daniel");//RK_PLAYER_ID.Daniel
            m_AvatarNames.Add("Desmond");//RK_PLAYER_ID.Desmond
            m_AvatarNames.Add("Hugo");//RK_PLAYER_ID.Hugo
            m_AvatarNames.Add("Sayid");//RK_PLAYER_ID.Sayid
            m_AvatarNames.Add("Juliet");//RK_PLAYER_ID.Juliet
            m_AvatarNames.Add("Libby");//RK_PLAYER_ID.Libby
            m_AvatarNames.Add("Penny");//RK_PLAYER_ID.Penny
            m_AvatarNames.Add("Rose");//RK_PLAYER_ID.Rose
            m_AvatarNames.Add("Shannon");//RK_PLAYER_ID.Shannon
            m_AvatarNames.Add("Unknown");//RK_PLAYER_ID.Unknown
        }

        //--------------------------------------------------------------------------------------------------------

        public Color GetAvatarColorByID(RK_PLAYER_ID iAvatarID)
        {
            // Any ID other than Unknown is cast to its int and used as the index, e.g. Jin gives
            // index 2 when the enum follows the listed order. A value past the last index makes
            // the List indexer throw ArgumentOutOfRangeException.
            if (RK_PLAYER_ID.Unknown != iAvatarID)
                return m_AvatarColors[(int)iAvatarID];
            else
                return m_AvatarColors[m_AvatarColors.Count - 1];
        }

        //--------------------------------------------------------------------------------------------------------

        public Color GetAvatarAlphaColorByID(RK_PLAYER_ID iAvatarID)
        {
            // Same mapping as GetAvatarColorByID, but reading the 40 percent alpha copy.
            if (RK_PLAYER_ID.Unknown != iAvatarID)
                return m_AvatarAlphaColors[(int)iAvatarID];
            else
                return m_AvatarAlphaColors[m_AvatarAlphaColors.Count - 1];
        }

        //--------------------------------------------------------------------------------------------------------

        public string GetAvatarNameByID(RK_PLAYER_ID iAvatarID)
        {
            // The Unknown case takes its index from the color list's count. That lands on the name
            // list's last entry only while both lists hold the same number of items (21 each,
            // index 20).
            if (RK_PLAYER_ID.Unknown != iAvatarID)
                return m_AvatarNames[(int)iAvatarID];
            else
                return m_AvatarNames[m_AvatarColors.Count - 1];
        }

        //--------------------------------------------------------------------------------------------------------

        public int TotTurnNum
        {
            get
            {
                // Defaults to 6 and is stored as given. No range check is made, so zero or
                // negative values are kept and saved.
                return m_TotTurnNum;
            }
            set
            {
                m_TotTurnNum = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public bool AdvancedSetup
        {
            get
            {
                return m_AdvancedSetup;
            }
            set
            {
                m_AdvancedSetup = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public bool MonopolyStranglehold
        {
            get
            {
                return m_MonopolyStranglehold;
            }
            set
            {
                m_MonopolyStranglehold = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public bool TradeWithChina
        {
            get
            {
                return m_TradeWithChina;
            }
            set
            {
                m_TradeWithChina = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public bool PhasesTogether
        {
            get
            {
                return false;
            }
            set
            {
                m_PhasesTogether = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public bool ActiveMessages
        {
            get
            {
                return m_ActiveMessages;
            }
            set
            {
                m_ActiveMessages = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public bool ActiveLogMessages
        {
            get
            {
                return m_ActiveLogMessages;
            }
            set
            {
                m_ActiveLogMessages = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public string AvatarPlayerName
        {
            get
            {
                return m_AvatarPlayerName;
            }
            set
            {
                m_AvatarPlayerName = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public bool Male
        {
            get
            {
                return m_Male;
            }
            set
            {
                m_Male = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public int AvatarID
        {
            get
            {
                return m_AvatarID;
            }
            set
            {
                m_AvatarID = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public string AvatarPlayerIconURL
        {
            get
            {
                return m_AvatarPlayerIconURL;
            }
            set
            {
                m_AvatarPlayerIconURL = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public string CurrentLanguage
        {
            get
            {
                return m_CurrentLanguage;
            }
            set
            {
                m_CurrentLanguage = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public RK_LANGUAGES CurrentLanguageID
        {
            get
            {
                return m_CurrentLanguageID;
            }
            set
            {
                m_CurrentLanguageID = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public float MusicVolumePercent
        {
            get
            {
                // Percent scale, 100 by default. The setter stores any float without clamping.
                return m_MusicVolumePercent;
            }
            set
            {
                m_MusicVolumePercent = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public float SoundVolumePercent
        {
            get
            {
                return m_SoundVolumePercent;
            }
            set
            {
                m_SoundVolumePercent = value;
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public void LoadSettings()
        {
            if (PlayerPrefs.HasKey("SettingsVersion")) { m_SettingsVersion = PlayerPrefs.GetInt("SettingsVersion"); }
            // Only a stored layout of 1 is read. If another version number is stored, every value
            // keeps its constructor default. With no SettingsVersion key, the field still holds 1
            // from the constructor, so loading proceeds.
            if (1 == m_SettingsVersion)
            {
                // Booleans are stored as ints. Any nonzero value reads as true, which matches the
                // 1/0 written by SaveSettings.
                if (PlayerPrefs.HasKey("AdvancedSetup")) { m_AdvancedSetup = (PlayerPrefs.GetInt("AdvancedSetup") != 0); }
                if (PlayerPrefs.HasKey("TradeWithChina")) { m_TradeWithChina = (PlayerPrefs.GetInt("TradeWithChina") != 0); }
                if (PlayerPrefs.HasKey("MonopolyStranglehold")) { m_MonopolyStranglehold = (PlayerPrefs.GetInt("MonopolyStranglehold") != 0); }
                // The turn count is restored exactly as stored, with no bounds applied.
                if (PlayerPrefs.HasKey("TotTurnNum")) { m_TotTurnNum = PlayerPrefs.GetInt("TotTurnNum"); }
                if (PlayerPrefs.HasKey("PhasesTogether")) { m_PhasesTogether = (PlayerPrefs.GetInt("PhasesTogether") != 0); }
                if (PlayerPrefs.HasKey("AvatarPlayerName")) { m_AvatarPlayerName = PlayerPrefs.GetString("AvatarPlayerName"); }
                if (PlayerPrefs.HasKey("Male")) { m_Male = (PlayerPrefs.GetInt("Male") != 0); }
                if (PlayerPrefs.HasKey("AvatarPlayerIconURL")) { m_AvatarPlayerIconURL = PlayerPrefs.GetString("AvatarPlayerIconURL"); }
                if (PlayerPrefs.HasKey("CurrentLanguage")) { m_CurrentLanguage = PlayerPrefs.GetString("CurrentLanguage"); }
                // The stored int is cast to RK_LANGUAGES without a range check, so a number
                // outside the enum still becomes the current language ID.
                if (PlayerPrefs.HasKey("CurrentLanguageID")) { m_CurrentLanguageID = (RK_LANGUAGES)PlayerPrefs.GetInt("CurrentLanguageID"); }
                // Volumes come back exactly as saved. Neither this step nor the setters clamp them
                // to 0-100.
                if (PlayerPrefs.HasKey("SoundVolumePercent")) { m_SoundVolumePercent = PlayerPrefs.GetFloat("SoundVolumePercent"); }
                if (PlayerPrefs.HasKey("MusicVolumePercent")) { m_MusicVolumePercent = PlayerPrefs.GetFloat("MusicVolumePercent"); }
                if (PlayerPrefs.HasKey("ActiveMessages")) { m_ActiveMessages = (PlayerPrefs.GetInt("ActiveMessages") != 0); }
                // A stored -1 restores the no-avatar state. Any other int is taken as the chosen
                // avatar without checking it against the lists.
                if (PlayerPrefs.HasKey("AvatarID")) { m_AvatarID = PlayerPrefs.GetInt("AvatarID"); }
                if (PlayerPrefs.HasKey("ActiveLogMessages")) { m_ActiveLogMessages = (PlayerPrefs.GetInt("ActiveLogMessages") != 0); }
            }
        }

        //--------------------------------------------------------------------------------------------------------

        public void SaveSettings()
        {
            // Writes the version currently held. That is 1 unless LoadSettings read another stored
            // number, in which case that number is written back.
            PlayerPrefs.SetInt("SettingsVersion", m_SettingsVersion);
            // Booleans go out as 1 or 0 so LoadSettings can restore them with a nonzero test.
            PlayerPrefs.SetInt("AdvancedSetup", (true == m_AdvancedSetup) ? 1 : 0);
            PlayerPrefs.SetInt("TradeWithChina", (true == m_TradeWithChina) ? 1 : 0);
            PlayerPrefs.SetInt("MonopolyStranglehold", (true == m_MonopolyStranglehold) ? 1 : 0);
            PlayerPrefs.SetInt("TotTurnNum", m_TotTurnNum);
            PlayerPrefs.SetInt("PhasesTogether", (true == m_PhasesTogether) ? 1 : 0);
            // Strings are written as they are. An empty icon URL, the default, is saved as an
            // empty value and restored the same way.
            PlayerPrefs.SetString("AvatarPlayerName", m_AvatarPlayerName);
            PlayerPrefs.SetInt("Male", (true == m_Male) ? 1 : 0);
            PlayerPrefs.SetString("AvatarPlayerIconURL", m_AvatarPlayerIconURL);
            PlayerPrefs.SetString("CurrentLanguage", m_CurrentLanguage);
            // Convert.ToInt32 returns the enum's underlying integer, the form LoadSettings casts
            // back.
            PlayerPrefs.SetInt("CurrentLanguageID", System.Convert.ToInt32(m_CurrentLanguageID));
            PlayerPrefs.SetFloat("SoundVolumePercent", m_SoundVolumePercent);
            PlayerPrefs.SetFloat("MusicVolumePercent", m_MusicVolumePercent);
            PlayerPrefs.SetInt("ActiveMessages", (true == m_ActiveMessages) ? 1 : 0);
            PlayerPrefs.SetInt("AvatarID", m_AvatarID);
            PlayerPrefs.SetInt("ActiveLogMessages", (true == m_ActiveLogMessages) ? 1 : 0);

            // PlayerPrefs.Save flushes the Set calls above to disk at once, rather than leaving
            // them to be written when the application quits.
            PlayerPrefs.Save();
        }

        //--------------------------------------------------------------------------------------------------------
    }
}
