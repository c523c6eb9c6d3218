/*
 * Static lookups that turn strings into game identifiers: a material object tag into a continent
 * ID, and a short material code into either a RK_MATERIALS_ID or a localized display name. Every
 * comparison is an exact, case-sensitive string match, checked in the order written. Input that
 * matches nothing, including null, falls through to a fallback value.
 */
using UnityEngine;

namespace Com.RenlaNia.Rawsiko
{
    public class RK_Material
    {
        /// <summary>
        /// Accepts only the six full tag strings listed; any other tag, including a different
        /// letter case, yields RK_INVALID_CONTINENT_ID.
        /// </summary>
        public static RK_CONTINENT_ID GetContinentIDByTag(string tag)
        {
            if ("RK_Materials_Europe" == tag)
            {
                return RK_CONTINENT_ID.Europe;
            }
            else if ("RK_Materials_Africa" == tag)
            {
                return RK_CONTINENT_ID.Africa;
            }
            else if ("RK_Materials_Asia" == tag)
            {
                return RK_CONTINENT_ID.Asia;
            }
            else if ("RK_Materials_NorthAmerica" == tag)
            {
                return RK_CONTINENT_ID.NorthAmerica;
            }
            else if ("RK_Materials_SouthAmerica" == tag)
            {
                return RK_CONTINENT_ID.SouthAmerica;
            }
            else if ("RK_Materials_Oceania" == tag)
            {
                return RK_CONTINENT_ID.Oceania;
            }
            return RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID;
        }
        /// <summary>
        /// Maps the 25 codes to the enum member of the same name. A match must be exact, so "PGM"
        /// never hits the "P" branch and "b" returns Unknown.
        /// </summary>
        public static RK_MATERIALS_ID GetIDByName(string name)
        {
            if ("B" == name)
            {
                return RK_MATERIALS_ID.B;
            }
            else if ("Ba" == name)
            {
                return RK_MATERIALS_ID.Ba;
            }
            else if ("Be" == name)
            {
                return RK_MATERIALS_ID.Be;
            }
            else if ("Bi" == name)
            {
                return RK_MATERIALS_ID.Bi;
            }
            else if ("Co" == name)
            {
                return RK_MATERIALS_ID.Co;
            }
            else if ("Fl" == name)
            {
                return RK_MATERIALS_ID.Fl;
            }
            else if ("Ga" == name)
            {
                return RK_MATERIALS_ID.Ga;
            }
            else if ("Ge" == name)
            {
                return RK_MATERIALS_ID.Ge;
            }
            else if ("Gr" == name)
            {
                return RK_MATERIALS_ID.Gr;
            }
            else if ("He" == name)
            {
                return RK_MATERIALS_ID.He;
            }
            else if ("Hf" == name)
            {
                return RK_MATERIALS_ID.Hf;
            }
            else if ("HREE" == name)
            {
                return RK_MATERIALS_ID.HREE;
            }
            else if ("In" == name)
            {
                return RK_MATERIALS_ID.In;
            }
            else if ("LREE" == name)
            {
                return RK_MATERIALS_ID.LREE;
            }
            else if ("Mg" == name)
            {
                return RK_MATERIALS_ID.Mg;
            }
            else if ("Nb" == name)
            {
                return RK_MATERIALS_ID.Nb;
            }
            else if ("P" == name)
            {
                return RK_MATERIALS_ID.P;
            }
            else if ("PGM" == name)
            {
                return RK_MATERIALS_ID.PGM;
            }
            else if ("PR" == name)
            {
                return RK_MATERIALS_ID.PR;
            }
            else if ("Sb" == name)
            {
                return RK_MATERIALS_ID.Sb;
            }
            else if ("Sc" == name)
            {
                return RK_MATERIALS_ID.Sc;
            }
            else if ("Si" == name)
            {
                return RK_MATERIALS_ID.Si;
            }
            else if ("Ta" == name)
            {
                return RK_MATERIALS_ID.Ta;
            }
            else if ("V" == name)
            {
                return RK_MATERIALS_ID.V;
            }
            else if ("W" == name)
            {
                return RK_MATERIALS_ID.W;
            }
            // Reached for null, empty or unlisted codes.
            return RK_MATERIALS_ID.Unknown;                        
        }

        /// <summary>
        /// Takes the same 25 codes as GetIDByName and returns the localized text for each; adding a
        /// code means adding it to both methods. Each call reads the current I2 localization, so
        /// the text follows the active language.
        /// </summary>
        public static string GetCompleteName(string name)
        {
            // Stays empty when the code is not listed, so unknown, null or differently cased input
            // returns an empty string rather than null.
            string CompleteName = "";
            if ("B" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_BORATE;
            }
            else if ("Ba" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_BARYTE;
            }
            else if ("Be" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_BERYLLIUM;
            }
            else if ("Bi" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_BISMUTH;
            }
            else if ("Co" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_COBALT;
            }
            else if ("Fl" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_FLUORSPAR;
            }
            else if ("Ga" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_GALLIUM;
            }
            else if ("Ge" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_GERMANIUM;
            }
            else if ("Gr" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_NATURALGRAPHITE;
            }
            else if ("He" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_HELIUM;
            }
            else if ("Hf" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_HAFNIUM;
            }
            else if ("HREE" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_HREE;
            }
            else if ("In" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_INDIUM;
            }
            else if ("LREE" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_LREE;
            }
            else if ("Mg" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_MAGNESIUM;
            }
            else if ("Nb" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_NIOBIUM;
            }
            else if ("P" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_PHOSPHATES;
            }
            else if ("PGM" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_PGM;
            }
            else if ("PR" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_PHOSPHATEROCKS;
            }
            else if ("Sb" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_ANTIMONY;
            }
            else if ("Sc" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_SCANDIUM;
            }
            else if ("Si" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_SILICONMETAL;
            }
            else if ("Ta" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_TANTALUM;
            }
            else if ("V" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_VANADIUM;
            }
            else if ("W" == name)
            {
                CompleteName = I2.Loc.ScriptLocalization.RM_TUNGSTEN;
            }
            return CompleteName;
        }
    }
}
