namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Continent ID, also the index into the six-entry continent arrays;
    /// RK_INVALID_CONTINENT_ID lies outside them (as RK_Territory.RK_UNASSIGNED_CONTINENT_ID).
    /// </summary>
    public enum RK_CONTINENT_ID
    {
        RK_INVALID_CONTINENT_ID = -1,
        Europe = 0,
        Africa,
        Asia,
        NorthAmerica,
        SouthAmerica,
        Oceania
    }
}
