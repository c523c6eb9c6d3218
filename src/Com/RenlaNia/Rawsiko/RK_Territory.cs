/*
 * Builds one territory of a fixed world map from its RK_TERRITORY_ID alone. The constructor
 * records the ID and calls InitializeTerritory, which runs four switch tables to fill the
 * continent, material list, neighbor list and display color, then fetches a localized name. All of
 * this map data is hard-coded in these switches, so adding or moving a territory means editing
 * every switch that lists it, and both ends of any border. After construction the only value meant
 * to change is ParentID, the owning player, which callers set. The static name helpers and
 * IsNeighbor only read the stored data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Holds the map data for one territory. The switches below have cases for 38 territory IDs,
    /// which AssignContinent groups into six continents: Europe 6, Africa 7, Asia 8, Oceania 5,
    /// North America 7 and South America 5. An ID with no case still constructs, but it gets the
    /// default branch of every switch.
    /// </summary>
    public class RK_Territory
    {
        //**********************************************************************
        public const int RK_UNASSIGNED_CONTINENT_ID = -1;
        //**********************************************************************
        private RK_CONTINENT_ID m_ContinentID;
        /// <summary>
        /// Key for every table lookup in this class. Only the constructor writes it, and it is
        /// exposed read-only, so a territory keeps its identity for its whole life.
        /// </summary>
        private RK_TERRITORY_ID m_ID;
        /// <summary>
        /// Filled by InitializeTerritory from GetTerritoryName. It therefore holds the text
        /// returned at that moment and is not refreshed by itself if the localized text changes
        /// later.
        /// </summary>
        private string m_Name;
        /// <summary>
        /// Set by AssignColor with Unity's three-argument Color constructor, which gives alpha 1.
        /// An ID with no case leaves the struct default, with all four channels at 0.
        /// </summary>
        private Color m_Color;
        /// <summary>
        /// Replaced by a new list each time AssignMaterials runs. It is never null after
        /// construction, but it can be empty, as it is for China.
        /// </summary>
        private List<RK_MATERIALS_ID> m_Materials;
        /// <summary>
        /// Adjacency list built by AssignNeighbors. In these tables every border is listed on both
        /// sides, so A lists B exactly when B lists A.
        /// </summary>
        private List<RK_TERRITORY_ID> m_Neighbors;
        /// <summary>
        /// The owning player. It starts as RK_PLAYER_ID.Unknown and is the only field with a public
        /// setter.
        /// </summary>
        private RK_PLAYER_ID m_ParentID;

        //**********************************************************************
        public RK_Territory(RK_TERRITORY_ID ID)
        {
            // Must be stored before InitializeTerritory runs, because InitializeTerritory passes
            // m_ID to every Assign step and to the name lookup.
            m_ID = ID;
            // Set here rather than in InitializeTerritory, so calling InitializeTerritory again
            // later keeps the current owner.
            m_ParentID = RK_PLAYER_ID.Unknown;
            // After this call every property has a value and both lists exist. An unknown ID
            // yields empty lists and the name "Unknown".
            InitializeTerritory();
        }
        //**********************************************************************
        public RK_PLAYER_ID ParentID
        {
            // Nothing is checked: any RK_PLAYER_ID, including Unknown, is accepted, and no other
            // field of the territory changes with it.
            get { return m_ParentID; }
            // Ownership lives only here; the class keeps no record of earlier owners.
            set { m_ParentID = value; }
        }
        //**********************************************************************
        public List<RK_MATERIALS_ID> Materials
        {
            // Returns the stored list itself, so an Add or Remove by a caller changes this
            // territory's materials. A later InitializeTerritory call swaps in a fresh list, and
            // references taken earlier are then no longer tied to this territory.
            get { return m_Materials; }
        }
        //**********************************************************************
        public List<RK_TERRITORY_ID> Neighbors
        {
            // Also returns the live list, and IsNeighbor reads through this property, so a
            // caller's edits change its answers. Example: removing Morocco from Spain's list makes
            // Spain.IsNeighbor(Morocco) false while Morocco.IsNeighbor(Spain) stays true.
            get { return m_Neighbors; }
        }
        //**********************************************************************
        public RK_CONTINENT_ID ContinentID
        {
            // Read-only. It comes from AssignContinent and changes only if InitializeTerritory
            // runs again.
            get { return m_ContinentID; }
        }
        //**********************************************************************
        public RK_TERRITORY_ID ID
        {
            get { return m_ID; }
        }
        //**********************************************************************
        public string Name
        {
            get { return m_Name; }
        }
        //**********************************************************************
        public Color Color
        {
            // Color is a value type, so the caller gets a copy; changing it does not touch
            // m_Color.
            get { return m_Color; }
        }
        //**********************************************************************
        public void InitializeTerritory()
        {
            // Each Assign step writes its own field and reads only the ID passed in, so the four
            // calls do not depend on one another's order. The method is public and can run again:
            // both lists are replaced with new objects. For an ID with no case, the color and
            // continent keep whatever they held before, because those default branches write
            // nothing.
            AssignContinent(m_ID);
            AssignMaterials(m_ID);
            AssignNeighbors(m_ID);
            AssignColor(m_ID);
            // GetTerritoryName is static and can be used without an instance; here its result is
            // stored once per initialization.
            m_Name = GetTerritoryName(m_ID);
        }
        //**********************************************************************
        private void AssignColor(RK_TERRITORY_ID ID)
        {
            // Maps each ID to an RGB triple, and every case here gives a different triple. Spain
            // to Ucraine vary only the red channel, Morocco to Rwanda keep green equal to blue,
            // Alaska, Canada, EasternUsa, WesternUsa and Mexico vary only green, and Colombia to
            // Argentine vary only blue. The remaining cases mix channels.
            switch (ID)
            {
                case RK_TERRITORY_ID.Spain:
                    // Example: Spain gets red 1, green 0 and blue 0, plus alpha 1 from the
                    // three-argument constructor.
                    m_Color = new Color(1.0f, 0f, 0f);
                    break;
                case RK_TERRITORY_ID.France:
                    m_Color = new Color(0.784313738f, 0f, 0f);
                    break;
                case RK_TERRITORY_ID.Germany:
                    m_Color = new Color(0.588235319f, 0f, 0f);
                    break;
                case RK_TERRITORY_ID.Scandinavian:
                    m_Color = new Color(0.392156869f, 0f, 0f);
                    break;
                case RK_TERRITORY_ID.Ucraine:
                    m_Color = new Color(0.196078435f, 0f, 0f);
                    break;
                case RK_TERRITORY_ID.BritishIsles:
                    m_Color = new Color(0.0274509806f, 0.752941191f, 0f);
                    break;
                case RK_TERRITORY_ID.Morocco:
                    m_Color = new Color(0f, 1.0f, 1.0f);
                    break;
                case RK_TERRITORY_ID.Egypt:
                    m_Color = new Color(0f, 0.784313738f, 0.784313738f);
                    break;
                case RK_TERRITORY_ID.Nigeria:
                    m_Color = new Color(0f, 0.588235319f, 0.588235319f);
                    break;
                case RK_TERRITORY_ID.Congo:
                    m_Color = new Color(0f, 0.392156869f, 0.392156869f);
                    break;
                case RK_TERRITORY_ID.Rwanda:
                    m_Color = new Color(0f, 0.196078435f, 0.196078435f);
                    break;
                case RK_TERRITORY_ID.SouthAfrica:
                    m_Color = new Color(1.0f, 1.0f, 0f);
                    break;
                case RK_TERRITORY_ID.ArabicPeninsula:
                    m_Color = new Color(0.784313738f, 0.784313738f, 0f);
                    break;
                case RK_TERRITORY_ID.Russia:
                    m_Color = new Color(0.588235319f, 0.588235319f, 0f);
                    break;
                case RK_TERRITORY_ID.Syberia:
                    m_Color = new Color(0.196078435f, 0.196078435f, 0f);
                    break;
                case RK_TERRITORY_ID.Kazakistan:
                    m_Color = new Color(1.0f, 0f, 1.0f);
                    break;
                case RK_TERRITORY_ID.Iran:
                    m_Color = new Color(0.588235319f, 0f, 0.588235319f);
                    break;
                case RK_TERRITORY_ID.India:
                    m_Color = new Color(0.392156869f, 0f, 0.392156869f);
                    break;
                case RK_TERRITORY_ID.Mongolia:
                    m_Color = new Color(0.784313738f, 0f, 0.784313738f);
                    break;
                case RK_TERRITORY_ID.Turkey:
                    m_Color = new Color(0.392156869f, 0.392156869f, 0f);
                    break;
                case RK_TERRITORY_ID.China:
                    // China's black differs from the default color left for an unlisted ID only in
                    // alpha: 1 here and 0 there.
                    m_Color = new Color(0f, 0f, 0f);
                    break;
                case RK_TERRITORY_ID.Alaska:
                    m_Color = new Color(0f, 1.0f, 0f);
                    break;
                case RK_TERRITORY_ID.Canada:
                    m_Color = new Color(0f, 0.784313738f, 0f);
                    break;
                case RK_TERRITORY_ID.Quebec:
                    // One of the mixed triples that does not follow the green-only pattern of the
                    // other North American cases.
                    m_Color = new Color(0.964705884f, 0.733333349f, 0.00392156886f);
                    break;
                case RK_TERRITORY_ID.EasternUsa:
                    m_Color = new Color(0f, 0.392156869f, 0f);
                    break;
                case RK_TERRITORY_ID.WesternUsa:
                    m_Color = new Color(0f, 0.588235319f, 0f);
                    break;
                case RK_TERRITORY_ID.Mexico:
                    m_Color = new Color(0f, 0.196078435f, 0f);
                    break;
                case RK_TERRITORY_ID.Cuba:
                    m_Color = new Color(0.486274511f, 0.345098048f, 0f);
                    break;
                case RK_TERRITORY_ID.Colombia:
                    m_Color = new Color(0f, 0f, 1.0f);
                    break;
                case RK_TERRITORY_ID.Peru:
                    m_Color = new Color(0f, 0f, 0.784313738f);
                    break;
                case RK_TERRITORY_ID.Brasil:
                    m_Color = new Color(0f, 0f, 0.588235319f);
                    break;
                case RK_TERRITORY_ID.Bolivia:
                    m_Color = new Color(0f, 0f, 0.392156869f);
                    break;
                case RK_TERRITORY_ID.Argentine:
                    m_Color = new Color(0f, 0f, 0.196078435f);
                    break;
                case RK_TERRITORY_ID.Vietnam:
                    m_Color = new Color(0.666666687f, 0.384313732f, 1.0f);
                    break;
                case RK_TERRITORY_ID.Australia:
                    m_Color = new Color(0.803921580f, 0.564705908f, 1.0f);
                    break;
                case RK_TERRITORY_ID.Japan:
                    m_Color = new Color(0.0431372561f, 0.423529416f, 0.235294119f);
                    break;
                case RK_TERRITORY_ID.NewGuinea:
                    m_Color = new Color(0.772549033f, 0.223529413f, 0f);
                    break;
                case RK_TERRITORY_ID.NewZealand:
                    m_Color = new Color(0.929411769f, 0.0901960805f, 0.968627453f);
                    break;
                // Leaves m_Color unchanged, so on the first initialization it stays at
                // default(Color).
                default:
                    break;
            }
        }
        //**********************************************************************
        private void AssignContinent(RK_TERRITORY_ID ID)
        {
            // Sorts the 38 IDs into six continents. ArabicPeninsula is placed in Africa here, not
            // Asia, so any per-continent grouping built from ContinentID follows this table rather
            // than the territory's name.
            switch (ID)
            {
                case RK_TERRITORY_ID.Spain:
                case RK_TERRITORY_ID.France:
                case RK_TERRITORY_ID.Germany:
                case RK_TERRITORY_ID.Ucraine:
                case RK_TERRITORY_ID.Scandinavian:
                case RK_TERRITORY_ID.BritishIsles:
                    m_ContinentID = RK_CONTINENT_ID.Europe;
                    break;
                case RK_TERRITORY_ID.Morocco:
                case RK_TERRITORY_ID.Egypt:
                case RK_TERRITORY_ID.Nigeria:
                case RK_TERRITORY_ID.Congo:
                case RK_TERRITORY_ID.Rwanda:
                case RK_TERRITORY_ID.SouthAfrica:
                case RK_TERRITORY_ID.ArabicPeninsula:
                    m_ContinentID = RK_CONTINENT_ID.Africa;
                    break;
                case RK_TERRITORY_ID.Russia:
                case RK_TERRITORY_ID.Syberia:
                case RK_TERRITORY_ID.Kazakistan:
                case RK_TERRITORY_ID.Iran:
                case RK_TERRITORY_ID.India:
                case RK_TERRITORY_ID.Mongolia:
                case RK_TERRITORY_ID.Turkey:
                // China is counted in Asia even though it has no neighbors or materials.
                case RK_TERRITORY_ID.China:
                    m_ContinentID = RK_CONTINENT_ID.Asia;
                    break;
                case RK_TERRITORY_ID.Vietnam:
                case RK_TERRITORY_ID.Australia:
                case RK_TERRITORY_ID.Japan:
                case RK_TERRITORY_ID.NewGuinea:
                case RK_TERRITORY_ID.NewZealand:
                    m_ContinentID = RK_CONTINENT_ID.Oceania;
                    break;
                case RK_TERRITORY_ID.Alaska:
                case RK_TERRITORY_ID.Canada:
                case RK_TERRITORY_ID.Quebec:
                case RK_TERRITORY_ID.EasternUsa:
                case RK_TERRITORY_ID.WesternUsa:
                case RK_TERRITORY_ID.Mexico:
                case RK_TERRITORY_ID.Cuba:
                    m_ContinentID = RK_CONTINENT_ID.NorthAmerica;
                    break;
                case RK_TERRITORY_ID.Colombia:
                case RK_TERRITORY_ID.Peru:
                case RK_TERRITORY_ID.Brasil:
                case RK_TERRITORY_ID.Bolivia:
                case RK_TERRITORY_ID.Argentine:
                    m_ContinentID = RK_CONTINENT_ID.SouthAmerica;
                    break;
                // Makes no assignment. m_ContinentID keeps its previous value, which is the enum's
                // zero value on the first initialization.
                default:
                    break;
            }
        }
        //**********************************************************************
        private void AssignMaterials(RK_TERRITORY_ID ID)
        {
            // A new list on every call, so materials never build up across repeated
            // InitializeTerritory calls.
            m_Materials = new List<RK_MATERIALS_ID>();

            // Each territory other than China gets one to four material IDs, and the same ID can
            // appear under several territories. For example, Ta is added for Nigeria, Congo,
            // Rwanda and Brasil, and Hf for France, Ucraine, Syberia and WesternUsa.
            switch (ID)
            {
                case RK_TERRITORY_ID.Spain:
                    m_Materials.Add(RK_MATERIALS_ID.Si);
                    break;
                case RK_TERRITORY_ID.France:
                    m_Materials.Add(RK_MATERIALS_ID.In);
                    m_Materials.Add(RK_MATERIALS_ID.Hf);
                    break;
                case RK_TERRITORY_ID.Germany:
                    m_Materials.Add(RK_MATERIALS_ID.Ga);
                    break;
                case RK_TERRITORY_ID.Ucraine:
                    m_Materials.Add(RK_MATERIALS_ID.Sc);
                    m_Materials.Add(RK_MATERIALS_ID.Hf);
                    break;
                case RK_TERRITORY_ID.Scandinavian:
                    m_Materials.Add(RK_MATERIALS_ID.Ge);
                    m_Materials.Add(RK_MATERIALS_ID.Si);
                    break;
                case RK_TERRITORY_ID.BritishIsles:
                    m_Materials.Add(RK_MATERIALS_ID.Fl);
                    break;
                case RK_TERRITORY_ID.Morocco:
                    m_Materials.Add(RK_MATERIALS_ID.Ba);
                    m_Materials.Add(RK_MATERIALS_ID.PR);
                    break;
                case RK_TERRITORY_ID.Egypt:
                    m_Materials.Add(RK_MATERIALS_ID.PR);
                    break;
                case RK_TERRITORY_ID.Nigeria:
                    m_Materials.Add(RK_MATERIALS_ID.Ta);
                    break;
                case RK_TERRITORY_ID.Congo:
                    m_Materials.Add(RK_MATERIALS_ID.Ta);
                    m_Materials.Add(RK_MATERIALS_ID.Co);
                    break;
                case RK_TERRITORY_ID.Rwanda:
                    m_Materials.Add(RK_MATERIALS_ID.Ta);
                    break;
                case RK_TERRITORY_ID.SouthAfrica:
                    m_Materials.Add(RK_MATERIALS_ID.V);
                    // List order follows the Add calls, so SouthAfrica's list reads V, PGM, LREE.
                    m_Materials.Add(RK_MATERIALS_ID.PGM);
                    m_Materials.Add(RK_MATERIALS_ID.LREE);
                    break;
                case RK_TERRITORY_ID.ArabicPeninsula:
                    m_Materials.Add(RK_MATERIALS_ID.He);
                    m_Materials.Add(RK_MATERIALS_ID.Mg);
                    break;
                case RK_TERRITORY_ID.Russia:
                    m_Materials.Add(RK_MATERIALS_ID.V);
                    m_Materials.Add(RK_MATERIALS_ID.PGM);
                    break;
                case RK_TERRITORY_ID.Syberia:
                    m_Materials.Add(RK_MATERIALS_ID.Hf);
                    m_Materials.Add(RK_MATERIALS_ID.Sc);
                    break;
                case RK_TERRITORY_ID.Kazakistan:
                    m_Materials.Add(RK_MATERIALS_ID.P);
                    break;
                case RK_TERRITORY_ID.Iran:
                    m_Materials.Add(RK_MATERIALS_ID.Ba);
                    m_Materials.Add(RK_MATERIALS_ID.Sb);
                    break;
                case RK_TERRITORY_ID.India:
                    m_Materials.Add(RK_MATERIALS_ID.Ba);
                    m_Materials.Add(RK_MATERIALS_ID.Gr);
                    break;
                case RK_TERRITORY_ID.Mongolia:
                    m_Materials.Add(RK_MATERIALS_ID.Fl);
                    break;
                case RK_TERRITORY_ID.Turkey:
                    m_Materials.Add(RK_MATERIALS_ID.B);
                    break;
                case RK_TERRITORY_ID.Alaska:
                    m_Materials.Add(RK_MATERIALS_ID.Be);
                    break;
                case RK_TERRITORY_ID.Canada:
                    m_Materials.Add(RK_MATERIALS_ID.In);
                    m_Materials.Add(RK_MATERIALS_ID.Ge);
                    break;
                case RK_TERRITORY_ID.Quebec:
                    m_Materials.Add(RK_MATERIALS_ID.PGM);
                    break;
                case RK_TERRITORY_ID.EasternUsa:
                    m_Materials.Add(RK_MATERIALS_ID.PR);
                    m_Materials.Add(RK_MATERIALS_ID.Be);
                    m_Materials.Add(RK_MATERIALS_ID.He);
                    break;
                // WesternUsa, Brasil and Australia hold the most materials, four each.
                case RK_TERRITORY_ID.WesternUsa:
                    m_Materials.Add(RK_MATERIALS_ID.Be);
                    m_Materials.Add(RK_MATERIALS_ID.He);
                    m_Materials.Add(RK_MATERIALS_ID.B);
                    m_Materials.Add(RK_MATERIALS_ID.Hf);
                    break;
                case RK_TERRITORY_ID.Mexico:
                    m_Materials.Add(RK_MATERIALS_ID.Bi);
                    m_Materials.Add(RK_MATERIALS_ID.Fl);
                    break;
                case RK_TERRITORY_ID.Cuba:
                    m_Materials.Add(RK_MATERIALS_ID.Co);
                    break;
                case RK_TERRITORY_ID.Colombia:
                    m_Materials.Add(RK_MATERIALS_ID.PGM);
                    break;
                case RK_TERRITORY_ID.Peru:
                    m_Materials.Add(RK_MATERIALS_ID.B);
                    m_Materials.Add(RK_MATERIALS_ID.PR);
                    break;
                case RK_TERRITORY_ID.Brasil:
                    m_Materials.Add(RK_MATERIALS_ID.Nb);
                    m_Materials.Add(RK_MATERIALS_ID.Gr);
                    m_Materials.Add(RK_MATERIALS_ID.Ta);
                    m_Materials.Add(RK_MATERIALS_ID.Si);
                    break;
                case RK_TERRITORY_ID.Bolivia:
                    m_Materials.Add(RK_MATERIALS_ID.B);
                    m_Materials.Add(RK_MATERIALS_ID.Sb);
                    break;
                case RK_TERRITORY_ID.Argentine:
                    m_Materials.Add(RK_MATERIALS_ID.B);
                    break;
                case RK_TERRITORY_ID.Vietnam:
                    m_Materials.Add(RK_MATERIALS_ID.P);
                    m_Materials.Add(RK_MATERIALS_ID.W);
                    break;
                case RK_TERRITORY_ID.Australia:
                    m_Materials.Add(RK_MATERIALS_ID.Co);
                    m_Materials.Add(RK_MATERIALS_ID.Si);
                    m_Materials.Add(RK_MATERIALS_ID.HREE);
                    m_Materials.Add(RK_MATERIALS_ID.Sb);
                    break;
                case RK_TERRITORY_ID.Japan:
                    m_Materials.Add(RK_MATERIALS_ID.Bi);
                    m_Materials.Add(RK_MATERIALS_ID.In);
                    break;
                case RK_TERRITORY_ID.NewGuinea:
                    m_Materials.Add(RK_MATERIALS_ID.Co);
                    break;
                case RK_TERRITORY_ID.NewZealand:
                    m_Materials.Add(RK_MATERIALS_ID.Co);
                    break;
                // China shares the default branch, so its list stays empty, as it does for any
                // unlisted ID.
                case RK_TERRITORY_ID.China:
                default:
                    break;
            }
        }
        //**********************************************************************
        private void AssignNeighbors(RK_TERRITORY_ID ID)
        {
            // Also new on each call, so re-initializing never duplicates neighbors.
            m_Neighbors = new List<RK_TERRITORY_ID>();

            // Borders are kept symmetric by hand: each pair appears in the cases of both
            // territories. A border change needs both cases edited, or IsNeighbor gives different
            // answers depending on which side asks. Apart from the Colombia links, the
            // cross-continent borders are Spain–Morocco, Germany–Turkey, Ucraine–Russia,
            // BritishIsles–Quebec, Nigeria–Brasil, ArabicPeninsula–Turkey, ArabicPeninsula–Iran,
            // Syberia–Alaska, Syberia–Japan and India–Vietnam.
            switch (ID)
            {
                case RK_TERRITORY_ID.Spain:
                    m_Neighbors.Add(RK_TERRITORY_ID.France);
                    // Europe's link to Africa; Morocco's case lists Spain in return.
                    m_Neighbors.Add(RK_TERRITORY_ID.Morocco);
                    break;
                case RK_TERRITORY_ID.France:
                    m_Neighbors.Add(RK_TERRITORY_ID.Spain);
                    m_Neighbors.Add(RK_TERRITORY_ID.Germany);
                    m_Neighbors.Add(RK_TERRITORY_ID.BritishIsles);
                    break;
                case RK_TERRITORY_ID.Germany:
                    m_Neighbors.Add(RK_TERRITORY_ID.France);
                    m_Neighbors.Add(RK_TERRITORY_ID.Ucraine);
                    m_Neighbors.Add(RK_TERRITORY_ID.Turkey);
                    break;
                case RK_TERRITORY_ID.Ucraine:
                    m_Neighbors.Add(RK_TERRITORY_ID.Germany);
                    m_Neighbors.Add(RK_TERRITORY_ID.Scandinavian);
                    m_Neighbors.Add(RK_TERRITORY_ID.Russia);
                    break;
                case RK_TERRITORY_ID.Scandinavian:
                    m_Neighbors.Add(RK_TERRITORY_ID.Ucraine);
                    // Scandinavian's only border is Ucraine, so any path to it passes through
                    // Ucraine.
                    break;
                case RK_TERRITORY_ID.BritishIsles:
                    m_Neighbors.Add(RK_TERRITORY_ID.France);
                    // Europe's link to North America; the reverse entry is in Quebec's case.
                    m_Neighbors.Add(RK_TERRITORY_ID.Quebec);
                    break;
                case RK_TERRITORY_ID.Morocco:
                    m_Neighbors.Add(RK_TERRITORY_ID.Egypt);
                    m_Neighbors.Add(RK_TERRITORY_ID.Nigeria);
                    m_Neighbors.Add(RK_TERRITORY_ID.Spain);
                    break;
                case RK_TERRITORY_ID.Egypt:
                    m_Neighbors.Add(RK_TERRITORY_ID.Morocco);
                    m_Neighbors.Add(RK_TERRITORY_ID.Nigeria);
                    m_Neighbors.Add(RK_TERRITORY_ID.ArabicPeninsula);
                    m_Neighbors.Add(RK_TERRITORY_ID.Congo);
                    m_Neighbors.Add(RK_TERRITORY_ID.Rwanda);
                    break;
                case RK_TERRITORY_ID.Nigeria:
                    m_Neighbors.Add(RK_TERRITORY_ID.Morocco);
                    m_Neighbors.Add(RK_TERRITORY_ID.Egypt);
                    m_Neighbors.Add(RK_TERRITORY_ID.Congo);
                    // Africa's only link to South America; Brasil's case lists Nigeria in return.
                    m_Neighbors.Add(RK_TERRITORY_ID.Brasil);
                    break;
                case RK_TERRITORY_ID.Congo:
                    m_Neighbors.Add(RK_TERRITORY_ID.Nigeria);
                    m_Neighbors.Add(RK_TERRITORY_ID.Egypt);
                    m_Neighbors.Add(RK_TERRITORY_ID.Rwanda);
                    m_Neighbors.Add(RK_TERRITORY_ID.SouthAfrica);
                    break;
                case RK_TERRITORY_ID.Rwanda:
                    m_Neighbors.Add(RK_TERRITORY_ID.Egypt);
                    m_Neighbors.Add(RK_TERRITORY_ID.Congo);
                    m_Neighbors.Add(RK_TERRITORY_ID.SouthAfrica);
                    break;
                case RK_TERRITORY_ID.SouthAfrica:
                    m_Neighbors.Add(RK_TERRITORY_ID.Congo);
                    m_Neighbors.Add(RK_TERRITORY_ID.Rwanda);
                    break;
                case RK_TERRITORY_ID.ArabicPeninsula:
                    m_Neighbors.Add(RK_TERRITORY_ID.Egypt);
                    m_Neighbors.Add(RK_TERRITORY_ID.Turkey);
                    m_Neighbors.Add(RK_TERRITORY_ID.Iran);
                    break;
                case RK_TERRITORY_ID.Russia:
                    m_Neighbors.Add(RK_TERRITORY_ID.Ucraine);
                    m_Neighbors.Add(RK_TERRITORY_ID.Turkey);
                    m_Neighbors.Add(RK_TERRITORY_ID.Kazakistan);
                    m_Neighbors.Add(RK_TERRITORY_ID.Syberia);
                    break;
                case RK_TERRITORY_ID.Syberia:
                    m_Neighbors.Add(RK_TERRITORY_ID.Russia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Kazakistan);
                    m_Neighbors.Add(RK_TERRITORY_ID.Mongolia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Japan);
                    // Syberia borders two other continents: Japan, which AssignContinent puts in
                    // Oceania, and Alaska in North America. Each lists Syberia back.
                    m_Neighbors.Add(RK_TERRITORY_ID.Alaska);
                    break;
                case RK_TERRITORY_ID.Kazakistan:
                    m_Neighbors.Add(RK_TERRITORY_ID.Russia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Syberia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Mongolia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Iran);
                    break;
                case RK_TERRITORY_ID.Iran:
                    m_Neighbors.Add(RK_TERRITORY_ID.Turkey);
                    m_Neighbors.Add(RK_TERRITORY_ID.Kazakistan);
                    m_Neighbors.Add(RK_TERRITORY_ID.ArabicPeninsula);
                    m_Neighbors.Add(RK_TERRITORY_ID.India);
                    break;
                case RK_TERRITORY_ID.India:
                    m_Neighbors.Add(RK_TERRITORY_ID.Iran);
                    // Vietnam is in Oceania according to AssignContinent, so this is one of Asia's
                    // two links to Oceania, with Syberia–Japan the other.
                    m_Neighbors.Add(RK_TERRITORY_ID.Vietnam);
                    break;
                case RK_TERRITORY_ID.Mongolia:
                    m_Neighbors.Add(RK_TERRITORY_ID.Kazakistan);
                    m_Neighbors.Add(RK_TERRITORY_ID.Syberia);
                    break;
                case RK_TERRITORY_ID.Turkey:
                    m_Neighbors.Add(RK_TERRITORY_ID.Germany);
                    m_Neighbors.Add(RK_TERRITORY_ID.Russia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Iran);
                    m_Neighbors.Add(RK_TERRITORY_ID.ArabicPeninsula);
                    break;
                case RK_TERRITORY_ID.Alaska:
                    m_Neighbors.Add(RK_TERRITORY_ID.Syberia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Canada);
                    break;
                case RK_TERRITORY_ID.Canada:
                    m_Neighbors.Add(RK_TERRITORY_ID.Quebec);
                    m_Neighbors.Add(RK_TERRITORY_ID.Alaska);
                    m_Neighbors.Add(RK_TERRITORY_ID.EasternUsa);
                    m_Neighbors.Add(RK_TERRITORY_ID.WesternUsa);
                    break;
                case RK_TERRITORY_ID.Quebec:
                    m_Neighbors.Add(RK_TERRITORY_ID.Canada);
                    m_Neighbors.Add(RK_TERRITORY_ID.BritishIsles);
                    m_Neighbors.Add(RK_TERRITORY_ID.EasternUsa);
                    break;
                case RK_TERRITORY_ID.EasternUsa:
                    m_Neighbors.Add(RK_TERRITORY_ID.Canada);
                    m_Neighbors.Add(RK_TERRITORY_ID.WesternUsa);
                    m_Neighbors.Add(RK_TERRITORY_ID.Mexico);
                    m_Neighbors.Add(RK_TERRITORY_ID.Cuba);
                    m_Neighbors.Add(RK_TERRITORY_ID.Quebec);
                    break;
                case RK_TERRITORY_ID.WesternUsa:
                    m_Neighbors.Add(RK_TERRITORY_ID.Canada);
                    m_Neighbors.Add(RK_TERRITORY_ID.EasternUsa);
                    m_Neighbors.Add(RK_TERRITORY_ID.Mexico);
                    break;
                case RK_TERRITORY_ID.Mexico:
                    m_Neighbors.Add(RK_TERRITORY_ID.WesternUsa);
                    m_Neighbors.Add(RK_TERRITORY_ID.EasternUsa);
                    m_Neighbors.Add(RK_TERRITORY_ID.Cuba);
                    // This border connects NorthAmerica to SouthAmerica. Colombia lists Mexico,
                    // and it also lists Cuba.
                    m_Neighbors.Add(RK_TERRITORY_ID.Colombia);
                    break;
                case RK_TERRITORY_ID.Cuba:
                    m_Neighbors.Add(RK_TERRITORY_ID.Mexico);
                    m_Neighbors.Add(RK_TERRITORY_ID.EasternUsa);
                    m_Neighbors.Add(RK_TERRITORY_ID.Colombia);
                    break;
                case RK_TERRITORY_ID.Colombia:
                    m_Neighbors.Add(RK_TERRITORY_ID.Mexico);
                    m_Neighbors.Add(RK_TERRITORY_ID.Cuba);
                    m_Neighbors.Add(RK_TERRITORY_ID.Peru);
                    m_Neighbors.Add(RK_TERRITORY_ID.Brasil);
                    break;
                case RK_TERRITORY_ID.Peru:
                    m_Neighbors.Add(RK_TERRITORY_ID.Colombia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Brasil);
                    m_Neighbors.Add(RK_TERRITORY_ID.Bolivia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Argentine);
                    break;
                case RK_TERRITORY_ID.Brasil:
                    m_Neighbors.Add(RK_TERRITORY_ID.Colombia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Peru);
                    m_Neighbors.Add(RK_TERRITORY_ID.Bolivia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Argentine);
                    // The South American side of the Nigeria–Brasil border.
                    m_Neighbors.Add(RK_TERRITORY_ID.Nigeria);
                    break;
                case RK_TERRITORY_ID.Bolivia:
                    m_Neighbors.Add(RK_TERRITORY_ID.Peru);
                    m_Neighbors.Add(RK_TERRITORY_ID.Brasil);
                    m_Neighbors.Add(RK_TERRITORY_ID.Argentine);
                    break;
                case RK_TERRITORY_ID.Argentine:
                    m_Neighbors.Add(RK_TERRITORY_ID.Bolivia);
                    m_Neighbors.Add(RK_TERRITORY_ID.Brasil);
                    m_Neighbors.Add(RK_TERRITORY_ID.Peru);
                    break;
                case RK_TERRITORY_ID.Vietnam:
                    m_Neighbors.Add(RK_TERRITORY_ID.India);
                    m_Neighbors.Add(RK_TERRITORY_ID.NewGuinea);
                    break;
                case RK_TERRITORY_ID.Australia:
                    m_Neighbors.Add(RK_TERRITORY_ID.NewGuinea);
                    m_Neighbors.Add(RK_TERRITORY_ID.NewZealand);
                    break;
                case RK_TERRITORY_ID.Japan:
                    m_Neighbors.Add(RK_TERRITORY_ID.Syberia);
                    m_Neighbors.Add(RK_TERRITORY_ID.NewGuinea);
                    break;
                case RK_TERRITORY_ID.NewGuinea:
                    m_Neighbors.Add(RK_TERRITORY_ID.Vietnam);
                    m_Neighbors.Add(RK_TERRITORY_ID.Japan);
                    m_Neighbors.Add(RK_TERRITORY_ID.Australia);
                    m_Neighbors.Add(RK_TERRITORY_ID.NewZealand);
                    break;
                case RK_TERRITORY_ID.NewZealand:
                    m_Neighbors.Add(RK_TERRITORY_ID.NewGuinea);
                    m_Neighbors.Add(RK_TERRITORY_ID.Australia);
                    break;
                // China lists no neighbors and no case lists China, so China is not adjacent to
                // any territory through these lists.
                case RK_TERRITORY_ID.China:
                default:
                    break;
            }
        }
        //**********************************************************************
        public static string GetContinentNameByID(RK_CONTINENT_ID ID)
        { 
            // Returned for any continent value without a case, including the value AssignContinent
            // leaves for an unlisted territory.
            string result = "Unknown";
            switch (ID)
            {
                case RK_CONTINENT_ID.Europe:
                    result = "Europe";
                    break;
                case RK_CONTINENT_ID.Africa:
                    result = "Africa";
                    break;
                case RK_CONTINENT_ID.Asia:
                    result = "Asia";
                    break;
                case RK_CONTINENT_ID.NorthAmerica:
                    // Fixed English text, not passed through the localization used for territory
                    // names. The two American names get a space that the enum names lack.
                    result = "North America";
                    break;
                case RK_CONTINENT_ID.SouthAmerica:
                    result = "South America";
                    break;
                case RK_CONTINENT_ID.Oceania:
                    result = "Oceania";
                    break;
                default:
                    break;
            }

            return result;
        }
        //**********************************************************************
        public static string GetContinentTagNameByID(RK_CONTINENT_ID ID)
        {
            // Uses the same cases as GetContinentNameByID, with an "RKUI_" prefix and no space;
            // the "Unknown" fallback has no prefix.
            string result = "Unknown";
            switch (ID)
            {
                case RK_CONTINENT_ID.Europe:
                    result = "RKUI_Europe";
                    break;
                case RK_CONTINENT_ID.Africa:
                    result = "RKUI_Africa";
                    break;
                case RK_CONTINENT_ID.Asia:
                    result = "RKUI_Asia";
                    break;
                case RK_CONTINENT_ID.NorthAmerica:
                    result = "RKUI_NorthAmerica";
                    break;
                case RK_CONTINENT_ID.SouthAmerica:
                    result = "RKUI_SouthAmerica";
                    break;
                case RK_CONTINENT_ID.Oceania:
                    result = "RKUI_Oceania";
                    break;
                default:
                    break;
            }

            return result;
        }
        //**********************************************************************
        public static string GetTerritoryName(RK_TERRITORY_ID ID)
        {
            // Fallback for an ID with no case. It is a literal, so it is not localized.
            string result = "Unknown";

            switch (ID)
            {
                case RK_TERRITORY_ID.Spain:
                    // Each case reads one ScriptLocalization property. The caller gets the string
                    // it returns at the time of the call, and the constructor stores that string
                    // in m_Name.
                    result = I2.Loc.ScriptLocalization.TR_SPAIN;
                    break;
                case RK_TERRITORY_ID.France:
                    result = I2.Loc.ScriptLocalization.TR_FRANCE;
                    break;
                case RK_TERRITORY_ID.Germany:
                    result = I2.Loc.ScriptLocalization.TR_GERMANY;
                    break;
                case RK_TERRITORY_ID.Scandinavian:
                    result = I2.Loc.ScriptLocalization.TR_SCANDINAVIAN;
                    break;
                case RK_TERRITORY_ID.Ucraine:
                    result = I2.Loc.ScriptLocalization.TR_UCRAINE;
                    break;
                case RK_TERRITORY_ID.BritishIsles:
                    result = I2.Loc.ScriptLocalization.TR_BRITISHISLES;
                    break;
                case RK_TERRITORY_ID.Morocco:
                    result = I2.Loc.ScriptLocalization.TR_MOROCCO;
                    break;
                case RK_TERRITORY_ID.Egypt:
                    result = I2.Loc.ScriptLocalization.TR_EGYPT;
                    break;
                case RK_TERRITORY_ID.Nigeria:
                    result = I2.Loc.ScriptLocalization.TR_NIGERIA;
                    break;
                case RK_TERRITORY_ID.Congo:
                    result = I2.Loc.ScriptLocalization.TR_CONGO;
                    break;
                case RK_TERRITORY_ID.Rwanda:
                    result = I2.Loc.ScriptLocalization.TR_RWANDA;
                    break;
                case RK_TERRITORY_ID.SouthAfrica:
                    result = I2.Loc.ScriptLocalization.TR_SOUTHAFRICA;
                    break;
                case RK_TERRITORY_ID.ArabicPeninsula:
                    result = I2.Loc.ScriptLocalization.TR_ARABIC_PENINSULA;
                    break;
                case RK_TERRITORY_ID.Russia:
                    result = I2.Loc.ScriptLocalization.TR_RUSSIA;
                    break;
                case RK_TERRITORY_ID.Syberia:
                    result = I2.Loc.ScriptLocalization.TR_SYBERIA;
                    break;
                case RK_TERRITORY_ID.Kazakistan:
                    result = I2.Loc.ScriptLocalization.TR_KAZAKISTAN;
                    break;
                case RK_TERRITORY_ID.Iran:
                    result = I2.Loc.ScriptLocalization.TR_IRAN;
                    break;
                case RK_TERRITORY_ID.India:
                    result = I2.Loc.ScriptLocalization.TR_INDIA;
                    break;
                case RK_TERRITORY_ID.Mongolia:
                    result = I2.Loc.ScriptLocalization.TR_MONGOLIA;
                    break;
                case RK_TERRITORY_ID.Turkey:
                    result = I2.Loc.ScriptLocalization.TR_TURKEY;
                    break;
                case RK_TERRITORY_ID.China:
                    result = I2.Loc.ScriptLocalization.TR_CHINA;
                    break;
                case RK_TERRITORY_ID.Alaska:
                    result = I2.Loc.ScriptLocalization.TR_ALASKA;
                    break;
                case RK_TERRITORY_ID.Canada:
                    result = I2.Loc.ScriptLocalization.TR_CANADA;
                    break;
                case RK_TERRITORY_ID.Quebec:
                    result = I2.Loc.ScriptLocalization.TR_QUEBEC;
                    break;
                case RK_TERRITORY_ID.EasternUsa:
                    result = I2.Loc.ScriptLocalization.TR_EASTERUSA;
                    break;
                case RK_TERRITORY_ID.WesternUsa:
                    result = I2.Loc.ScriptLocalization.TR_WESTERNUSA;
                    break;
                case RK_TERRITORY_ID.Mexico:
                    result = I2.Loc.ScriptLocalization.TR_MEXICO;
                    break;
                case RK_TERRITORY_ID.Cuba:
                    result = I2.Loc.ScriptLocalization.TR_CUBA;
                    break;
                case RK_TERRITORY_ID.Colombia:
                    result = I2.Loc.ScriptLocalization.TR_COLOMBIA;
                    break;
                case RK_TERRITORY_ID.Peru:
                    result = I2.Loc.ScriptLocalization.TR_PERU;
                    break;
                case RK_TERRITORY_ID.Brasil:
                    result = I2.Loc.ScriptLocalization.TR_BRASIL;
                    break;
                case RK_TERRITORY_ID.Bolivia:
                    result = I2.Loc.ScriptLocalization.TR_BOLIVIA;
                    break;
                case RK_TERRITORY_ID.Argentine:
                    result = I2.Loc.ScriptLocalization.TR_ARGENTINA;
                    break;
                case RK_TERRITORY_ID.Vietnam:
                    result = I2.Loc.ScriptLocalization.TR_VIETNAM;
                    break;
                case RK_TERRITORY_ID.Australia:
                    result = I2.Loc.ScriptLocalization.TR_AUSTRALIA;
                    break;
                case RK_TERRITORY_ID.Japan:
                    result = I2.Loc.ScriptLocalization.TR_JAPAN;
                    break;
                case RK_TERRITORY_ID.NewGuinea:
                    result = I2.Loc.ScriptLocalization.TR_NEWGUINEA;
                    break;
                case RK_TERRITORY_ID.NewZealand:
                    result = I2.Loc.ScriptLocalization.TR_NEWZEALAND;
                    break;
                default:
                    break;
            }

            // Either the localized text or "Unknown" when no case matched.
            return result;
        }
        //**********************************************************************
        public bool IsNeighbor (RK_TERRITORY_ID ID)
        {
            // Linear scan of a short list; the longest, with five entries, belong to Egypt,
            // Syberia, EasternUsa and Brasil.
            for (int i = 0; i < Neighbors.Count; i++)
            {
                // Compares enum values, so only the ID matters. Example: France's list is Spain,
                // Germany, BritishIsles, and IsNeighbor(Germany) matches at i = 1 and returns
                // true.
                if (Neighbors[i] == ID)
                {
                    // Returns on the first match, so a repeated entry would not change the result.
                    return true;
                }
            }

            // Also the result for the territory's own ID, since no case lists itself, and for
            // every call on China, whose list is empty.
            return false;
        }
        //**********************************************************************
    }
}
