using System.Collections.Generic;

namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// A player's objective: a fixed set of applications, built from its ID alone (0 .. 5), so
    /// every client builds the same objective from the same ID.
    /// </summary>
    public class RK_Objective
    {
        //**********************************************************************
        /// <summary>
        /// Applications of each objective: objective k holds applications k+1, k+7 and k+13, and
        /// objective 0 also application 19.
        /// </summary>
        private static readonly int[][] s_Applications = new int[][]
        {
            /* 0 */ new int[] { 1, 7, 13, 19 },
            /* 1 */ new int[] { 2, 8, 14 },
            /* 2 */ new int[] { 3, 9, 15 },
            /* 3 */ new int[] { 4, 10, 16 },
            /* 4 */ new int[] { 5, 11, 17 },
            /* 5 */ new int[] { 6, 12, 18 },
        };
        //**********************************************************************
        private int m_ObjectiveID;
        private List<RK_ObjectiveApplication> m_ObjectiveApplications;

        //**********************************************************************
        public RK_Objective(int objectiveId)
        {
            m_ObjectiveID = objectiveId;
            m_ObjectiveApplications = new List<RK_ObjectiveApplication>();

            int[] Applications = s_Applications[objectiveId];
            for (int i = 0; i < Applications.Length; i++)
            {
                m_ObjectiveApplications.Add(new RK_ObjectiveApplication(Applications[i]));
            }
        }
        //**********************************************************************
        public int ObjectiveID
        {
            get { return m_ObjectiveID; }
        }
        //**********************************************************************
        public int ObjectiveApplicationsNum
        {
            get { return m_ObjectiveApplications.Count; }
        }
        //**********************************************************************
        public RK_ObjectiveApplication GetObjectiveApplicationByIdx(int Idx)
        {
            return m_ObjectiveApplications[Idx];
        }
        //**********************************************************************
    }
}
