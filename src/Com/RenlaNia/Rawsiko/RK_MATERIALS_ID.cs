namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Raw material ID, also the index into the players' OwnMaterials and the objectives'
    /// RequestedMaterials (26 entries). Order as RK_Material lists the codes, with its fallback
    /// Unknown last, inside the range: it is never counted.
    /// </summary>
    public enum RK_MATERIALS_ID
    {
        B = 0,
        Ba,
        Be,
        Bi,
        Co,
        Fl,
        Ga,
        Ge,
        Gr,
        He,
        Hf,
        HREE,
        In,
        LREE,
        Mg,
        Nb,
        P,
        PGM,
        PR,
        Sb,
        Sc,
        Si,
        Ta,
        V,
        W,
        Unknown,
        NUM
    }
}
