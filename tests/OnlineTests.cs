/*
 * Runs online play end to end: a relay process started with argument 0, whose first output line
 * ends in the port it took, and three player processes pointed at it through
 * RAWSIKO_PHOTON_SERVER, each with its own temporary config home. Tests drive each player by
 * typing command lines into its standard input and reading standard output up to an echoed sync
 * marker, so each Do call returns only that line's output. Lobby, StartMatch and Settle build on
 * each other: they name the players, create and join the room, start the match, then wait until
 * all clients show the same screen. Dispose kills every process in m_Clients and the relay.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Com.RenlaNia.Rawsiko;
using Rawsiko.Player;
using Xunit;

namespace Rawsiko.Tests
{
    /// <summary>Online play: the relay and three player processes (Ada, Bob, Cy), driven by typed lines.</summary>
    public sealed class OnlineTests : IDisposable
    {
        /// <summary>A player process; each line is followed by a marker whose echo ends that line's output.</summary>
        sealed class Client
        {
            /// <summary>
            /// Home becomes XDG_CONFIG_HOME, so each player keeps separate settings and a separate
            /// Player.log, which the match test reads afterwards.
            /// </summary>
            public readonly string Name, Home;
            public readonly Process Process;
            /// <summary>
            /// The output handler fills this on another thread; Do takes from it with a 30 s
            /// timeout.
            /// </summary>
            readonly BlockingCollection<string> m_Output = new BlockingCollection<string>();
            /// <summary>
            /// Counts markers so each one is unique and an echo cannot be confused with an earlier
            /// line's marker.
            /// </summary>
            int m_Marks;

            public Client(string name, string server)
            {
                Name = name;
                Home = Directory.CreateTempSubdirectory("rawsiko").FullName;
                // Runs the assembly that holds Scenes through dotnet, with the path in quotes.
                ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Scenes).Assembly.Location + "\"");
                start.RedirectStandardInput = start.RedirectStandardOutput = true;
                start.Environment["XDG_CONFIG_HOME"] = Home;
                start.Environment["RAWSIKO_PHOTON_SERVER"] = server;
                Process = Process.Start(start);
                // Null Data marks the end of the stream and is dropped.
                Process.OutputDataReceived += (s, e) => { if (e.Data != null) m_Output.Add(e.Data); };
                Process.BeginOutputReadLine();
            }

            public string Do(params string[] lines)
            {
                List<string> output = new List<string>();
                foreach (string line in lines)
                {
                    // Each line is followed by a "# sync N" comment line, and reading stops at its
                    // echo "> # sync N".
                    string mark = "# sync " + (++m_Marks);
                    Process.StandardInput.Write(line + "\n" + mark + "\n");
                    Process.StandardInput.Flush();
                    string got;
                    // A take that times out throws with the client's name and the line. Echoed
                    // input (lines starting "> ") is skipped, so only the game's answers are
                    // collected.
                    while (m_Output.TryTake(out got, 30000) ? got != "> " + mark : throw new TimeoutException(Name + ": " + line))
                        if (!got.StartsWith("> "))
                            output.Add(got);
                }
                // Joined with newlines; the multi-line regexes in Settle, Current and Assets rely
                // on this layout.
                return string.Join("\n", output);
            }

            /// <summary>Lets the game run and repeats the lines until what they print passes.</summary>
            public string Until(Func<string, bool> done, params string[] lines)
            {
                string output = "";
                // Each round first lets 0.2 s of game time pass, then reruns the lines. After 30 s
                // of wall-clock time it throws and includes the last output.
                for (Stopwatch clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 30000;)
                {
                    Do("wait 0.2");
                    if (done(output = Do(lines)))
                        return output;
                }
                throw new TimeoutException(Name + " never showed it; last:\n" + output);
            }

            public bool Active(string name)
            {
                // A show of an element that is inactive or absent answers with a line starting
                // "error:".
                return !Do("show " + name).StartsWith("error:");
            }
        }

        readonly Process m_Relay;
        readonly List<Client> m_Clients = new List<Client>();
        Client A, B, C;

        public OnlineTests()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Rawsiko.PhotonServer.Relay).Assembly.Location + "\" 0");
            start.RedirectStandardOutput = true;
            m_Relay = Process.Start(start);
            // Takes the text after the last colon of the relay's first line, for example
            // "...:54321" gives "54321".
            string port = m_Relay.StandardOutput.ReadLine().Split(':').Last();
            foreach (string name in new[] { "Ada", "Bob", "Cy" })
                m_Clients.Add(new Client(name, "127.0.0.1:" + port));
            A = m_Clients[0];
            B = m_Clients[1];
            C = m_Clients[2];
        }

        public void Dispose()
        {
            // Kill(true) takes down the whole process tree. Failures, such as a process that has
            // already exited, are ignored.
            foreach (Process process in m_Clients.Select(c => c.Process).Append(m_Relay))
                try { process.Kill(true); } catch (Exception) { }
        }

        /// <summary>Each names itself (and A sets the rules), goes online; A creates Alpha, B and C pick it from the list and join.</summary>
        void Lobby(params string[] rules)
        {
            // Indexed by position in m_Clients: Ada gets 5, Bob 7, Cy 2.
            int[] avatars = { 5, 7, 2 };
            foreach (Client c in m_Clients)
            {
                c.Do("click RKUI_PlayButton", "wait 1", "click RKUI_SettingsButton");
                // Only A applies the extra rules, because A creates the room.
                if (c == A)
                    c.Do(rules);
                c.Do("click RKUI_LocalSettingsButton", "type RKUI_PlayerNameInput " + c.Name, "pick RKUI_AvatarIDList " + avatars[m_Clients.IndexOf(c)],
                    "click RKUI_SettingsApplyButton", "click RKUI_MatchMakingButton", "click RKUI_OnlineButton");
            }
            // A must be connected before it can add a match.
            A.Until(o => o.Contains("\"Connected\""), "show RKUI_GameServerStatus");
            A.Do("type RKUI_GameMatchName Alpha", "click RKUI_AddGameMatchButton");
            // A's own row reading "1 Master Local" confirms the room exists with A in it.
            A.Until(o => o.Contains("\"1 Master Local\""), "show RKUI_MatchPlayerList");
            foreach (Client c in new[] { B, C })
            {
                // The room list arrives from the relay asynchronously, so B and C re-pick entry 1
                // until its name shows Alpha.
                c.Until(o => o.Contains("RKUI_GameMatchName \"Alpha\""), "pick RKUI_GameMatchList 1", "show RKUI_GameMatchName");
                c.Do("click RKUI_AddPlayerToGameMatch");
            }
        }

        string[] Rows(Client c)
        {
            // Waits for three RKUI_Description entries, that is all three players in the room. The
            // result alternates quoted name and slot text, for example "\"Ada\"", "\"1 Master
            // Local\"", and so on.
            string rows = c.Until(o => Regex.Matches(o, "RKUI_Description").Count == 3, "show RKUI_MatchPlayerList");
            return Regex.Matches(rows, "RKUI_(?:PlayerLabel|Description) (\".*\")").Select(m => m.Groups[1].Value).ToArray();
        }

        void StartMatch()
        {
            // Called only for its wait, so the start click comes after everyone has joined.
            Rows(A);
            A.Do("click RKUI_StartGameMatchButton", "wait 3.5");
            foreach (Client c in m_Clients)
                c.Until(o => Regex.Matches(o, "RKUI_Name").Count == 3, "show RKUI_PlayersList");
        }

        [Fact]
        public void RoomIsCreatedSeenJoinedAndStartedByItsMaster()
        {
            Lobby();
            // Every client marks only its own row Local, and every client sees Ada as Master.
            Assert.Equal(new[] { "\"Ada\"", "\"1 Master Local\"", "\"Bob\"", "\"2\"", "\"Cy\"", "\"3\"" }, Rows(A));
            Assert.Equal(new[] { "\"Ada\"", "\"1 Master\"", "\"Bob\"", "\"2 Local\"", "\"Cy\"", "\"3\"" }, Rows(B));
            Assert.Equal(new[] { "\"Ada\"", "\"1 Master\"", "\"Bob\"", "\"2\"", "\"Cy\"", "\"3 Local\"" }, Rows(C));
            Assert.Contains("RKUI_ImageIcon [Sun]", A.Do("show RKUI_MatchPlayerList"));
            Assert.True(A.Active("RKUI_StartGameMatchButton"));
            // The start button is active only on the master's client.
            Assert.False(B.Active("RKUI_StartGameMatchButton"));
            Assert.False(C.Active("RKUI_StartGameMatchButton"));
            StartMatch();
            Assert.True(A.Active("RKUI_IGUI"));
            Assert.False(A.Active("RKUI_MatchMakingPanel"));
        }

        [Fact]
        public void LobbyKeepsItsRoomsAcrossAVisitToTheSettings()
        {
            // No Lobby step here, so names and rules stay at their defaults.
            foreach (Client c in m_Clients)
                c.Do("click RKUI_PlayButton", "wait 1", "click RKUI_MatchMakingButton", "click RKUI_OnlineButton");
            A.Until(o => o.Contains("\"Connected\""), "show RKUI_GameServerStatus");
            A.Do("type RKUI_GameMatchName Alpha", "click RKUI_AddGameMatchButton");
            B.Until(o => o.Contains("\"Alpha\""), "pick RKUI_GameMatchList 1", "show RKUI_GameMatchName");
            // B opens and closes the matchmaking settings between seeing Alpha and Beta. The final
            // assert checks that Alpha is still entry 1 afterwards.
            B.Do("click RKUI_MatchMakingSettingsButton", "click RKUI_SettingsCloseButton");
            C.Until(o => o.Contains("\"Connected\""), "show RKUI_GameServerStatus");
            C.Do("type RKUI_GameMatchName Beta", "click RKUI_AddGameMatchButton");
            B.Until(o => o.Contains("\"Beta\""), "pick RKUI_GameMatchList 2", "show RKUI_GameMatchName");
            Assert.Contains("\"Alpha\"", B.Do("pick RKUI_GameMatchList 1", "show RKUI_GameMatchName"));
        }

        #region The match kept in step

        // The test's copy of the map: who took what, to pick the next territory as a player would.
        readonly RK_Map m_Map = new RK_Map();

        /// <summary>What every client must show alike (pulsing colours and each one's own-material markers aside), once they all show it twice running.</summary>
        string Settle()
        {
            // Holds the previous round's filtered screens; agreement must hold for two rounds in a
            // row.
            string[] last = null;
            for (Stopwatch clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 30000;)
            {
                string[] shown = m_Clients.Select(c => c.Do("wait 0.3", "show RKUI_MapBack", "show RKUI_StatusPanel", "show RKUI_ActionTool")).ToArray();
                // Removes each "#" followed by eight hex digits, and every whole line naming
                // RKUI_OM_, before comparing.
                string[] screens = shown.Select(s => Regex.Replace(s, "#[0-9A-F]{8}|.*RKUI_OM_.*\n", "")).ToArray();
                if (screens.All(s => s == screens[0]) && last != null && last.SequenceEqual(screens))
                    return shown[0];
                last = screens;
            }
            throw new TimeoutException("the clients do not agree");
        }

        static string[] Players(string screen)
        {
            return Regex.Matches(screen, "RKUI_Name \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
        }

        Client Current(string screen)
        {
            // Finds the RKUI_Current line, skips three lines, and reads the RKUI_Name on the next
            // one. Single throws if no remaining client has that name.
            string name = Regex.Match(screen, "RKUI_Current #[^\\n]*\\n(?:.*\\n){3}\\s*RKUI_Name \"(.*)\"").Groups[1].Value;
            return m_Clients.Single(c => c.Name == name);
        }

        RK_PLAYER_ID Me(Client c)
        {
            // The player ID is the client's index in m_Clients, so it follows the list order Ada
            // 0, Bob 1, Cy 2.
            return (RK_PLAYER_ID)m_Clients.IndexOf(c);
        }

        IEnumerable<RK_Territory> Territories(RK_CONTINENT_ID continent)
        {
            // Covers IDs 1 to NUM-1 except China. RK_INVALID_CONTINENT_ID selects every continent.
            return Enumerable.Range(1, (int)RK_TERRITORY_ID.NUM - 1).Select(i => m_Map.GetTerritoryByID((RK_TERRITORY_ID)i))
                .Where(t => t.ID != RK_TERRITORY_ID.China && (continent == RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID || t.ContinentID == continent));
        }

        static void Tap(Client c, RK_TERRITORY_ID territory)
        {
            UnityEngine.Vector2 spot = Scenes.TerritorySpot(territory);
            c.Do("tap RKUI_MapImage " + spot.x + " " + spot.y);
        }

        /// <summary>The current player picks the continent, takes count territories there, each next to one it holds, and passes.</summary>
        string Choose(string screen, RK_CONTINENT_ID continent, int count)
        {
            Client c = Current(screen);
            c.Do("click RKUI_" + continent + "01");
            for (int i = 0; i < count; i++)
            {
                bool holds = Territories(continent).Any(t => t.ParentID == Me(c));
                RK_Territory free = Territories(continent).First(t => t.ParentID == RK_PLAYER_ID.Unknown
                    && (!holds || m_Map.IsNearToOtherOwnTerritory(continent, t.ID, Me(c))));
                free.ParentID = Me(c);
                Tap(c, free.ID);
            }
            c.Do("click RKUI_NextPlayerButton");
            return Settle();
        }

        static int Assets(string screen, RK_TERRITORY_ID territory)
        {
            // Reads the number after the slash in the RKUI_Assets value two lines below the
            // territory's line, for example "1/7" gives 7.
            return int.Parse(Regex.Match(screen, "RKUI_" + territory + "\\n.*\\n\\s*RKUI_Assets \"\\d+/(\\d+)\"").Groups[1].Value);
        }

        [Fact]
        public void MatchIsKeptInStepOnEveryClient()
        {
            // Advanced setup with three total turns, checked later as "1/3".
            Lobby("click RKUI_AdvancedSetupToggle", "type RKUI_TotTurnNumInput 3");
            StartMatch();
            string screen = Settle();
            Assert.Equal(3, Players(screen).Length);
            // Each client's player panel shows its own player, with the turn icon only on its turn.
            foreach (Client c in m_Clients)
            {
                Assert.Contains("\"" + c.Name + "\"", c.Do("show RKUI_PlayerName"));
                // The turn icon is active only on the current player's own client.
                Assert.Equal(c == Current(screen), c.Active("RKUI_CurrentPlayerIcon"));
            }

            // Only the current player's client acts: the others' map clicks are refused.
            Client other = m_Clients.First(c => c != Current(screen));
            // A client that is not current taps Spain and clicks Europe. After settling, no assets
            // and no owner avatar other than Unknown may appear.
            Tap(other, RK_TERRITORY_ID.Spain);
            other.Do("click RKUI_Europe01");
            screen = Settle();
            Assert.DoesNotContain("RKUI_Assets \"", screen);
            Assert.DoesNotMatch("RKUI_OwnerAvatar \\[(?!Unknown)", screen);

            // Three players each take three territories in Europe, Africa and Asia, giving 9
            // territories that show "1/1".
            foreach (RK_CONTINENT_ID continent in new[] { RK_CONTINENT_ID.Europe, RK_CONTINENT_ID.Africa, RK_CONTINENT_ID.Asia })
                screen = Choose(screen, continent, 3);
            Assert.Equal(9, Regex.Matches(screen, "RKUI_Assets \"1/1\"").Count);
            foreach (RK_CONTINENT_ID continent in new[] { RK_CONTINENT_ID.NorthAmerica, RK_CONTINENT_ID.SouthAmerica, RK_CONTINENT_ID.Oceania })
                screen = Choose(screen, continent, 2);
            for (int p = 0; p < 3; p++)
            {
                Client c = Current(screen);
                RK_TERRITORY_ID first = Territories(RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID).First(t => t.ParentID == Me(c)).ID;
                // Six taps on a territory holding 1 asset give the 7 that is asserted below.
                for (int i = 0; i < 6; i++)
                    Tap(c, first);
                c.Do("click RKUI_NextPlayerButton");
                screen = Settle();
                Assert.Equal(7, Assets(screen, first));
            }
            // A's rules: three turns.
            Assert.Contains("RKUI_CurrentTurn \"1/3\"", screen);

            // An action: from the 7 assets to a neighbour, one asset less than offered.
            Client actor = Current(screen);
            // The target is the first neighbour that is free or already the actor's. Its prior
            // assets count only if the actor owns it.
            RK_Territory from = Territories(RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID).First(t => t.ParentID == Me(actor));
            RK_Territory to = Territories(RK_CONTINENT_ID.RK_INVALID_CONTINENT_ID)
                .First(t => from.IsNeighbor(t.ID) && (t.ParentID == Me(actor) || t.ParentID == RK_PLAYER_ID.Unknown));
            int before = to.ParentID == Me(actor) ? Assets(screen, to.ID) : 0;
            Tap(actor, from.ID);
            Tap(actor, to.ID);
            // Minus lowers the offered amount by one, to 6 as asserted. After Apply, the source
            // keeps 1 and the target gains 6.
            actor.Do("click RKUI_MinusButton");
            screen = Settle();
            Assert.Contains("RKUI_AssetToUse \"6\"", screen);
            actor.Do("click RKUI_ApplyButton");
            screen = Settle();
            Assert.Equal(1, Assets(screen, from.ID));
            Assert.Equal(before + 6, Assets(screen, to.ID));

            actor.Do("click RKUI_NextPlayerButton");
            screen = Settle();
            string[] order = Players(screen);
            Client quitter = Current(screen);
            Assert.NotEqual(actor, quitter);

            // The current player quits: the others mark it over and pass its turn on.
            quitter.Process.StandardInput.Write("quit\n");
            quitter.Process.StandardInput.Flush();
            Assert.True(quitter.Process.WaitForExit(20000));
            // Removed so that Settle and Current look only at the two remaining clients.
            m_Clients.Remove(quitter);
            screen = Settle();
            // The turn passes to the name after the quitter in the earlier order, wrapping around
            // through % 3.
            Assert.Equal(order[(Array.IndexOf(order, quitter.Name) + 1) % 3], Current(screen).Name);
            // Every Player.log, including the quitter's, must be free of "Exception".
            foreach (Client c in m_Clients.Append(quitter))
                Assert.DoesNotContain("Exception", File.ReadAllText(Path.Combine(c.Home, "unity3d/RenlaNia/Rawsiko/Player.log")));
            // Added back so that Dispose still kills this process.
            m_Clients.Add(quitter);
        }

        #endregion

        [Fact]
        public void ChatLineReachesTheOthersWithTheUnreadBadge()
        {
            Lobby();
            StartMatch();
            // B opens the chat with the green button, types a line and sends it.
            B.Do("click RKUI_CharButtonGreen", "type RKUI_EditMessageFieldEx Hello there", "click RKUI_SendButton", "wait 0.5");
            foreach (Client c in new[] { A, C })
                Assert.Contains("RKUI_CharButtonRed", c.Until(o => o.Contains("RKUI_CharButtonCircle"), "show RKUI_ChatPanel"));
            Assert.DoesNotContain("RKUI_CharButtonCircle", B.Do("show RKUI_ChatPanel"));
            Assert.Contains("Bob: </color>Hello there", B.Do("show RKUI_MessagesEx"));
            // Opening the chat on C shows Bob's line and clears its badge, while B, the sender,
            // never had one.
            C.Do("click RKUI_CharButtonRed");
            Assert.Contains("Bob: </color>Hello there", C.Do("show RKUI_MessagesEx"));
            Assert.DoesNotContain("RKUI_CharButtonCircle", C.Do("show RKUI_ChatPanel"));
        }
    }
}
