namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Sound ID: the index into RK_SoundManager's 25 AudioSources, in component order. Each value
    /// is the number in its name less one; the numbers the code never plays have no name here.
    /// </summary>
    public enum RK_SOUNDS
    {
        _01_Success = 0,
        _02_Fail = 1,
        _03_PhaseChange = 2,
        _04_WrongOperation = 3,
        _07_TerritorySelection = 6,
        _08_ActionMovingEnabled = 7,
        _09_ActionOccupancyEnabled = 8,
        _11_SuccededAction = 10,
        _12_FailedAction = 11,
        _13_ApplicationWon = 12,
        _15_GameMatchWon = 14,
        _18_EpicBattle = 17,
        _20_TerritoryLost = 19,
        _21_PressButton = 20,
        _22_NextPlayer = 21,
        _23_RollingDices = 22,
        _25_EpicBattle_Settings = 24
    }
}
