/*
 * Exposes a fixed set of string keys as public constants, so a caller writes ScriptTerms.LOBBY
 * instead of the literal and a mistyped name fails at compile time rather than passing a wrong
 * string. Every value equals its identifier except SCANDINAVIAN_CANADA, whose value holds a space.
 * Members run in ordinal (character-code) order of their values, which groups the prefixed
 * families AT_, IM_, O_, RM_, TR_ and WM_ together. Being const, the values are copied into
 * calling code when it compiles, so editing one needs those callers rebuilt.
 */
namespace I2.Loc
{
    /// <summary>
    /// Static and holding only const fields, the class has no state and needs no initialization,
    /// and its members can appear where C# demands constant expressions, such as switch case labels
    /// and attribute arguments.
    /// </summary>
    public static class ScriptTerms
    {
        /// <summary>
        /// Each value spells its identifier exactly, case included; renaming the identifier leaves
        /// the string unchanged, while editing the string changes the key every caller passes with
        /// no compile error.
        /// </summary>
        public const string ACTIVEMULTIPLAYER = "ACTIVEMULTIPLAYER";
        /// <summary>
        /// The AT_ family covers A1 through A19, nineteen constants; ordinal order puts AT_A10 to
        /// AT_A19 between AT_A1 and AT_A2 because '1' sorts before '2', and an added AT_A20 would
        /// fall after AT_A2 and before AT_A3.
        /// </summary>
        public const string AT_A1 = "AT_A1";
        public const string AT_A10 = "AT_A10";
        public const string AT_A11 = "AT_A11";
        public const string AT_A12 = "AT_A12";
        public const string AT_A13 = "AT_A13";
        public const string AT_A14 = "AT_A14";
        public const string AT_A15 = "AT_A15";
        public const string AT_A16 = "AT_A16";
        public const string AT_A17 = "AT_A17";
        public const string AT_A18 = "AT_A18";
        public const string AT_A19 = "AT_A19";
        /// <summary>
        /// The single-digit run resumes here after the two-digit block and continues to AT_A9.
        /// </summary>
        public const string AT_A2 = "AT_A2";
        public const string AT_A3 = "AT_A3";
        public const string AT_A4 = "AT_A4";
        public const string AT_A5 = "AT_A5";
        public const string AT_A6 = "AT_A6";
        public const string AT_A7 = "AT_A7";
        public const string AT_A8 = "AT_A8";
        public const string AT_A9 = "AT_A9";
        /// <summary>
        /// These three share a prefix but no underscore, so they sort as plain words: 'N' before
        /// 'S' puts AVATARNAME ahead of AVATARS.
        /// </summary>
        public const string AVATARICON = "AVATARICON";
        public const string AVATARNAME = "AVATARNAME";
        public const string AVATARS = "AVATARS";
        public const string CONCEPT = "CONCEPT";
        public const string CREDITS = "CREDITS";
        public const string DEVELOPMENT = "DEVELOPMENT";
        /// <summary>
        /// EM_USEDAVATAR is the only constant with the EM_ prefix.
        /// </summary>
        public const string EM_USEDAVATAR = "EM_USEDAVATAR";
        public const string GAMEDESC = "GAMEDESC";
        public const string GAMESERVER = "GAMESERVER";
        /// <summary>
        /// IM_3ATLEAST heads the IM_ family because the digit '3' has a lower character code than
        /// any uppercase letter.
        /// </summary>
        public const string IM_3ATLEAST = "IM_3ATLEAST";
        public const string IM_CLICKONELEMENT = "IM_CLICKONELEMENT";
        public const string IM_CONNECTED = "IM_CONNECTED";
        public const string IM_DISCONNECTED = "IM_DISCONNECTED";
        public const string IM_EMPTYTERRITORY = "IM_EMPTYTERRITORY";
        public const string IM_NOTMASTER = "IM_NOTMASTER";
        public const string IM_PLACEASSET = "IM_PLACEASSET";
        public const string IM_SELECTCONTINENT = "IM_SELECTCONTINENT";
        public const string IM_SELECTCONTINENTONLY = "IM_SELECTCONTINENTONLY";
        public const string IM_SELECTMATERIAL = "IM_SELECTMATERIAL";
        public const string IM_VALIDNAME = "IM_VALIDNAME";
        /// <summary>
        /// INFOMSG sorts after every IM_ key because 'N' follows 'M' in the second character.
        /// </summary>
        public const string INFOMSG = "INFOMSG";
        public const string LANGUAGE = "LANGUAGE";
        public const string LOBBY = "LOBBY";
        public const string LOCAL = "LOCAL";
        public const string MATCH = "MATCH";
        public const string MATCHMAKING = "MATCHMAKING";
        public const string MATCHSTATUS = "MATCHSTATUS";
        public const string MUSIC = "MUSIC";
        public const string OBJECTIVES = "OBJECTIVES";
        /// <summary>
        /// ONLINE precedes the O_ family because 'N' (0x4E) is lower than '_' (0x5F).
        /// </summary>
        public const string ONLINE = "ONLINE";
        /// <summary>
        /// The O_ family pairs an A number from 1 to 19 with a T number, 64 constants in all;
        /// groups differ in size, from two entries (A1, A13, A14) to seven (A6). O_A10_T1 precedes
        /// O_A1_T1 because after the shared "O_A1" the character '0' (0x30) sorts below '_' (0x5F).
        /// </summary>
        public const string O_A10_T1 = "O_A10_T1";
        public const string O_A10_T2 = "O_A10_T2";
        public const string O_A10_T3 = "O_A10_T3";
        public const string O_A11_T1 = "O_A11_T1";
        public const string O_A11_T2 = "O_A11_T2";
        public const string O_A11_T3 = "O_A11_T3";
        public const string O_A11_T4 = "O_A11_T4";
        public const string O_A12_T1 = "O_A12_T1";
        public const string O_A12_T2 = "O_A12_T2";
        public const string O_A12_T3 = "O_A12_T3";
        public const string O_A13_T1 = "O_A13_T1";
        public const string O_A13_T2 = "O_A13_T2";
        public const string O_A14_T1 = "O_A14_T1";
        public const string O_A14_T2 = "O_A14_T2";
        public const string O_A15_T1 = "O_A15_T1";
        public const string O_A15_T2 = "O_A15_T2";
        public const string O_A15_T3 = "O_A15_T3";
        public const string O_A16_T1 = "O_A16_T1";
        public const string O_A16_T2 = "O_A16_T2";
        public const string O_A16_T3 = "O_A16_T3";
        public const string O_A16_T4 = "O_A16_T4";
        public const string O_A16_T5 = "O_A16_T5";
        public const string O_A17_T1 = "O_A17_T1";
        public const string O_A17_T2 = "O_A17_T2";
        public const string O_A17_T3 = "O_A17_T3";
        public const string O_A18_T1 = "O_A18_T1";
        public const string O_A18_T2 = "O_A18_T2";
        public const string O_A18_T3 = "O_A18_T3";
        public const string O_A19_T1 = "O_A19_T1";
        public const string O_A19_T2 = "O_A19_T2";
        public const string O_A19_T3 = "O_A19_T3";
        /// <summary>
        /// The A1 group starts only after all two-digit groups A10 to A19, by the rule above; A2
        /// through A9 then follow in numeric order.
        /// </summary>
        public const string O_A1_T1 = "O_A1_T1";
        public const string O_A1_T2 = "O_A1_T2";
        public const string O_A2_T1 = "O_A2_T1";
        public const string O_A2_T2 = "O_A2_T2";
        public const string O_A2_T3 = "O_A2_T3";
        public const string O_A2_T4 = "O_A2_T4";
        public const string O_A3_T1 = "O_A3_T1";
        public const string O_A3_T2 = "O_A3_T2";
        public const string O_A3_T3 = "O_A3_T3";
        public const string O_A4_T1 = "O_A4_T1";
        public const string O_A4_T2 = "O_A4_T2";
        public const string O_A4_T3 = "O_A4_T3";
        public const string O_A5_T1 = "O_A5_T1";
        public const string O_A5_T2 = "O_A5_T2";
        public const string O_A5_T3 = "O_A5_T3";
        public const string O_A6_T1 = "O_A6_T1";
        public const string O_A6_T2 = "O_A6_T2";
        public const string O_A6_T3 = "O_A6_T3";
        public const string O_A6_T4 = "O_A6_T4";
        public const string O_A6_T5 = "O_A6_T5";
        public const string O_A6_T6 = "O_A6_T6";
        public const string O_A6_T7 = "O_A6_T7";
        public const string O_A7_T1 = "O_A7_T1";
        public const string O_A7_T2 = "O_A7_T2";
        public const string O_A7_T3 = "O_A7_T3";
        public const string O_A8_T1 = "O_A8_T1";
        public const string O_A8_T2 = "O_A8_T2";
        public const string O_A8_T3 = "O_A8_T3";
        public const string O_A9_T1 = "O_A9_T1";
        public const string O_A9_T2 = "O_A9_T2";
        public const string O_A9_T3 = "O_A9_T3";
        public const string O_A9_T4 = "O_A9_T4";
        public const string O_A9_T5 = "O_A9_T5";
        /// <summary>
        /// PLAYER precedes PLAYERS because a string that is a prefix of another sorts first; the
        /// same holds for QUIT and QUITMATCH and for MATCH and its longer forms.
        /// </summary>
        public const string PLAYER = "PLAYER";
        public const string PLAYERS = "PLAYERS";
        public const string PROFILE = "PROFILE";
        public const string QUIT = "QUIT";
        public const string QUITMATCH = "QUITMATCH";
        public const string RESUMEMATCH = "RESUMEMATCH";
        /// <summary>
        /// The RM_ family holds 25 constants; RM_PHOSPHATEROCKS precedes RM_PHOSPHATES because at
        /// their first difference 'R' comes before 'S'.
        /// </summary>
        public const string RM_ANTIMONY = "RM_ANTIMONY";
        public const string RM_BARYTE = "RM_BARYTE";
        public const string RM_BERYLLIUM = "RM_BERYLLIUM";
        public const string RM_BISMUTH = "RM_BISMUTH";
        public const string RM_BORATE = "RM_BORATE";
        public const string RM_COBALT = "RM_COBALT";
        public const string RM_FLUORSPAR = "RM_FLUORSPAR";
        public const string RM_GALLIUM = "RM_GALLIUM";
        public const string RM_GERMANIUM = "RM_GERMANIUM";
        public const string RM_HAFNIUM = "RM_HAFNIUM";
        public const string RM_HELIUM = "RM_HELIUM";
        public const string RM_HREE = "RM_HREE";
        public const string RM_INDIUM = "RM_INDIUM";
        public const string RM_LREE = "RM_LREE";
        public const string RM_MAGNESIUM = "RM_MAGNESIUM";
        public const string RM_NATURALGRAPHITE = "RM_NATURALGRAPHITE";
        public const string RM_NIOBIUM = "RM_NIOBIUM";
        public const string RM_PGM = "RM_PGM";
        public const string RM_PHOSPHATEROCKS = "RM_PHOSPHATEROCKS";
        public const string RM_PHOSPHATES = "RM_PHOSPHATES";
        public const string RM_SCANDIUM = "RM_SCANDIUM";
        public const string RM_SILICONMETAL = "RM_SILICONMETAL";
        public const string RM_TANTALUM = "RM_TANTALUM";
        public const string RM_TUNGSTEN = "RM_TUNGSTEN";
        public const string RM_VANADIUM = "RM_VANADIUM";
        /// <summary>
        /// ROOM falls after the RM_ family since its second character 'O' is above 'M'.
        /// </summary>
        public const string ROOM = "ROOM";
        public const string RULEADVSETUP = "RULEADVSETUP";
        public const string RULEMONOPOLY = "RULEMONOPOLY";
        public const string RULETRADECHINA = "RULETRADECHINA";
        /// <summary>
        /// The only constant whose value differs from its identifier: the value contains a space,
        /// which a C# identifier cannot, so the name uses an underscore instead. Code that builds a
        /// key from the identifier's text would get the wrong string, so pass the constant itself.
        /// It stands outside the TR_ family, unlike TR_SCANDINAVIAN.
        /// </summary>
        public const string SCANDINAVIAN_CANADA = "SCANDINAVIAN CANADA";
        public const string SELECTROOM = "SELECTROOM";
        public const string SETTINGS = "SETTINGS";
        public const string SOUND = "SOUND";
        public const string TOTTURN = "TOTTURN";
        /// <summary>
        /// The TR_ family holds 38 constants; TR_EASTERUSA precedes TR_EGYPT because 'A' is below
        /// 'G' at their first difference.
        /// </summary>
        public const string TR_ALASKA = "TR_ALASKA";
        public const string TR_ARABIC_PENINSULA = "TR_ARABIC_PENINSULA";
        public const string TR_ARGENTINA = "TR_ARGENTINA";
        public const string TR_AUSTRALIA = "TR_AUSTRALIA";
        public const string TR_BOLIVIA = "TR_BOLIVIA";
        public const string TR_BRASIL = "TR_BRASIL";
        public const string TR_BRITISHISLES = "TR_BRITISHISLES";
        public const string TR_CANADA = "TR_CANADA";
        public const string TR_CHINA = "TR_CHINA";
        public const string TR_COLOMBIA = "TR_COLOMBIA";
        public const string TR_CONGO = "TR_CONGO";
        public const string TR_CUBA = "TR_CUBA";
        public const string TR_EASTERUSA = "TR_EASTERUSA";
        public const string TR_EGYPT = "TR_EGYPT";
        public const string TR_FRANCE = "TR_FRANCE";
        public const string TR_GERMANY = "TR_GERMANY";
        public const string TR_INDIA = "TR_INDIA";
        public const string TR_IRAN = "TR_IRAN";
        public const string TR_JAPAN = "TR_JAPAN";
        public const string TR_KAZAKISTAN = "TR_KAZAKISTAN";
        public const string TR_MEXICO = "TR_MEXICO";
        public const string TR_MONGOLIA = "TR_MONGOLIA";
        public const string TR_MOROCCO = "TR_MOROCCO";
        public const string TR_NEWGUINEA = "TR_NEWGUINEA";
        public const string TR_NEWZEALAND = "TR_NEWZEALAND";
        public const string TR_NIGERIA = "TR_NIGERIA";
        public const string TR_PERU = "TR_PERU";
        public const string TR_QUEBEC = "TR_QUEBEC";
        public const string TR_RUSSIA = "TR_RUSSIA";
        public const string TR_RWANDA = "TR_RWANDA";
        public const string TR_SCANDINAVIAN = "TR_SCANDINAVIAN";
        public const string TR_SOUTHAFRICA = "TR_SOUTHAFRICA";
        public const string TR_SPAIN = "TR_SPAIN";
        public const string TR_SYBERIA = "TR_SYBERIA";
        public const string TR_TURKEY = "TR_TURKEY";
        public const string TR_UCRAINE = "TR_UCRAINE";
        public const string TR_VIETNAM = "TR_VIETNAM";
        public const string TR_WESTERNUSA = "TR_WESTERNUSA";
        /// <summary>
        /// TYPENAME and TYPEROOMNAME follow the TR_ family because 'Y' is above 'R' in the second
        /// character.
        /// </summary>
        public const string TYPENAME = "TYPENAME";
        public const string TYPEROOMNAME = "TYPEROOMNAME";
        /// <summary>
        /// VP is the shortest value, two characters long.
        /// </summary>
        public const string VP = "VP";
        /// <summary>
        /// The WM_ family closes the class with 25 constants; where one key is a prefix of another,
        /// as WM_ALREADYSELECTED and WM_ALREADYSELECTEDCONTINENT, the shorter comes first.
        /// </summary>
        public const string WM_ALREADYINROOM = "WM_ALREADYINROOM";
        public const string WM_ALREADYSELECTED = "WM_ALREADYSELECTED";
        public const string WM_ALREADYSELECTEDCONTINENT = "WM_ALREADYSELECTEDCONTINENT";
        public const string WM_ALREADYSELECTEDTERRITORY = "WM_ALREADYSELECTEDTERRITORY";
        public const string WM_BEENDISCONNECTED = "WM_BEENDISCONNECTED";
        public const string WM_CANPLAY = "WM_CANPLAY";
        public const string WM_CANTPLACEASSET = "WM_CANTPLACEASSET";
        public const string WM_CANTSELECTMATERIAL = "WM_CANTSELECTMATERIAL";
        public const string WM_DONTPLAY = "WM_DONTPLAY";
        public const string WM_HAVENTSELECTEDCONTINENT = "WM_HAVENTSELECTEDCONTINENT";
        public const string WM_INVALIDROOM = "WM_INVALIDROOM";
        public const string WM_JUSTRECONNECTED = "WM_JUSTRECONNECTED";
        public const string WM_LEAVINGMATCH = "WM_LEAVINGMATCH";
        public const string WM_MAXPLAYERS = "WM_MAXPLAYERS";
        public const string WM_NEIGHTBORSTARTING = "WM_NEIGHTBORSTARTING";
        public const string WM_NOTTHEOWNER = "WM_NOTTHEOWNER";
        public const string WM_PLACEASSET = "WM_PLACEASSET";
        public const string WM_PLAYERDISCONNECTED = "WM_PLAYERDISCONNECTED";
        public const string WM_SELECTEDALLTERRITORY = "WM_SELECTEDALLTERRITORY";
        public const string WM_SELECTEDUNSELECTEDCONTINENT = "WM_SELECTEDUNSELECTEDCONTINENT";
        public const string WM_SELECTNEIGHTBOR = "WM_SELECTNEIGHTBOR";
        public const string WM_SELECTOTHERMATERIAL = "WM_SELECTOTHERMATERIAL";
        public const string WM_SELECTTERRITORIES = "WM_SELECTTERRITORIES";
        public const string WM_YOUAREDISCONNCTED = "WM_YOUAREDISCONNCTED";
        /// <summary>
        /// Member order has no effect on behavior, only on reading; a new key placed by the same
        /// ordering goes after this one only if its value sorts above WM_YOUSELECTEDCONTINENT.
        /// </summary>
        public const string WM_YOUSELECTEDCONTINENT = "WM_YOUSELECTEDCONTINENT";
    }
}
