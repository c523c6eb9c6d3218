using Com.RenlaNia.Rawsiko;
using Xunit;

namespace Rawsiko.Tests
{
    /// <summary>A local match, played through the player's typed input.</summary>
    public class MatchTests
    {
        static Game LocalMatch(params string[] avatars)
        {
            Game game = new Game();
            game.Do("click RKUI_MatchMakingButton");
            foreach (string avatar in avatars)
                game.Do("click RKUI_Avatar_" + avatar);
            game.Do("click RKUI_StartGameMatchButton", "wait 3.5");
            return game;
        }

        [Fact]
        public void ThreePlayersStartIntoSetup()
        {
            Game game = LocalMatch("Jack", "Kate", "Sun");
            Assert.True(Game.Match.IsStarted());
            Assert.Equal(3, Game.Match.PlayerNumber);
            Assert.Equal(RK_GAMEMATCH_STATEMACHINE_STATE.Setup3, Game.Match.GameMatchState);
            Assert.Equal(RK_MATCHPHASE.Setup, Game.Match.GameMatchStatus.CurrentPhase);
            Assert.True(game.Active("RKUI_IGUI"));
            Assert.Contains("\"" + Game.Match.GetCurrentPlayer().Name + "\"", game.Show("RKUI_CurrPlayer"));
        }
    }
}
