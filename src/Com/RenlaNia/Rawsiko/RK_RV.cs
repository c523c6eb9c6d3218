namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Result of handling a pointer event on the match.
    /// </summary>
    public enum RK_RV
    {
        Unknown = 0,
        OK,
        Fail,
        Wrong,
        ActionSucceded,
        ActionFailed
    }
}
