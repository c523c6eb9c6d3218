/*
 * Gives each of 220 localization terms a static string property, so callers can write
 * ScriptLocalization.LOBBY instead of passing the key string themselves. Every getter hands its
 * own key literal to LocalizationManager.GetTranslation and returns that call's result as is. The
 * class has no fields, so it stores no earlier result and needs no set-up call. Lookups therefore
 * depend only on the state LocalizationManager holds when a property is read. Properties are
 * listed in ordinal order of their names, and each key equals its property name except
 * SCANDINAVIAN_CANADA, whose key has a space.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Being static, the class cannot be instantiated or subclassed, and every member is reached
    /// through the type name. Adding a term means adding one property with the same getter shape.
    /// Its position should follow ordinal name order so the listing stays searchable.
    /// </summary>
    public static class ScriptLocalization
    {
        /// <summary>
        /// Each read performs a fresh lookup. If the value is read twice and LocalizationManager's
        /// state changes in between, the two reads can return different text. Callers that need a
        /// stable string for one frame or message should hold their own copy.
        /// </summary>
        public static string ACTIVEMULTIPLAYER
        {
            get
            {
                // The string literal, not the property name, decides which term is fetched.
                // Renaming the property leaves the lookup unchanged, while editing the literal
                // points the property at a different term. No check or fallback follows the call,
                // so whatever GetTranslation returns, null or empty included, reaches the caller
                // untouched.
                return LocalizationManager.GetTranslation("ACTIVEMULTIPLAYER");
            }
        }

        /// <summary>
        /// This opens the AT_A group of nineteen keys, AT_A1 through AT_A19, with no number
        /// missing. The numbers are compared as text, not as integers, which is why AT_A10 appears
        /// right after AT_A1.
        /// </summary>
        public static string AT_A1
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A1");
            }
        }

        /// <summary>
        /// For AT_A10 against AT_A2, the first four characters match and the fifth decides it: '1'
        /// (0x31) is below '2' (0x32). So AT_A10 through AT_A19 all sort before AT_A2. A new AT_A20
        /// would belong between AT_A2 and AT_A3 under the same rule.
        /// </summary>
        public static string AT_A10
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A10");
            }
        }

        public static string AT_A11
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A11");
            }
        }

        public static string AT_A12
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A12");
            }
        }

        public static string AT_A13
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A13");
            }
        }

        public static string AT_A14
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A14");
            }
        }

        public static string AT_A15
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A15");
            }
        }

        public static string AT_A16
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A16");
            }
        }

        public static string AT_A17
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A17");
            }
        }

        /// <summary>
        /// AT_A18 and AT_A19 sit at the tail of the two-digit run. The character after "AT_A1" is
        /// '8' or '9' here, still below '2', so both come before AT_A2.
        /// </summary>
        public static string AT_A18
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A18");
            }
        }

        public static string AT_A19
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A19");
            }
        }

        /// <summary>
        /// AT_A2 follows AT_A19 because the comparison reaches the fifth character and finds '2'
        /// above '1'. The extra length of AT_A19 never matters once an earlier character differs.
        /// </summary>
        public static string AT_A2
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A2");
            }
        }

        public static string AT_A3
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A3");
            }
        }

        public static string AT_A4
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A4");
            }
        }

        public static string AT_A5
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A5");
            }
        }

        public static string AT_A6
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A6");
            }
        }

        public static string AT_A7
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A7");
            }
        }

        public static string AT_A8
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A8");
            }
        }

        /// <summary>
        /// AT_A9 closes the AT_A group. The next key, AVATARICON, differs at the second character:
        /// 'V' (0x56) is above 'T' (0x54), so every AT_ key precedes every AVATAR key.
        /// </summary>
        public static string AT_A9
        {
            get
            {
                return LocalizationManager.GetTranslation("AT_A9");
            }
        }

        /// <summary>
        /// AVATARICON, AVATARNAME and AVATARS share the prefix "AVATAR" and are told apart at the
        /// seventh character. 'I' &lt; 'N' &lt; 'S' gives the order shown.
        /// </summary>
        public static string AVATARICON
        {
            get
            {
                return LocalizationManager.GetTranslation("AVATARICON");
            }
        }

        public static string AVATARNAME
        {
            get
            {
                return LocalizationManager.GetTranslation("AVATARNAME");
            }
        }

        /// <summary>
        /// AVATARS differs from AVATARNAME only after the shared six letters. Reading one never
        /// returns the other's translation, because each getter passes its own literal.
        /// </summary>
        public static string AVATARS
        {
            get
            {
                return LocalizationManager.GetTranslation("AVATARS");
            }
        }

        /// <summary>
        /// CONCEPT, CREDITS and DEVELOPMENT are single-word keys without a group prefix. They slot
        /// into the ordinal sequence directly by their leading letters, 'C' before 'D', and 'O'
        /// before 'R' after the shared 'C'.
        /// </summary>
        public static string CONCEPT
        {
            get
            {
                return LocalizationManager.GetTranslation("CONCEPT");
            }
        }

        public static string CREDITS
        {
            get
            {
                return LocalizationManager.GetTranslation("CREDITS");
            }
        }

        public static string DEVELOPMENT
        {
            get
            {
                return LocalizationManager.GetTranslation("DEVELOPMENT");
            }
        }

        /// <summary>
        /// EM_USEDAVATAR is the only key here with the EM_ prefix. It sorts after DEVELOPMENT on
        /// the first letter and before GAMEDESC the same way.
        /// </summary>
        public static string EM_USEDAVATAR
        {
            get
            {
                return LocalizationManager.GetTranslation("EM_USEDAVATAR");
            }
        }

        /// <summary>
        /// GAMEDESC and GAMESERVER share "GAME" and split at the fifth character, 'D' before 'S'.
        /// </summary>
        public static string GAMEDESC
        {
            get
            {
                return LocalizationManager.GetTranslation("GAMEDESC");
            }
        }

        public static string GAMESERVER
        {
            get
            {
                return LocalizationManager.GetTranslation("GAMESERVER");
            }
        }

        /// <summary>
        /// This opens the IM_ group of eleven keys, ending at IM_VALIDNAME. IM_3ATLEAST comes first
        /// because the digit '3' (0x33) is below every uppercase letter, so any IM_ key starting
        /// with a digit would sort ahead of all lettered ones.
        /// </summary>
        public static string IM_3ATLEAST
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_3ATLEAST");
            }
        }

        /// <summary>
        /// IM_CLICKONELEMENT precedes IM_CONNECTED because, after the shared "IM_C", 'L' sorts
        /// below 'O'.
        /// </summary>
        public static string IM_CLICKONELEMENT
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_CLICKONELEMENT");
            }
        }

        public static string IM_CONNECTED
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_CONNECTED");
            }
        }

        /// <summary>
        /// IM_DISCONNECTED and IM_CONNECTED are separate keys with separate terms. A caller showing
        /// a connection change must pick the matching property, since neither getter looks at any
        /// connection state.
        /// </summary>
        public static string IM_DISCONNECTED
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_DISCONNECTED");
            }
        }

        public static string IM_EMPTYTERRITORY
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_EMPTYTERRITORY");
            }
        }

        public static string IM_NOTMASTER
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_NOTMASTER");
            }
        }

        /// <summary>
        /// IM_PLACEASSET and WM_PLACEASSET, further down, share the suffix but not the prefix. They
        /// are distinct lookups, and changing the term behind one leaves the other as it was.
        /// </summary>
        public static string IM_PLACEASSET
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_PLACEASSET");
            }
        }

        public static string IM_SELECTCONTINENT
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_SELECTCONTINENT");
            }
        }

        /// <summary>
        /// IM_SELECTCONTINENTONLY follows IM_SELECTCONTINENT because the shorter string is a prefix
        /// of the longer one, and a prefix sorts first in ordinal order. IM_SELECTMATERIAL then
        /// follows because 'M' is above 'C' at the first differing position.
        /// </summary>
        public static string IM_SELECTCONTINENTONLY
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_SELECTCONTINENTONLY");
            }
        }

        public static string IM_SELECTMATERIAL
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_SELECTMATERIAL");
            }
        }

        public static string IM_VALIDNAME
        {
            get
            {
                return LocalizationManager.GetTranslation("IM_VALIDNAME");
            }
        }

        /// <summary>
        /// INFOMSG comes after every IM_ key because the second character decides: 'N' (0x4E) is
        /// above 'M' (0x4D). The underscore in the IM_ keys is never reached in that comparison.
        /// </summary>
        public static string INFOMSG
        {
            get
            {
                return LocalizationManager.GetTranslation("INFOMSG");
            }
        }

        public static string LANGUAGE
        {
            get
            {
                return LocalizationManager.GetTranslation("LANGUAGE");
            }
        }

        /// <summary>
        /// LANGUAGE, LOBBY and LOCAL are ordered by their second and third characters. 'A' &lt; 'O'
        /// puts LANGUAGE first, and then "LOB" &lt; "LOC" places LOBBY before LOCAL.
        /// </summary>
        public static string LOBBY
        {
            get
            {
                return LocalizationManager.GetTranslation("LOBBY");
            }
        }

        public static string LOCAL
        {
            get
            {
                return LocalizationManager.GetTranslation("LOCAL");
            }
        }

        /// <summary>
        /// MATCH, MATCHMAKING and MATCHSTATUS show the prefix rule twice. The bare MATCH sorts
        /// first, and the two longer keys split at their sixth character, 'M' before 'S'.
        /// </summary>
        public static string MATCH
        {
            get
            {
                return LocalizationManager.GetTranslation("MATCH");
            }
        }

        public static string MATCHMAKING
        {
            get
            {
                return LocalizationManager.GetTranslation("MATCHMAKING");
            }
        }

        public static string MATCHSTATUS
        {
            get
            {
                return LocalizationManager.GetTranslation("MATCHSTATUS");
            }
        }

        public static string MUSIC
        {
            get
            {
                return LocalizationManager.GetTranslation("MUSIC");
            }
        }

        /// <summary>
        /// OBJECTIVES and ONLINE sort ahead of every O_A key. Their second characters, 'B' (0x42)
        /// and 'N' (0x4E), are both below the underscore (0x5F), which is the second character of
        /// each O_A key.
        /// </summary>
        public static string OBJECTIVES
        {
            get
            {
                return LocalizationManager.GetTranslation("OBJECTIVES");
            }
        }

        public static string ONLINE
        {
            get
            {
                return LocalizationManager.GetTranslation("ONLINE");
            }
        }

        /// <summary>
        /// This opens the O_A&lt;n&gt;_T&lt;m&gt; keys. The n values run over the same numbers as
        /// the AT_A keys, 1 to 19, and each n has its own contiguous run of T numbers starting at
        /// T1. Here n=10 has T1 to T3.
        /// </summary>
        public static string O_A10_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A10_T1");
            }
        }

        public static string O_A10_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A10_T2");
            }
        }

        public static string O_A10_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A10_T3");
            }
        }

        /// <summary>
        /// The n=11 run has four keys, T1 to T4, one more than n=10. Within a run, T numbers are
        /// single digits, so they compare as plain digit characters and stay in numeric order.
        /// </summary>
        public static string O_A11_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A11_T1");
            }
        }

        public static string O_A11_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A11_T2");
            }
        }

        public static string O_A11_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A11_T3");
            }
        }

        public static string O_A11_T4
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A11_T4");
            }
        }

        public static string O_A12_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A12_T1");
            }
        }

        public static string O_A12_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A12_T2");
            }
        }

        public static string O_A12_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A12_T3");
            }
        }

        /// <summary>
        /// The n=13 and n=14 runs each have only T1 and T2. No getter checks whether a T number
        /// exists, so a caller must use only the properties defined here for each n.
        /// </summary>
        public static string O_A13_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A13_T1");
            }
        }

        public static string O_A13_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A13_T2");
            }
        }

        public static string O_A14_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A14_T1");
            }
        }

        public static string O_A14_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A14_T2");
            }
        }

        public static string O_A15_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A15_T1");
            }
        }

        public static string O_A15_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A15_T2");
            }
        }

        public static string O_A15_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A15_T3");
            }
        }

        /// <summary>
        /// The n=16 run has five keys, T1 through T5, running down to O_A16_T5.
        /// </summary>
        public static string O_A16_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A16_T1");
            }
        }

        public static string O_A16_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A16_T2");
            }
        }

        public static string O_A16_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A16_T3");
            }
        }

        public static string O_A16_T4
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A16_T4");
            }
        }

        public static string O_A16_T5
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A16_T5");
            }
        }

        /// <summary>
        /// The n=17 run has T1 to T3. It sits between n=16 and n=18 because only the fifth
        /// character differs, '7' falling between '6' and '8'.
        /// </summary>
        public static string O_A17_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A17_T1");
            }
        }

        public static string O_A17_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A17_T2");
            }
        }

        public static string O_A17_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A17_T3");
            }
        }

        public static string O_A18_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A18_T1");
            }
        }

        public static string O_A18_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A18_T2");
            }
        }

        public static string O_A18_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A18_T3");
            }
        }

        /// <summary>
        /// The n=19 run, T1 to T3, is the last of the two-digit numbers. After it the listing
        /// returns to single-digit n values.
        /// </summary>
        public static string O_A19_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A19_T1");
            }
        }

        public static string O_A19_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A19_T2");
            }
        }

        public static string O_A19_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A19_T3");
            }
        }

        /// <summary>
        /// O_A1_T1 follows O_A19_T3 even though 1 &lt; 19 as numbers. After the shared "O_A1", the
        /// next character is '_' (0x5F) here but a digit (0x30 to 0x39) in the two-digit keys.
        /// Digits are lower, so O_A10 through O_A19 all come first.
        /// </summary>
        public static string O_A1_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A1_T1");
            }
        }

        public static string O_A1_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A1_T2");
            }
        }

        /// <summary>
        /// The n=2 run has four keys, T1 to T4. It sorts after all n=1x keys for the same reason
        /// AT_A2 follows AT_A19.
        /// </summary>
        public static string O_A2_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A2_T1");
            }
        }

        public static string O_A2_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A2_T2");
            }
        }

        public static string O_A2_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A2_T3");
            }
        }

        public static string O_A2_T4
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A2_T4");
            }
        }

        public static string O_A3_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A3_T1");
            }
        }

        public static string O_A3_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A3_T2");
            }
        }

        public static string O_A3_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A3_T3");
            }
        }

        public static string O_A4_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A4_T1");
            }
        }

        public static string O_A4_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A4_T2");
            }
        }

        public static string O_A4_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A4_T3");
            }
        }

        public static string O_A5_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A5_T1");
            }
        }

        public static string O_A5_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A5_T2");
            }
        }

        public static string O_A5_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A5_T3");
            }
        }

        /// <summary>
        /// The n=6 run is the longest, with seven keys from O_A6_T1 to O_A6_T7 and no gap. A new T8
        /// would still sort correctly as a single digit, but a T10 would land between T1 and T2.
        /// </summary>
        public static string O_A6_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A6_T1");
            }
        }

        public static string O_A6_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A6_T2");
            }
        }

        public static string O_A6_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A6_T3");
            }
        }

        public static string O_A6_T4
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A6_T4");
            }
        }

        public static string O_A6_T5
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A6_T5");
            }
        }

        public static string O_A6_T6
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A6_T6");
            }
        }

        public static string O_A6_T7
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A6_T7");
            }
        }

        public static string O_A7_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A7_T1");
            }
        }

        public static string O_A7_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A7_T2");
            }
        }

        public static string O_A7_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A7_T3");
            }
        }

        /// <summary>
        /// The n=8 run covers T1 to T3, like most runs here.
        /// </summary>
        public static string O_A8_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A8_T1");
            }
        }

        public static string O_A8_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A8_T2");
            }
        }

        public static string O_A8_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A8_T3");
            }
        }

        /// <summary>
        /// The n=9 run has five keys, T1 to T5, and is the last O_A run.
        /// </summary>
        public static string O_A9_T1
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A9_T1");
            }
        }

        public static string O_A9_T2
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A9_T2");
            }
        }

        public static string O_A9_T3
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A9_T3");
            }
        }

        public static string O_A9_T4
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A9_T4");
            }
        }

        /// <summary>
        /// O_A9_T5 is the final O_A key. PLAYER follows because 'P' is above 'O' at the first
        /// character.
        /// </summary>
        public static string O_A9_T5
        {
            get
            {
                return LocalizationManager.GetTranslation("O_A9_T5");
            }
        }

        /// <summary>
        /// PLAYER and PLAYERS are separate terms. The shorter key is a prefix of the longer, so it
        /// sorts first, and the getters apply no plural rule of their own.
        /// </summary>
        public static string PLAYER
        {
            get
            {
                return LocalizationManager.GetTranslation("PLAYER");
            }
        }

        public static string PLAYERS
        {
            get
            {
                return LocalizationManager.GetTranslation("PLAYERS");
            }
        }

        public static string PROFILE
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE");
            }
        }

        /// <summary>
        /// QUIT precedes QUITMATCH by the prefix rule. Each still triggers its own lookup with its
        /// own literal.
        /// </summary>
        public static string QUIT
        {
            get
            {
                return LocalizationManager.GetTranslation("QUIT");
            }
        }

        public static string QUITMATCH
        {
            get
            {
                return LocalizationManager.GetTranslation("QUITMATCH");
            }
        }

        /// <summary>
        /// RESUMEMATCH comes before the RM_ group because its second character 'E' is below 'M'.
        /// </summary>
        public static string RESUMEMATCH
        {
            get
            {
                return LocalizationManager.GetTranslation("RESUMEMATCH");
            }
        }

        /// <summary>
        /// This opens the RM_ group of twenty-five keys, RM_ANTIMONY through RM_VANADIUM, in
        /// ordinal order. Keys with near-identical beginnings, such as RM_BARYTE, RM_BERYLLIUM,
        /// RM_BISMUTH and RM_BORATE, are separated by their fifth character.
        /// </summary>
        public static string RM_ANTIMONY
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_ANTIMONY");
            }
        }

        public static string RM_BARYTE
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_BARYTE");
            }
        }

        public static string RM_BERYLLIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_BERYLLIUM");
            }
        }

        public static string RM_BISMUTH
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_BISMUTH");
            }
        }

        public static string RM_BORATE
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_BORATE");
            }
        }

        public static string RM_COBALT
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_COBALT");
            }
        }

        public static string RM_FLUORSPAR
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_FLUORSPAR");
            }
        }

        public static string RM_GALLIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_GALLIUM");
            }
        }

        /// <summary>
        /// RM_GALLIUM and RM_GERMANIUM split at the fifth character, 'A' before 'E'. The same
        /// pattern orders RM_HAFNIUM, RM_HELIUM and RM_HREE that follow.
        /// </summary>
        public static string RM_GERMANIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_GERMANIUM");
            }
        }

        public static string RM_HAFNIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_HAFNIUM");
            }
        }

        public static string RM_HELIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_HELIUM");
            }
        }

        /// <summary>
        /// RM_HREE and RM_LREE are short keys taken exactly as written. They are looked up like any
        /// other key, with no expansion or case change applied in this class.
        /// </summary>
        public static string RM_HREE
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_HREE");
            }
        }

        public static string RM_INDIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_INDIUM");
            }
        }

        public static string RM_LREE
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_LREE");
            }
        }

        public static string RM_MAGNESIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_MAGNESIUM");
            }
        }

        /// <summary>
        /// RM_NATURALGRAPHITE precedes RM_NIOBIUM because 'A' is below 'I'. Key length has no
        /// effect once a character differs.
        /// </summary>
        public static string RM_NATURALGRAPHITE
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_NATURALGRAPHITE");
            }
        }

        public static string RM_NIOBIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_NIOBIUM");
            }
        }

        public static string RM_PGM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_PGM");
            }
        }

        /// <summary>
        /// RM_PHOSPHATEROCKS and RM_PHOSPHATES share "RM_PHOSPHATE" and split at the next
        /// character. 'R' (0x52) is below 'S' (0x53), so the longer key comes first.
        /// </summary>
        public static string RM_PHOSPHATEROCKS
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_PHOSPHATEROCKS");
            }
        }

        public static string RM_PHOSPHATES
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_PHOSPHATES");
            }
        }

        public static string RM_SCANDIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_SCANDIUM");
            }
        }

        public static string RM_SILICONMETAL
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_SILICONMETAL");
            }
        }

        public static string RM_TANTALUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_TANTALUM");
            }
        }

        public static string RM_TUNGSTEN
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_TUNGSTEN");
            }
        }

        /// <summary>
        /// RM_VANADIUM ends the RM_ group. ROOM follows because, at the second character, 'O' is
        /// above 'M'.
        /// </summary>
        public static string RM_VANADIUM
        {
            get
            {
                return LocalizationManager.GetTranslation("RM_VANADIUM");
            }
        }

        public static string ROOM
        {
            get
            {
                return LocalizationManager.GetTranslation("ROOM");
            }
        }

        /// <summary>
        /// RULEADVSETUP, RULEMONOPOLY and RULETRADECHINA share "RULE" and are ordered by the fifth
        /// character: 'A', 'M', 'T'.
        /// </summary>
        public static string RULEADVSETUP
        {
            get
            {
                return LocalizationManager.GetTranslation("RULEADVSETUP");
            }
        }

        public static string RULEMONOPOLY
        {
            get
            {
                return LocalizationManager.GetTranslation("RULEMONOPOLY");
            }
        }

        public static string RULETRADECHINA
        {
            get
            {
                return LocalizationManager.GetTranslation("RULETRADECHINA");
            }
        }

        /// <summary>
        /// This is the one property whose key differs from its name. A C# identifier cannot contain
        /// a space, so the property uses an underscore while the literal keeps the space. Passing
        /// "SCANDINAVIAN_CANADA" with an underscore would be a different key.
        /// </summary>
        public static string SCANDINAVIAN_CANADA
        {
            get
            {
                return LocalizationManager.GetTranslation("SCANDINAVIAN CANADA");
            }
        }

        /// <summary>
        /// SELECTROOM sorts after SCANDINAVIAN_CANADA because 'E' is above 'C' at the second
        /// character. SETTINGS then follows because 'T' is above 'L' at the third.
        /// </summary>
        public static string SELECTROOM
        {
            get
            {
                return LocalizationManager.GetTranslation("SELECTROOM");
            }
        }

        public static string SETTINGS
        {
            get
            {
                return LocalizationManager.GetTranslation("SETTINGS");
            }
        }

        public static string SOUND
        {
            get
            {
                return LocalizationManager.GetTranslation("SOUND");
            }
        }

        /// <summary>
        /// TOTTURN precedes the TR_ group because its second character 'O' is below 'R'.
        /// </summary>
        public static string TOTTURN
        {
            get
            {
                return LocalizationManager.GetTranslation("TOTTURN");
            }
        }

        /// <summary>
        /// This opens the TR_ group of thirty-eight keys, TR_ALASKA through TR_WESTERNUSA. Each is
        /// looked up with its literal exactly as spelled, and changing any letter changes which
        /// term is requested.
        /// </summary>
        public static string TR_ALASKA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_ALASKA");
            }
        }

        /// <summary>
        /// TR_ARABIC_PENINSULA contains a second underscore. It is still compared character by
        /// character: after "TR_AR", 'A' is below 'G', which places it before TR_ARGENTINA.
        /// </summary>
        public static string TR_ARABIC_PENINSULA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_ARABIC_PENINSULA");
            }
        }

        public static string TR_ARGENTINA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_ARGENTINA");
            }
        }

        public static string TR_AUSTRALIA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_AUSTRALIA");
            }
        }

        public static string TR_BOLIVIA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_BOLIVIA");
            }
        }

        /// <summary>
        /// TR_BRASIL precedes TR_BRITISHISLES because 'A' is below 'I' at the sixth character.
        /// </summary>
        public static string TR_BRASIL
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_BRASIL");
            }
        }

        public static string TR_BRITISHISLES
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_BRITISHISLES");
            }
        }

        public static string TR_CANADA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_CANADA");
            }
        }

        public static string TR_CHINA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_CHINA");
            }
        }

        public static string TR_COLOMBIA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_COLOMBIA");
            }
        }

        public static string TR_CONGO
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_CONGO");
            }
        }

        public static string TR_CUBA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_CUBA");
            }
        }

        /// <summary>
        /// TR_EASTERUSA and TR_EGYPT split at the fifth character, 'A' before 'G'. The key is sent
        /// exactly as written here.
        /// </summary>
        public static string TR_EASTERUSA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_EASTERUSA");
            }
        }

        public static string TR_EGYPT
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_EGYPT");
            }
        }

        public static string TR_FRANCE
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_FRANCE");
            }
        }

        public static string TR_GERMANY
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_GERMANY");
            }
        }

        public static string TR_INDIA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_INDIA");
            }
        }

        public static string TR_IRAN
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_IRAN");
            }
        }

        public static string TR_JAPAN
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_JAPAN");
            }
        }

        public static string TR_KAZAKISTAN
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_KAZAKISTAN");
            }
        }

        public static string TR_MEXICO
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_MEXICO");
            }
        }

        /// <summary>
        /// TR_MONGOLIA and TR_MOROCCO share "TR_MO" and split at 'N' versus 'R'. TR_MEXICO comes
        /// before both because 'E' is below 'O'.
        /// </summary>
        public static string TR_MONGOLIA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_MONGOLIA");
            }
        }

        public static string TR_MOROCCO
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_MOROCCO");
            }
        }

        /// <summary>
        /// TR_NEWGUINEA precedes TR_NEWZEALAND after the shared "TR_NEW", because 'G' is below 'Z'.
        /// </summary>
        public static string TR_NEWGUINEA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_NEWGUINEA");
            }
        }

        public static string TR_NEWZEALAND
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_NEWZEALAND");
            }
        }

        public static string TR_NIGERIA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_NIGERIA");
            }
        }

        public static string TR_PERU
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_PERU");
            }
        }

        public static string TR_QUEBEC
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_QUEBEC");
            }
        }

        public static string TR_RUSSIA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_RUSSIA");
            }
        }

        public static string TR_RWANDA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_RWANDA");
            }
        }

        /// <summary>
        /// TR_SCANDINAVIAN and the earlier SCANDINAVIAN_CANADA are unrelated lookups with different
        /// keys. Reading one never yields the other's text.
        /// </summary>
        public static string TR_SCANDINAVIAN
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_SCANDINAVIAN");
            }
        }

        public static string TR_SOUTHAFRICA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_SOUTHAFRICA");
            }
        }

        public static string TR_SPAIN
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_SPAIN");
            }
        }

        /// <summary>
        /// TR_SYBERIA sorts after TR_SPAIN because 'Y' is above 'P', and it is fetched with its
        /// literal exactly as shown.
        /// </summary>
        public static string TR_SYBERIA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_SYBERIA");
            }
        }

        public static string TR_TURKEY
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_TURKEY");
            }
        }

        public static string TR_UCRAINE
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_UCRAINE");
            }
        }

        public static string TR_VIETNAM
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_VIETNAM");
            }
        }

        /// <summary>
        /// TR_WESTERNUSA ends the TR_ group. TYPENAME follows because 'Y' is above 'R' at the
        /// second character.
        /// </summary>
        public static string TR_WESTERNUSA
        {
            get
            {
                return LocalizationManager.GetTranslation("TR_WESTERNUSA");
            }
        }

        public static string TYPENAME
        {
            get
            {
                return LocalizationManager.GetTranslation("TYPENAME");
            }
        }

        /// <summary>
        /// TYPENAME and TYPEROOMNAME split at the fifth character, 'N' before 'R'.
        /// </summary>
        public static string TYPEROOMNAME
        {
            get
            {
                return LocalizationManager.GetTranslation("TYPEROOMNAME");
            }
        }

        /// <summary>
        /// VP is read the same way as every other term. Its getter passes the literal "VP" and
        /// returns the result unchanged.
        /// </summary>
        public static string VP
        {
            get
            {
                return LocalizationManager.GetTranslation("VP");
            }
        }

        /// <summary>
        /// This opens the WM_ group of twenty-five keys, the final group in the class. Like every
        /// group here, its members are ordered ordinally by the text after the prefix.
        /// </summary>
        public static string WM_ALREADYINROOM
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_ALREADYINROOM");
            }
        }

        /// <summary>
        /// WM_ALREADYSELECTED is a prefix of WM_ALREADYSELECTEDCONTINENT and
        /// WM_ALREADYSELECTEDTERRITORY, so it sorts first. The two longer keys then split at 'C'
        /// versus 'T'.
        /// </summary>
        public static string WM_ALREADYSELECTED
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_ALREADYSELECTED");
            }
        }

        public static string WM_ALREADYSELECTEDCONTINENT
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_ALREADYSELECTEDCONTINENT");
            }
        }

        public static string WM_ALREADYSELECTEDTERRITORY
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_ALREADYSELECTEDTERRITORY");
            }
        }

        public static string WM_BEENDISCONNECTED
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_BEENDISCONNECTED");
            }
        }

        /// <summary>
        /// WM_CANPLAY, WM_CANTPLACEASSET and WM_CANTSELECTMATERIAL share "WM_CAN". The bare 'P'
        /// after "CAN" sorts below 'T', so WM_CANPLAY comes first.
        /// </summary>
        public static string WM_CANPLAY
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_CANPLAY");
            }
        }

        public static string WM_CANTPLACEASSET
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_CANTPLACEASSET");
            }
        }

        public static string WM_CANTSELECTMATERIAL
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_CANTSELECTMATERIAL");
            }
        }

        public static string WM_DONTPLAY
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_DONTPLAY");
            }
        }

        public static string WM_HAVENTSELECTEDCONTINENT
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_HAVENTSELECTEDCONTINENT");
            }
        }

        public static string WM_INVALIDROOM
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_INVALIDROOM");
            }
        }

        public static string WM_JUSTRECONNECTED
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_JUSTRECONNECTED");
            }
        }

        public static string WM_LEAVINGMATCH
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_LEAVINGMATCH");
            }
        }

        public static string WM_MAXPLAYERS
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_MAXPLAYERS");
            }
        }

        /// <summary>
        /// WM_NEIGHTBORSTARTING is looked up with its key exactly as spelled. The same spelling
        /// appears in WM_SELECTNEIGHTBOR, and each key must match its term letter for letter.
        /// </summary>
        public static string WM_NEIGHTBORSTARTING
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_NEIGHTBORSTARTING");
            }
        }

        public static string WM_NOTTHEOWNER
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_NOTTHEOWNER");
            }
        }

        public static string WM_PLACEASSET
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_PLACEASSET");
            }
        }

        public static string WM_PLAYERDISCONNECTED
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_PLAYERDISCONNECTED");
            }
        }

        /// <summary>
        /// WM_SELECTEDALLTERRITORY and WM_SELECTEDUNSELECTEDCONTINENT come before
        /// WM_SELECTNEIGHTBOR. After "WM_SELECT", 'E' is below 'N'.
        /// </summary>
        public static string WM_SELECTEDALLTERRITORY
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_SELECTEDALLTERRITORY");
            }
        }

        public static string WM_SELECTEDUNSELECTEDCONTINENT
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_SELECTEDUNSELECTEDCONTINENT");
            }
        }

        public static string WM_SELECTNEIGHTBOR
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_SELECTNEIGHTBOR");
            }
        }

        /// <summary>
        /// WM_SELECTOTHERMATERIAL precedes WM_SELECTTERRITORIES because 'O' is below 'T' after the
        /// shared "WM_SELECT".
        /// </summary>
        public static string WM_SELECTOTHERMATERIAL
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_SELECTOTHERMATERIAL");
            }
        }

        public static string WM_SELECTTERRITORIES
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_SELECTTERRITORIES");
            }
        }

        /// <summary>
        /// WM_YOUAREDISCONNCTED is sent with its literal exactly as written.
        /// WM_YOUSELECTEDCONTINENT follows because, after "WM_YOU", 'A' is below 'S'.
        /// </summary>
        public static string WM_YOUAREDISCONNCTED
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_YOUAREDISCONNCTED");
            }
        }

        /// <summary>
        /// This last property closes the ordinal listing. Any new key sorting after
        /// WM_YOUSELECTEDCONTINENT would go below it.
        /// </summary>
        public static string WM_YOUSELECTEDCONTINENT
        {
            get
            {
                return LocalizationManager.GetTranslation("WM_YOUSELECTEDCONTINENT");
            }
        }
    }
}
