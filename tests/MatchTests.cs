/*
 * Drives local three-player matches through the typed verbs of Game (click, tap, type, drag, wait)
 * and checks the match state and the shown texts. Lobby and LocalMatch open and start a match.
 * ChooseTerritories plays the drawn-continent setup. ManualSetUp turns advanced setup off and
 * builds one fixed board, and the action, attack, reinforcement, scoring and trading tests start
 * from that board. The static Match and Current read the game manager singleton, so every helper
 * sees the match of the most recently built Game without being passed it. Owned and Territories
 * are lazy queries, so they reflect ownership at the moment they are enumerated.
 */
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
        /// <summary>
        /// Reads the singleton through Game.Match, so it always names the match of the latest Game;
        /// a test must not keep two Games and expect each to answer separately.
        /// </summary>
        static RK_GameMatch Match
        {
            get { return Game.Match; }
        }

        /// <summary>
        /// Re-read on every access, so after a NextPlayerButton click that moves the turn it
        /// already names the next seat; code that needs the earlier player stores its ID first, as
        /// the tests do.
        /// </summary>
        static RK_Player Current
        {
            get { return Match.GetCurrentPlayer(); }
        }

        /// <summary>Opens local matchmaking with the given settings lines applied first.</summary>
        static Game Lobby(params string[] settings)
        {
            // Each test builds a fresh Game, which starts at the main menu with its own temporary
            // config folder.
            Game game = new Game();
            // With no settings lines the settings panel is never opened, so the defaults stay, and
            // advanced setup is one of them.
            if (settings.Length > 0)
            {
                game.Do("click RKUI_SettingsButton");
                game.Do(settings);
                game.Do("click RKUI_SettingsApplyButton");
            }
            game.Do("click RKUI_MatchMakingButton");
            return game;
        }

        /// <summary>
        /// Adds three avatars in lobby order and starts; ThreePlayersStartIntoSetup checks that the
        /// returned match has started and is in its Setup phase.
        /// </summary>
        internal static Game LocalMatch(params string[] settings)
        {
            Game game = Lobby(settings);
            game.Do("click RKUI_Avatar_Jack", "click RKUI_Avatar_Kate", "click RKUI_Avatar_Sun", "click RKUI_StartGameMatchButton", "wait 3.5");
            return game;
        }

        static IEnumerable<RK_TERRITORY_ID> Territories(RK_CONTINENT_ID continent)
        {
            // Walks the ids in enum order from Spain up to NUM, so First and FirstOrDefault on the
            // result pick the lowest id; China is never yielded, so no helper taps or counts it.
            for (RK_TERRITORY_ID id = RK_TERRITORY_ID.Spain; id < RK_TERRITORY_ID.NUM; id++)
                if (id != RK_TERRITORY_ID.China && Match.Map.GetTerritoryByID(id).ContinentID == continent)
                    yield return id;
        }

        static IEnumerable<RK_TERRITORY_ID> Owned(RK_PLAYER_ID player)
        {
            // Joins the six continents so that each territory except China is checked exactly
            // once; the Where runs on enumeration, so calling Count again after more taps gives
            // the new number.
            return Territories(RK_CONTINENT_ID.Europe).Concat(Territories(RK_CONTINENT_ID.Africa)).Concat(Territories(RK_CONTINENT_ID.Asia))
                .Concat(Territories(RK_CONTINENT_ID.NorthAmerica)).Concat(Territories(RK_CONTINENT_ID.SouthAmerica)).Concat(Territories(RK_CONTINENT_ID.Oceania))
                .Where(id => Match.Map.GetTerritoryByID(id).ParentID == player);
        }

        /// <summary>The continent the current player drew or picked last: its least held one.</summary>
        static RK_CONTINENT_ID ChosenContinent()
        {
            // Keeps the continents, ids 0 to 5, whose first or second draw slot holds the current
            // player, then orders them by how many the player already owns there. Example: drawn
            // Europe with three held and Asia with none gives Asia, which is how the second setup
            // round finds its continent. OrderBy is stable, so ties go to the lower id. First
            // throws when the player has drawn nothing.
            return Enumerable.Range(0, 6).Select(c => (RK_CONTINENT_ID)c)
                .Where(c => Match.GameMatchStatus.ChosenContinents01[(int)c] == Current.ID || Match.GameMatchStatus.ChosenContinents02[(int)c] == Current.ID)
                .OrderBy(c => Owned(Current.ID).Count(id => Match.Map.GetTerritoryByID(id).ContinentID == c)).First();
        }

        /// <summary>A free territory of the continent next to one the player holds there, as the map shows.</summary>
        static RK_TERRITORY_ID FreeTerritory(RK_CONTINENT_ID continent)
        {
            // When the player holds nothing on the continent yet, any unowned territory qualifies;
            // otherwise it must touch one the player owns. First throws InvalidOperationException
            // if no free territory qualifies.
            bool holds = Territories(continent).Any(id => Match.Map.GetTerritoryByID(id).ParentID == Current.ID);
            return Territories(continent).First(id => Match.Map.GetTerritoryByID(id).ParentID == RK_PLAYER_ID.Unknown
                && (!holds || Match.Map.IsNearToOtherOwnTerritory(continent, id, Current.ID)));
        }

        /// <summary>Each player takes its territories on its drawn continent, then passes.</summary>
        static void ChooseTerritories(Game game, int count)
        {
            // Runs once for each of the three seats, re-reading the current player after each
            // pass; a count of zero taps nothing and only clicks Next.
            for (int p = 0; p < 3; p++)
            {
                RK_CONTINENT_ID continent = ChosenContinent();
                for (int i = 0; i < count; i++)
                    game.Tap(FreeTerritory(continent));
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            }
        }

        [Fact]
        public void ThreePlayersStartIntoSetup()
        {
            // Default settings include advanced setup, so the match enters Setup with the
            // continents already drawn.
            Game game = LocalMatch();
            Assert.True(Match.IsStarted());
            Assert.Equal(3, Match.PlayerNumber);
            Assert.Equal(RK_GAMEMATCH_STATEMACHINE_STATE.Setup3, Match.GameMatchState);
            Assert.Equal(RK_MATCHPHASE.Setup, Match.GameMatchStatus.CurrentPhase);
            Assert.True(game.Active("RKUI_IGUI"));
            // The name is matched with its surrounding quotes so that it must be the whole shown
            // text, not just a part of a longer one.
            Assert.Contains("\"" + Current.Name + "\"", game.Show("RKUI_CurrPlayer"));
        }

        /// <summary>
        /// Gives an empty string when no notice is open, so an Assert.Contains against it fails on
        /// its own, where Show on an inactive object would throw.
        /// </summary>
        static string Message(Game game)
        {
            return game.Active("RKUI_MessagePanel") ? game.Show("RKUI_Message") : "";
        }

        /// <summary>Closes every queued notice, as a player reads them.</summary>
        static void CloseMessages(Game game)
        {
            // Notices queue, and each close click removes one; the loop stops only when the panel
            // goes inactive.
            while (game.Active("RKUI_MessagePanel"))
                game.Do("click RKUI_MessageCloseButton");
        }

        [Fact]
        public void LobbyKeepsFiveRowsAndRecoloursByPosition()
        {
            Game game = Lobby();
            // Six avatars are clicked but the list keeps five rows; the sixth click raises the
            // max-players notice instead of adding a row.
            foreach (string avatar in new[] { "Jack", "Kate", "Sun", "Ben", "Hugo", "Rose" })
                game.Do("click RKUI_Avatar_" + avatar);
            Assert.Equal(5, Game.Find<UnityEngine.Transform>("RKUI_MatchPlayerList").childCount);
            Assert.Contains(ScriptLocalization.WM_MAXPLAYERS, Message(game));

            // Removal drops Jack's row, so Kate moves to row 0 and takes Jack's colour: colours
            // follow the row position, not the avatar.
            game.Do("click RKUI_RemovePlayerButton");
            Assert.DoesNotContain("\"Jack\"", game.Show("RKUI_MatchPlayerList"));
            UnityEngine.Transform first = Game.Find<UnityEngine.Transform>("RKUI_MatchPlayerList").GetChild(0);
            Assert.Equal("Kate", first.GetChild((int)RK_MatchMakingPlayerMembers.PlayerLabel).GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(RK_GameSettings.Instance.GetAvatarColorByID(RK_PLAYER_ID.Jack),
                first.GetChild((int)RK_MatchMakingPlayerMembers.FrontImage).GetComponent<UnityEngine.UI.Image>().color);
        }

        [Fact]
        public void StartIsRefusedBelowThreePlayers()
        {
            Game game = Lobby();
            // With only two avatars, Start shows the at-least-three notice and the matchmaking
            // panel stays open.
            game.Do("click RKUI_Avatar_Jack", "click RKUI_Avatar_Kate", "click RKUI_StartGameMatchButton", "wait 3.5");
            Assert.Contains(ScriptLocalization.IM_3ATLEAST, Message(game));
            Assert.False(Match.IsStarted());
            Assert.True(game.Active("RKUI_MatchMakingPanel"));
        }

        [Fact]
        public void MatchSeatsThePlayersInRotatedOrderWithAnObjectiveEach()
        {
            LocalMatch();
            string[] rows = { "Jack", "Kate", "Sun" };
            // The first seat is a random lobby row. For example, start 1 seats Kate, Sun, Jack, in
            // that order, and whatever the start, seat i gets player ID i.
            int start = System.Array.IndexOf(rows, Match.GetPlayerByIdx_(0).Name);
            Assert.True(start >= 0);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(rows[(start + i) % 3], Match.GetPlayerByIdx_(i).Name);
                Assert.Equal((RK_PLAYER_ID)i, Match.GetPlayerByIdx_(i).ID);
            }
            // Distinct() over the three objective IDs counts 3 only if no two players share an
            // objective.
            Assert.Equal(3, Enumerable.Range(0, 3).Select(i => Match.GetPlayerByIdx_(i).Objective.ObjectiveID).Distinct().Count());
        }

        [Fact]
        public void AdvancedSetupDrawsTwoContinentsPerPlayer()
        {
            Game game = LocalMatch();
            // Advanced setup: the first round takes three territories on the first drawn continent
            // and the second round takes two on the second.
            ChooseTerritories(game, 3);
            ChooseTerritories(game, 2);
            // Six continents are shared by three players, so each player appears in exactly two of
            // the first draw slots.
            for (int i = 0; i < 3; i++)
                Assert.Equal(2, Match.GameMatchStatus.ChosenContinents01.Count(p => p == (RK_PLAYER_ID)i));
            RK_PLAYER_ID europe = Match.GameMatchStatus.ChosenContinents01[(int)RK_CONTINENT_ID.Europe];
            // With advanced setup, clicking a continent button does not change the draw.
            game.Do("click RKUI_Europe01");
            Assert.Equal(europe, Match.GameMatchStatus.ChosenContinents01[(int)RK_CONTINENT_ID.Europe]);
        }

        [Fact]
        public void PlayersPickContinentsByClickWhenSetupIsNotAdvanced()
        {
            // The toggle turns off the default advanced setup, so each player picks a continent by
            // clicking.
            Game game = LocalMatch("click RKUI_AdvancedSetupToggle");
            Assert.Contains(ScriptLocalization.IM_SELECTCONTINENT, Message(game));
            CloseMessages(game);
            game.Do("click RKUI_Europe01");
            Assert.Equal(Current.ID, Match.GameMatchStatus.ChosenContinents01[(int)RK_CONTINENT_ID.Europe]);
            // A second continent in the same round is refused with the already-selected notice.
            game.Do("click RKUI_Africa01");
            Assert.Contains(ScriptLocalization.WM_ALREADYSELECTED, Message(game));
            CloseMessages(game);

            // With no territory taken, each Next click is refused with the select-territories
            // notice. The same player stays current, so ChosenContinent keeps finding Europe on
            // all three passes.
            ChooseTerritories(game, 0);
            Assert.Contains(ScriptLocalization.WM_SELECTTERRITORIES, Message(game));
            CloseMessages(game);
            game.Tap(RK_TERRITORY_ID.Spain);
            game.Tap(RK_TERRITORY_ID.France);
            game.Tap(RK_TERRITORY_ID.Germany);
            game.Do("click RKUI_NextPlayerButton");
            // The next player cannot take Europe, which the previous player already picked.
            game.Do("click RKUI_Europe01");
            Assert.Contains(ScriptLocalization.WM_ALREADYSELECTEDCONTINENT, Message(game));
        }

        [Fact]
        public void TerritoryPicksFollowTheSetupRules()
        {
            Game game = LocalMatch();
            RK_CONTINENT_ID mine = ChosenContinent();
            // Picks a continent that is surely not the player's: Africa when the drawn one is
            // Europe, Europe otherwise.
            RK_TERRITORY_ID elsewhere = Territories(mine == RK_CONTINENT_ID.Europe ? RK_CONTINENT_ID.Africa : RK_CONTINENT_ID.Europe).First();
            // Tapping the spot of Unknown hits no territory and only writes the empty-territory
            // text to the input line.
            game.Tap(RK_TERRITORY_ID.Unknown);
            Assert.Contains(ScriptLocalization.IM_EMPTYTERRITORY, game.Show("RKUI_InputText"));
            game.Tap(elsewhere);
            Assert.Contains(ScriptLocalization.WM_HAVENTSELECTEDCONTINENT, Message(game));
            // The info panel clears the shown notice; the next one still shows.
            game.Do("click RKUI_InfoButton", "click RKUI_InfoCloseButton");
            Assert.False(game.Active("RKUI_MessagePanel"));

            RK_TERRITORY_ID first = FreeTerritory(mine);
            game.Tap(first);
            Assert.Contains(Match.Map.GetTerritoryByID(first).Name, game.Show("RKUI_InputText"));
            // Taking a territory puts one asset on it.
            Assert.Equal(1, Current.GetAssetsByTerritory(first));
            game.Tap(first);
            Assert.Contains(ScriptLocalization.WM_ALREADYSELECTEDTERRITORY, Message(game));
            CloseMessages(game);
            // A territory of the same continent that does not border first; the check below runs
            // only when the continent has such a territory.
            RK_TERRITORY_ID far = Territories(mine).FirstOrDefault(id => id != first && !Match.Map.GetTerritoryByID(first).IsNeighbor(id));
            if (far != RK_TERRITORY_ID.Unknown)
            {
                game.Tap(far);
                Assert.Contains(ScriptLocalization.WM_SELECTNEIGHTBOR, Message(game));
                CloseMessages(game);
            }
            // After first, two of these taps make three territories, the first-round limit; the
            // third is refused with the all-selected notice, and Owned stays at three.
            game.Tap(FreeTerritory(mine));
            game.Tap(FreeTerritory(mine));
            game.Tap(FreeTerritory(mine));
            Assert.Contains(ScriptLocalization.WM_SELECTEDALLTERRITORY, Message(game));
            Assert.Equal(3, Owned(Current.ID).Count());
        }

        [Fact]
        public void SetupPlacementNeedsEveryAssetPlacedOnOwnTerritories()
        {
            Game game = LocalMatch();
            ChooseTerritories(game, 3);
            ChooseTerritories(game, 2);
            Assert.Equal(RK_SETUPPHASE.ReinforcementForward, Match.GameMatchStatus.CurrentSetupPhase);
            // Six assets to place in the reinforcement-forward setup step.
            Assert.Equal(6, Current.TotAssetsToPLace);
            CloseMessages(game);
            game.Do("click RKUI_NextPlayerButton");
            Assert.Contains(ScriptLocalization.WM_PLACEASSET, Message(game));
            CloseMessages(game);
            RK_PLAYER_ID player = Current.ID;
            // The player's ID is used as a seat index, which holds because seat i has ID i; this
            // taps a territory of the next seat and is refused.
            game.Tap(Owned(Match.GetPlayerByIdx_(((int)player + 1) % 3).ID).First());
            Assert.Contains(ScriptLocalization.WM_NOTTHEOWNER, Message(game));
            Assert.Equal(6, Current.TotAssetsToPLace);
            RK_TERRITORY_ID own = Owned(player).First();
            game.Tap(own);
            // A placed asset comes off the total to place and goes onto the territory: six to
            // place goes to 5, and the territory's one asset goes to 2.
            Assert.Equal(5, Current.TotAssetsToPLace);
            Assert.Equal(2, Current.GetAssetsByTerritory(own));
            Assert.Contains("\"1/2\"", game.Show("RKUI_" + own));

            // The player panel follows the turn: the next seat, with all six still to place.
            for (int i = 0; i < 5; i++)
                game.Tap(own);
            game.Do("click RKUI_NextPlayerButton");
            Assert.NotEqual(player, Current.ID);
            Assert.Contains("\"" + Current.Name + "\"", game.Show("RKUI_PlayerName"));
            Assert.Contains("\"+6\"", game.Show("RKUI_TotAssetsToPlace"));
        }

        /// <summary>
        /// Clicks a continent button, takes the listed territories and passes the turn; this works
        /// only with advanced setup off, where continents are picked by click.
        /// </summary>
        static void Take(Game game, string continent, params RK_TERRITORY_ID[] territories)
        {
            game.Do("click RKUI_" + continent);
            foreach (RK_TERRITORY_ID id in territories)
                game.Tap(id);
            game.Do("click RKUI_NextPlayerButton", "wait 0.1");
        }

        /// <summary>
        /// Seat 0 holds Spain, France, Germany; seat 1 Morocco, Egypt, Nigeria; seat 2 Turkey,
        /// Russia, Iran; each places its six assets on the first of them, seat 1 on Egypt.
        /// </summary>
        static Game ManualSetUp(params string[] settings)
        {
            // The toggle goes last, after the caller's settings, and turns off the default
            // advanced setup. The first three Takes are seats 0 to 2 in the first round and the
            // next three are the same seats in the second round.
            Game game = LocalMatch(settings.Concat(new[] { "click RKUI_AdvancedSetupToggle" }).ToArray());
            Take(game, "Europe01", RK_TERRITORY_ID.Spain, RK_TERRITORY_ID.France, RK_TERRITORY_ID.Germany);
            Take(game, "Africa01", RK_TERRITORY_ID.Morocco, RK_TERRITORY_ID.Egypt, RK_TERRITORY_ID.Nigeria);
            Take(game, "Asia01", RK_TERRITORY_ID.Turkey, RK_TERRITORY_ID.Russia, RK_TERRITORY_ID.Iran);
            Take(game, "NorthAmerica01", RK_TERRITORY_ID.Alaska, RK_TERRITORY_ID.Canada);
            Take(game, "SouthAmerica01", RK_TERRITORY_ID.Colombia, RK_TERRITORY_ID.Peru);
            Take(game, "Oceania01", RK_TERRITORY_ID.Australia, RK_TERRITORY_ID.NewZealand);
            // Six taps each on Spain, Egypt and Turkey, so each holds 1 + 6 = 7 assets; every
            // other territory keeps one. After this the match is in its Action phase with seat 0
            // current.
            foreach (RK_TERRITORY_ID first in new[] { RK_TERRITORY_ID.Spain, RK_TERRITORY_ID.Egypt, RK_TERRITORY_ID.Turkey })
            {
                for (int i = 0; i < 6; i++)
                    game.Tap(first);
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            }
            game.Do("wait 0.2");
            CloseMessages(game);
            return game;
        }

        /// <summary>
        /// Seat i is the player at index i, whose ID is (RK_PLAYER_ID)i.
        /// </summary>
        static RK_Player Seat(int seat)
        {
            return Match.GetPlayerByIdx_(seat);
        }

        [Fact]
        public void ActionsMoveOccupyAndAreRemovedThroughTheTool()
        {
            Game game = ManualSetUp();
            Assert.Equal(RK_MATCHPHASE.Action, Match.GameMatchStatus.CurrentPhase);
            Assert.Equal(Seat(0).ID, Current.ID);
            // Spain to France, both owned, opens a move that offers all seven of Spain's assets.
            game.Tap(RK_TERRITORY_ID.Spain);
            game.Tap(RK_TERRITORY_ID.France);
            Assert.True(game.Active("RKUI_ActionMove"));
            Assert.Contains("\"7\"", game.Show("RKUI_AssetToUse"));
            // Two minus clicks and one plus go from 7 to 6; applying leaves Spain 7 - 6 = 1 and
            // France 1 + 6 = 7.
            game.Do("click RKUI_MinusButton", "click RKUI_MinusButton", "click RKUI_PlusButton");
            Assert.Contains("\"6\"", game.Show("RKUI_AssetToUse"));
            game.Do("click RKUI_ApplyButton");
            Assert.Equal(1, Current.GetAssetsByTerritory(RK_TERRITORY_ID.Spain));
            Assert.Equal(7, Current.GetAssetsByTerritory(RK_TERRITORY_ID.France));

            game.Tap(RK_TERRITORY_ID.Spain);
            // From Spain, now down to one asset, toward Morocco, held by seat 1, opens an attack
            // offering 1; Remove cancels it and leaves no action active.
            game.Tap(RK_TERRITORY_ID.Morocco);
            Assert.True(game.Active("RKUI_ActionAttack"));
            Assert.Contains("\"1\"", game.Show("RKUI_AssetToUse"));
            game.Do("click RKUI_RemoveButton");
            Assert.False(Current.ActiveAction.IsActive);

            // Assets moved in this turn stay: one of France's seven may leave.
            game.Tap(RK_TERRITORY_ID.France);
            game.Tap(RK_TERRITORY_ID.BritishIsles);
            Assert.True(game.Active("RKUI_ActionOccupacy"));
            // One plus click moves a single asset: BritishIsles becomes the player's with 1,
            // France drops from 7 to 6, and the occupation adds some Fl material.
            game.Do("click RKUI_PlusButton", "click RKUI_ApplyButton");
            Assert.Equal(Current.ID, Match.Map.GetTerritoryByID(RK_TERRITORY_ID.BritishIsles).ParentID);
            Assert.Equal(1, Current.GetAssetsByTerritory(RK_TERRITORY_ID.BritishIsles));
            Assert.Equal(6, Current.GetAssetsByTerritory(RK_TERRITORY_ID.France));
            Assert.True(Current.OwnMaterials[(int)RK_MATERIALS_ID.Fl] > 0);

            game.Tap(RK_TERRITORY_ID.Germany);
            // This pair is refused with the starting-neighbour notice.
            game.Tap(RK_TERRITORY_ID.Morocco);
            Assert.Contains(ScriptLocalization.WM_NEIGHTBORSTARTING, Message(game));

            // A click on the HREE element writes its tagged description to the input line.
            game.Do("click HREE");
            Assert.Contains("[HREE] " + ScriptLocalization.RM_HREE, game.Show("RKUI_InputText"));
        }

        [Fact]
        public void AttackRollsComparesAndMovesLossesAndConquests()
        {
            Game game = ManualSetUp();
            game.Tap(RK_TERRITORY_ID.Spain);
            game.Tap(RK_TERRITORY_ID.Morocco);
            // A second Apply while the dice spin adds no second roll.
            game.Do("click RKUI_ApplyButton", "click RKUI_ApplyButton");
            Assert.True(game.Active("RKUI_Dices"));
            Assert.True(game.Active("RKUI_DiceAttack3"));
            Assert.False(game.Active("RKUI_DiceDefend2"));
            game.Do("wait 2.1");
            int attacker = Seat(0).GetAssetsByTerritory(RK_TERRITORY_ID.Spain);
            // The roll is random under the seeded Random. A conquest means the attacker lost
            // nothing, so Spain and Morocco together still hold 7. Otherwise the attacker lost one
            // asset (6 left) and Morocco keeps its 1.
            if (Match.Map.GetTerritoryByID(RK_TERRITORY_ID.Morocco).ParentID == Seat(0).ID)
            {
                // The defender lost its only asset: the three attacking assets move in.
                Assert.Equal(7, attacker + Seat(0).GetAssetsByTerritory(RK_TERRITORY_ID.Morocco));
                Assert.Equal(0, Seat(1).GetAssetsByTerritory(RK_TERRITORY_ID.Morocco));
                Assert.True(Seat(0).OwnMaterials[(int)RK_MATERIALS_ID.Ba] > 0);
            }
            else
            {
                Assert.Equal(6, attacker);
                Assert.Equal(1, Seat(1).GetAssetsByTerritory(RK_TERRITORY_ID.Morocco));
            }
            game.Do("wait 3");
            Assert.False(game.Active("RKUI_Dices"));
            // The journal log in the persistent data folder must show no exception raised during
            // the attack.
            Assert.DoesNotContain("Exception", System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataPath, "RK_Journal.log")));
        }

        [Fact]
        public void ReinforcementComesFromMaterialsAndGoesOnOwnTerritories()
        {
            Game game = ManualSetUp();
            // Three Next clicks end turn 1 for all seats and lead into the reinforcement of turn
            // 2.
            for (int p = 0; p < 3; p++)
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            game.Do("wait 0.3");
            Assert.Equal(RK_MATCHPHASE.Reinforcement, Match.GameMatchStatus.CurrentPhase);
            Assert.Equal(2, Match.GameMatchStatus.CurrentTurn);
            int distinct = Current.OwnMaterials.Count(m => m > 0);
            // One asset for every three distinct materials held, rounded up: 0 kinds gives 0, 3
            // kinds gives 1, 4 kinds gives (4 + 2) / 3 = 2.
            Assert.Equal((distinct + 2) / 3, Current.TotAssetsToPLace);
            Assert.Contains("\"+" + Current.TotAssetsToPLace + "\"", game.Show("RKUI_TotAssetsToPlace"));
            game.Tap(RK_TERRITORY_ID.Morocco);
            Assert.Contains(ScriptLocalization.WM_NOTTHEOWNER, Message(game));
            CloseMessages(game);
            int left = Current.TotAssetsToPLace;
            game.Tap(RK_TERRITORY_ID.Germany);
            Assert.Equal(left - 1, Current.TotAssetsToPLace);
            // Germany had one asset since setup, so one placement makes 2.
            Assert.Equal(2, Current.GetAssetsByTerritory(RK_TERRITORY_ID.Germany));
        }

        [Fact]
        public void ScoreRanksByPointsMaterialsAndTerritoriesThenLeavesToTheMenu()
        {
            // The total turn count is typed as 1, so the match ends after this single round of
            // Next clicks.
            Game game = ManualSetUp("type RKUI_TotTurnNumInput 1", "click RKUI_TradeWithChinaToggle");
            for (int p = 0; p < 3; p++)
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            game.Do("wait 5");
            Assert.True(game.Active("RKUI_Winner"));
            List<RK_PlayerScore> ranking = Match.PlayersScore;
            Assert.Equal(3, ranking.Count);
            for (int i = 1; i < 3; i++)
            {
                RK_PlayerScore a = ranking[i - 1], b = ranking[i];
                // The ranking is in descending order by points, then by materials held, then by
                // territories held.
                Assert.True(a.PVs > b.PVs || (a.PVs == b.PVs && (a.OwnMaterials > b.OwnMaterials
                    || (a.OwnMaterials == b.OwnMaterials && a.OwnTerritories >= b.OwnTerritories))));
            }
            Assert.Contains("\"" + Match.GetPlayerByID(ranking[0].PlayerID).Name + "\"", game.Show("RKUI_WinnerName"));
            Assert.Contains("\"" + ranking[0].PVs + " PV\"", game.Show("RKUI_WinnerPVs"));
            // The winners list holds the two players ranked below the winner.
            Assert.Equal(2, Game.Find<UnityEngine.Transform>("RKUI_WinnersList").childCount);

            game.Do("click RKUI_ScoreLeaveButton");
            Assert.True(game.Active("RKUI_MainMenu"));
            Assert.False(Match.IsStarted());
            Assert.Equal(RK_MATCHSTATUS.Stopped, Match.GameMatchStatus.CurrentMatchStatus);
            Assert.True(game.Active("RKUI_MatchMakingButton"));
        }

        [Fact]
        public void MatchScreensPauseResumeAndSlide()
        {
            Game game = ManualSetUp();
            // The main menu button pauses the match and Resume runs it again; the info panel also
            // pauses while it is open.
            game.Do("click RKUI_MainMenuButton");
            Assert.Equal(RK_MATCHSTATUS.Paused, Match.GameMatchStatus.CurrentMatchStatus);
            game.Do("click RKUI_ResumeMatchButton");
            Assert.Equal(RK_MATCHSTATUS.Running, Match.GameMatchStatus.CurrentMatchStatus);

            game.Do("click RKUI_InfoButton");
            Assert.Contains(ScriptLocalization.IM_CLICKONELEMENT, game.Show("RKUI_InfoText"));
            Assert.Equal(RK_MATCHSTATUS.Paused, Match.GameMatchStatus.CurrentMatchStatus);
            game.Do("click RKUI_InfoCloseButton");
            Assert.Equal(RK_MATCHSTATUS.Running, Match.GameMatchStatus.CurrentMatchStatus);

            game.Do("click RKUI_ObjectivesButton");
            Assert.True(game.Active("RKUI_ObjectivesCardsPanel"));
            Assert.False(game.Active("RKUI_Map"));
            game.Do("click RKUI_ObjectivesCloseButton");
            Assert.True(game.Active("RKUI_Map"));

            // After each slide the waits let the panels reach their end positions, which are
            // checked on localPosition.x.
            game.Do("click RKUI_StatusCloseButton", "wait 0.5");
            Assert.True(game.Active("RKUI_StatusOpenButton"));
            Assert.Equal(-10f, Game.Find<UnityEngine.Transform>("RKUI_StatusPanel").localPosition.x);
            game.Do("click RKUI_StatusOpenButton", "wait 0.5");
            Assert.Equal(-468f, Game.Find<UnityEngine.Transform>("RKUI_StatusPanel").localPosition.x);
            game.Do("click RKUI_PlayerCloseButton", "wait 0.5");
            Assert.True(game.Active("RKUI_PlayerOpenButton"));
            Assert.Equal(-936f, Game.Find<UnityEngine.Transform>("RKUI_PlayerStatusPanel").localPosition.x);
            string status = game.Show("RKUI_PlayersList");
            for (int seat = 0; seat < 3; seat++)
                Assert.Contains("\"" + Seat(seat).Name + "\"", status);

            // The first map button click hides the map background and the second brings it back;
            // Spain still shows its seven assets.
            game.Do("click RKUI_MapButton");
            Assert.False(game.Active("RKUI_MapBack"));
            game.Do("click RKUI_MapButton");
            Assert.Contains("\"7/7\"", game.Show("RKUI_Spain"));

            // Stopping from the main menu goes to the score screen as a normal end would.
            game.Do("click RKUI_MainMenuButton", "click RKUI_StopMatchButton", "wait 5");
            Assert.True(game.Active("RKUI_Winner"));
        }

        [Fact]
        public void LeftAndRightDragPanTheMap()
        {
            Game game = ManualSetUp();
            // A right-button drag of 30, 20 moves the map content to x 30; a plain drag of -10
            // brings it back to 20, so both buttons pan.
            game.Do("drag RKUI_MapImage 30 20 right");
            Assert.Equal(30f, Game.Find<UnityEngine.Transform>("RKUI_MapContent").localPosition.x);
            game.Do("drag RKUI_MapImage -10 0");
            Assert.Equal(20f, Game.Find<UnityEngine.Transform>("RKUI_MapContent").localPosition.x);
            // After panning, a tap on Spain's spot still selects Spain.
            game.Tap(RK_TERRITORY_ID.Spain);
            Assert.Contains(Match.Map.GetTerritoryByID(RK_TERRITORY_ID.Spain).Name, game.Show("RKUI_InputText"));

            // A new match starts with the whole map in view.
            game.Do("click RKUI_MainMenuButton", "click RKUI_StopMatchButton", "wait 5", "click RKUI_ScoreLeaveButton", "click RKUI_MatchMakingButton",
                "click RKUI_Avatar_Jack", "click RKUI_Avatar_Kate", "click RKUI_Avatar_Sun", "click RKUI_StartGameMatchButton", "wait 3.5");
            Assert.True(Match.IsStarted());
            // Starting a new match puts the map content back at x 0.
            Assert.Equal(0f, Game.Find<UnityEngine.Transform>("RKUI_MapContent").localPosition.x);
        }

        [Fact]
        public void DebugControlsStepTheMatch()
        {
            Game game = ManualSetUp("click RKUI_MonopolyStrangleholdToggle");
            game.Do("click RKUI_ToggleGameStatusButton");
            // Action starts at turn 1. The Next-turn click while paused leaves it at 1; the one
            // after resuming gives 2.
            Assert.Equal(RK_MATCHSTATUS.Paused, Match.GameMatchStatus.CurrentMatchStatus);
            game.Do("click RKUI_NextTurnButton");
            Assert.Equal(1, Match.GameMatchStatus.CurrentTurn);
            game.Do("click RKUI_ToggleGameStatusButton", "click RKUI_NextTurnButton");
            Assert.Equal(2, Match.GameMatchStatus.CurrentTurn);
            RK_PLAYER_ID before = Current.ID;
            game.Do("click RKUI_SimulatorNextPlayerButton");
            Assert.NotEqual(before, Current.ID);
            RK_PLAYER_ID over = Current.ID;
            // Forcing a player over also strips it of every territory.
            game.Do("click RKUI_ForcePlayerOverButton");
            Assert.True(Match.GetPlayerByID(over).Over);
            Assert.Empty(Owned(over));
            game.Do("click RKUI_NextPhaseButton");
            Assert.Equal(RK_MATCHPHASE.Reinforcement, Match.GameMatchStatus.CurrentPhase);
        }

        [Fact]
        public void DiceRollerSpinsThenShowsFacesAndEnlargesWinners()
        {
            Game game = ManualSetUp();
            // Three attack dice and two defend dice are shown, with the rolling sound playing.
            game.Do("click RKUI_RollDicesButton");
            Assert.True(game.Active("RKUI_RollAttack3"));
            Assert.True(game.Active("RKUI_RollDefend2"));
            Assert.False(game.Active("RKUI_RollDefend3"));
            Assert.True(RK_SoundManager.Instance.IsPlaying(RK_SOUNDS._23_RollingDices));
            // The sleep counts in real time, unlike the typed wait, before one short wait lets the
            // roll settle.
            System.Threading.Thread.Sleep(2100);
            game.Do("wait 0.1");
            Assert.True(RK_SoundManager.Instance.IsPlaying(RK_SOUNDS._13_ApplicationWon));
            UnityEngine.Transform attack = Game.Find<UnityEngine.Transform>("RKUI_RollAttack1");
            UnityEngine.Transform defend = Game.Find<UnityEngine.Transform>("RKUI_RollDefend1");
            // The winning first die is scaled to 65 while the losing one stays at 50.
            Assert.Equal(65f, System.Math.Max(attack.localScale.x, defend.localScale.x));
            Assert.Equal(50f, System.Math.Min(attack.localScale.x, defend.localScale.x));
        }

        /// <summary>
        /// The materials the application asks for of which the current player holds none; a result
        /// with nothing left means the application is complete.
        /// </summary>
        static IEnumerable<RK_MATERIALS_ID> Missing(RK_ObjectiveApplication application)
        {
            return Enumerable.Range(0, (int)RK_MATERIALS_ID.NUM)
                .Where(m => application.RequestedMaterials[m] > 0 && Current.OwnMaterials[m] == 0).Select(m => (RK_MATERIALS_ID)m);
        }

        [Fact]
        public void MaterialsTradedWithChinaCompleteApplicationsForTheirPoints()
        {
            // With one total turn, the round of Next clicks leads into the China trading phase.
            Game game = ManualSetUp("type RKUI_TotTurnNumInput 1");
            for (int p = 0; p < 3; p++)
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            game.Do("wait 0.5");
            Assert.Equal(RK_MATCHPHASE.TradingChina, Match.GameMatchStatus.CurrentPhase);
            Dictionary<RK_PLAYER_ID, int> points = new Dictionary<RK_PLAYER_ID, int>();
            for (int p = 0; p < 3; p++)
            {
                // Each player sole on two continents trades twice, for what its cheapest application lacks.
                Assert.Equal(2, Current.AllowedTrade);
                RK_Objective objective = Current.Objective;
                List<RK_ObjectiveApplication> applications = Enumerable.Range(0, objective.ObjectiveApplicationsNum)
                    .Select(objective.GetObjectiveApplicationByIdx).ToList();
                // The application with the fewest missing materials is chosen, and at most two of
                // those are clicked, one per allowed trade.
                foreach (RK_MATERIALS_ID material in Missing(applications.OrderBy(a => Missing(a).Count()).First()).Take(2).ToList())
                    game.Do("click " + material);
                // Further W clicks use up any trades that are left, so the Next click is accepted.
                while (Current.AllowedTrade > 0)
                    game.Do("click W");
                // Points are counted after the trades but before passing: the sum of the PVs of
                // every application with nothing missing.
                points[Current.ID] = applications.Where(a => !Missing(a).Any()).Sum(a => a.PVs);
                game.Do("click RKUI_NextPlayerButton", "wait 0.1");
            }
            game.Do("wait 5");
            // At least one player must have completed an application, or the check below would
            // only compare zeros.
            Assert.Contains(points.Values, v => v > 0);
            Assert.Equal(3, Match.PlayersScore.Count);
            foreach (RK_PlayerScore score in Match.PlayersScore)
                Assert.Equal(points[score.PlayerID], score.PVs);
        }
    }
}
