namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Territory ID, also the index into RK_Map's territory list, the players' per-territory
    /// lists and the map's owner markers (child index), in the order RK_Territory lists them.
    /// Unknown (0) is never matched by colour; China (21) has no marker on the map. NUM is the count,
    /// Unknown included.
    /// </summary>
    public enum RK_TERRITORY_ID
    {
        Unknown = 0,
        Spain,
        France,
        Germany,
        Scandinavian,
        Ucraine,
        BritishIsles,
        Morocco,
        Egypt,
        Nigeria,
        Congo,
        Rwanda,
        SouthAfrica,
        ArabicPeninsula,
        Russia,
        Syberia,
        Kazakistan,
        Iran,
        India,
        Mongolia,
        Turkey,
        China,
        Alaska,
        Canada,
        Quebec,
        EasternUsa,
        WesternUsa,
        Mexico,
        Cuba,
        Colombia,
        Peru,
        Brasil,
        Bolivia,
        Argentine,
        Vietnam,
        Australia,
        Japan,
        NewGuinea,
        NewZealand,
        NUM,
        RK_INVALID_TERRITORY_ID = Unknown
    }
}
