using System.Collections.Generic;
using System.Linq;
using Com.RenlaNia.Rawsiko;
using I2.Loc;
using Xunit;

namespace Rawsiko.Tests
{
    /// <summary>A local match, played through the player's typed input.</summary>
    public class MatchTests
    {
        static RK_GameMatch Match
        {
            get { return Game.Match; }
        }

        static RK_Player Current
        {
            get { return Match.GetCurrentPlayer(); }
        }

        /// <summary>Opens local matchmaking with the given settings lines applied first.</summary>
        static Game Lobby(params string[] settings)
        {
            Game game = new Game();
            if (settings.Length > 0)
            {
                game.Do("click RKUI_SettingsButton");
                game.Do(settings);
                game.Do("click RKUI_SettingsApplyButton");
            }
            game.Do("click RKUI_MatchMakingButton");
            return game;
        }

        static Game LocalMatch(params string[] settings)
        {
            Game game = Lobby(settings);
            game.Do("click RKUI_Avatar_Jack", "click RKUI_Avatar_Kate", "click RKUI_Avatar_Sun", "click RKUI_StartGameMatchButton", "wait 3.5");
            return game;
        }

        static IEnumerable<RK_TERRITORY_ID> Territories(RK_CONTINENT_ID continent)
        {
            for (RK_TERRITORY_ID id = RK_TERRITORY_ID.Spain; id < RK_TERRITORY_ID.NUM; id++)
                if (id != RK_TERRITORY_ID.China && Match.Map.GetTerritoryByID(id).ContinentID == continent)
                    yield return id;
        }

        static IEnumerable<RK_TERRITORY_ID> Owned(RK_PLAYER_ID player)
        {
            return Territories(RK_CONTINENT_ID.Europe).Concat(Territories(RK_CONTINENT_ID.Africa)).Concat(Territories(RK_CONTINENT_ID.Asia))
                .Concat(Territories(RK_CONTINENT_ID.NorthAmerica)).Concat(Territories(RK_CONTINENT_ID.SouthAmerica)).Concat(Territories(RK_CONTINENT_ID.Oceania))
                .Where(id => Match.Map.GetTerritoryByID(id).ParentID == player);
        }

        /// <summary>The continent the current player drew or picked last: its least held one.</summary>
        static RK_CONTINENT_ID ChosenContinent()
        {
            return Enumerable.Range(0, 6).Select(c => (RK_CONTINENT_ID)c)
                .Where(c => Match.GameMatchStatus.ChosenContinents01[(int)c] == Current.ID || Match.GameMatchStatus.ChosenContinents02[(int)c] == Current.ID)
                .OrderBy(c => Owned(Current.ID).Count(id => Match.Map.GetTerritoryByID(id).ContinentID == c)).First();
        }

        /// <summary>A free territory of the continent next to one the player holds there, as the map shows.</summary>
        static RK_TERRITORY_ID FreeTerritory(RK_CONTINENT_ID continent)
        {
            bool holds = Territories(continent).Any(id => Match.Map.GetTerritoryByID(id).ParentID == Current.ID);
            return Territories(continent).First(id => Match.Map.GetTerritoryByID(id).ParentID == RK_PLAYER_ID.Unknown
                && (!holds || Match.Map.IsNearToOtherOwnTerritory(continent, id, Current.ID)));
        }

        /// <summary>Each player takes its territories on its drawn continent, then passes.</summary>
        static void ChooseTerritories(Game game, int count)
        {
            for (int p = 0; p < 3; p++)
            {
                RK_CONTINENT_ID continent = ChosenContinent();
                for (int i = 0; i < count; i++)
                    game.Tap(FreeTerritory(continent));
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            }
        }

        /// <summary>Each player places what it has to place on its first territory, then passes.</summary>
        static void PlaceAssets(Game game)
        {
            for (int p = 0; p < 3; p++)
            {
                RK_TERRITORY_ID first = Owned(Current.ID).First();
                while (Current.TotAssetsToPLace > 0)
                    game.Tap(first);
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            }
        }

        static Game SetUp(params string[] settings)
        {
            Game game = LocalMatch(settings);
            ChooseTerritories(game, 3);
            ChooseTerritories(game, 2);
            PlaceAssets(game);
            return game;
        }

        [Fact]
        public void ThreePlayersStartIntoSetup()
        {
            Game game = LocalMatch();
            Assert.True(Match.IsStarted());
            Assert.Equal(3, Match.PlayerNumber);
            Assert.Equal(RK_GAMEMATCH_STATEMACHINE_STATE.Setup3, Match.GameMatchState);
            Assert.Equal(RK_MATCHPHASE.Setup, Match.GameMatchStatus.CurrentPhase);
            Assert.True(game.Active("RKUI_IGUI"));
            Assert.Contains("\"" + Current.Name + "\"", game.Show("RKUI_CurrPlayer"));
        }

        [Fact]
        public void WholeMatchToTheScore()
        {
            Game game = SetUp("type RKUI_TotTurnNumInput 1");
            Assert.Equal(RK_GAMEMATCH_STATEMACHINE_STATE.Action, Match.GameMatchState);
            for (int p = 0; p < 3; p++)
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            game.Do("wait 0.5");
            Assert.Equal(RK_MATCHPHASE.TradingChina, Match.GameMatchStatus.CurrentPhase);
            for (int p = 0; p < 3; p++)
            {
                while (Current.AllowedTrade > 0)
                    game.Do("click Co");
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            }
            game.Do("wait 5");
            Assert.True(game.Active("RKUI_Winner"), Match.GameMatchState + " " + Match.GameMatchStatus.CurrentMatchStatus + " " + game.Show());
            System.Console.WriteLine(game.Show("RKUI_FinalScorePanel"));
        }
    }
}
