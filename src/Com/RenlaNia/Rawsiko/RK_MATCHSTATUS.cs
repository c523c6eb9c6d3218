namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Running state of a match.
    /// </summary>
    public enum RK_MATCHSTATUS
    {
        Idle = 0,
        Running,
        Paused,
        Stopped
    }
}
