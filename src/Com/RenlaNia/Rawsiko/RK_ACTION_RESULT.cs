namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Outcome of a player's action.
    /// </summary>
    public enum RK_ACTION_RESULT
    {
        Unknown = 0,
        OK,
        Won,
        Tie,
        Lost
    }
}
