namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// One application of an objective (the terms AT_A1 .. AT_A19 name them): the raw materials it
    /// needs and the victory points (PVs) it is worth when its owner holds all of them.
    /// </summary>
    public class RK_ObjectiveApplication
    {
        //**********************************************************************
        /// <summary>
        /// Material codes (as RK_Material.GetIDByName reads them) requested by each application,
        /// indexed by its number 1 .. 19. An application asks for as many materials as it has
        /// O_A{n}_T{m} terms, and is worth one PV per material.
        /// </summary>
        private static readonly string[] s_RequestedMaterials = new string[]
        {
            "",                         // no application 0
            "Co Ga",                    // A1
            "In Ta He Sb",              // A2
            "LREE HREE Sc",             // A3
            "Co Gr Nb",                 // A4
            "PGM V Mg",                 // A5
            "B Ba Be Bi Fl P W",        // A6
            "Si Ge Ga",                 // A7
            "Ta Nb Hf",                 // A8
            "Co HREE LREE Gr In",       // A9
            "PR P B",                   // A10
            "He Be Sc Fl",              // A11
            "W Co V",                   // A12
            "Si PGM",                   // A13
            "Sb Ba",                    // A14
            "Hf Mg Ta",                 // A15
            "Ga In Ge Si He",           // A16
            "PGM Bi Sb",                // A17
            "LREE Nb W",                // A18
            "Fl HREE Mg",               // A19
        };
        //**********************************************************************
        private int[] m_RequestedMaterials;
        private int m_PVs;

        //**********************************************************************
        /// <summary>
        /// Builds application ApplicationNum (1 .. 19, the n of AT_A{n}).
        /// </summary>
        public RK_ObjectiveApplication(int ApplicationNum)
        {
            m_RequestedMaterials = new int[(int)RK_MATERIALS_ID.NUM];

            string[] Materials = s_RequestedMaterials[ApplicationNum].Split(' ');
            for (int i = 0; i < Materials.Length; i++)
            {
                m_RequestedMaterials[(int)RK_Material.GetIDByName(Materials[i])] = 1;
            }

            m_PVs = Materials.Length;
        }
        //**********************************************************************
        /// <summary>
        /// Indexed by (int)RK_MATERIALS_ID, always NUM entries: 1 where the material is requested,
        /// 0 elsewhere.
        /// </summary>
        public int[] RequestedMaterials
        {
            get { return m_RequestedMaterials; }
        }
        //**********************************************************************
        public int PVs
        {
            get { return m_PVs; }
        }
        //**********************************************************************
    }
}
