namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Status of a player in a match.
    /// </summary>
    public enum RK_PLAYERSTATUS
    {
        Playing = 0
    }
}
