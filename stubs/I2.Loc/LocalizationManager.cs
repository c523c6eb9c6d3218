// Stand-in for the I2 Localization runtime's I2.Loc.LocalizationManager (the plugin is not available here): the
// language sources (Sources[0] is the game's, read from Terms.csv), the current language, term lookup in it, and
// the re-localization of the live Localize components when the language changes.
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static List<LanguageSourceData> s_Sources;
        private static string s_CurrentLanguage;
        private static readonly List<Localize> s_LiveLocalizes = new List<Localize>();

        /// <summary>The language sources; [0] is the game's, loaded from the terms file on first use.</summary>
        public static List<LanguageSourceData> Sources
        {
            get
            {
                if (s_Sources == null)
                {
                    s_Sources = new List<LanguageSourceData>();
                    s_Sources.Add(new LanguageSourceData());
                }
                return s_Sources;
            }
        }

        /// <summary>
        /// The language terms are read in; the first language of the sources until set. Setting it
        /// to a language no source has is ignored; a change re-localizes the live Localize
        /// components.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                if (s_CurrentLanguage == null || !HasLanguage(s_CurrentLanguage))
                {
                    s_CurrentLanguage = null;
                    foreach (LanguageSourceData source in Sources)
                    {
                        List<string> languages = source.GetLanguages();
                        if (languages.Count > 0)
                        {
                            s_CurrentLanguage = languages[0];
                            break;
                        }
                    }
                }
                return s_CurrentLanguage;
            }
            set
            {
                if (!HasLanguage(value) || value == CurrentLanguage)
                    return;

                s_CurrentLanguage = value;
                LocalizeAll();
            }
        }

        public static bool HasLanguage(string Language)
        {
            if (string.IsNullOrEmpty(Language))
                return false;

            foreach (LanguageSourceData source in Sources)
            {
                if (source.HasLanguage(Language))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The term's text in the current language, from the first source holding it; null when
        /// no source has a text for it.
        /// </summary>
        public static string GetTranslation(string Term)
        {
            string language = CurrentLanguage;
            foreach (LanguageSourceData source in Sources)
            {
                string translation = source.GetTranslation(Term, language);
                if (translation != null)
                    return translation;
            }
            return null;
        }

        /// <summary>Localizes every live (enabled) Localize component again.</summary>
        internal static void LocalizeAll()
        {
            foreach (Localize localize in new List<Localize>(s_LiveLocalizes))
            {
                // A destroyed component equals null (Unity's rule): it is dropped.
                if (localize == null)
                    s_LiveLocalizes.Remove(localize);
                else
                    localize.OnLocalize();
            }
        }

        internal static void AddLive(Localize localize)
        {
            if (!s_LiveLocalizes.Contains(localize))
                s_LiveLocalizes.Add(localize);
        }

        internal static void RemoveLive(Localize localize)
        {
            s_LiveLocalizes.Remove(localize);
        }
    }
}
