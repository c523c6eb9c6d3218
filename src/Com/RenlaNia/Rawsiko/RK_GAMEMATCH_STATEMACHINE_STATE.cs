/*
 * Numbers the match states implicitly, from Idle at 0 through Stopping at 12.
 */
namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// State of RK_GameMatch's state machine.
    /// </summary>
    public enum RK_GAMEMATCH_STATEMACHINE_STATE
    {
        Idle = 0,
        /// <summary>
        /// Adding a member here renumbers every state after it.
        /// </summary>
        Starting,
        Setup,
        Setup2,
        Setup3,
        Setup4,
        Setup5,
        Reinforcement,
        Action,
        Final,
        TradingChina,
        Score,
        Stopping
    }
}
