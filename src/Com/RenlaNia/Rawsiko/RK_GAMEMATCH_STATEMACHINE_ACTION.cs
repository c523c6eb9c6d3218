namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Step inside a state of RK_GameMatch's state machine: its entry, then its action.
    /// </summary>
    public enum RK_GAMEMATCH_STATEMACHINE_ACTION
    {
        EntryAction = 0,
        Action
    }
}
