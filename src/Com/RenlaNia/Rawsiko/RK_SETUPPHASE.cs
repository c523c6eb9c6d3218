namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Step of the match's Setup phase.
    /// </summary>
    public enum RK_SETUPPHASE
    {
        Idle = 0,
        TerritoryChoiceForward,
        TerritoryChoiceBackward,
        ReinforcementForward,
        ReinforcementBackward,
        Final
    }
}
