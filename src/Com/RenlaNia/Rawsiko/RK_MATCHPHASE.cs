namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Phase of a match, as shown to the players. The last five are only tested by RK_InputManager.
    /// </summary>
    public enum RK_MATCHPHASE
    {
        Idle = 0,
        Setup,
        Reinforcement,
        Action,
        TradingChina,
        Scoring,
        Combat,
        Reinforcements,
        UseIncomeUnits,
        MonopolyStranglehold,
        Watching
    }
}
