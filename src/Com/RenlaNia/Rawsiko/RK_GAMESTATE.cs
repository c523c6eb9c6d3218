namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// State of the game (RK_GameManager).
    /// </summary>
    public enum RK_GAMESTATE
    {
        Idle = 0
    }
}
