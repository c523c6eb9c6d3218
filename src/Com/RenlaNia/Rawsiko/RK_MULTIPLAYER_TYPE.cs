namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// How a match is played: all players on this machine (Local, the default), or online.
    /// </summary>
    public enum RK_MULTIPLAYER_TYPE
    {
        Local = 0,
        Online
    }
}
