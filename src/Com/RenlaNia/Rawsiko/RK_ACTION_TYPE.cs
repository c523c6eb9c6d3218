namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Kind of a player's action in the Action phase.
    /// </summary>
    public enum RK_ACTION_TYPE
    {
        Unknown = 0,
        Occupy,
        Move,
        Attack
    }
}
