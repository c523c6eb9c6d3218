/*
 * Drives the game start through scripted input and checks the launcher, the main menu, the
 * settings screens, sound and music levels, the journal and localized texts. Most tests build a
 * Game and send it command strings through Do, such as "click", "type", "pick", "slide" and
 * "wait", then read state back through Active, Show, Find and the singletons.
 * SettingsApplyPersistsAcrossRuns instead starts the player twice as a separate process through
 * RunPlayer, so saved settings must survive a restart.
 * RefreshLanguageRereadsTermsAndRunsTheCallback edits Terms.csv on disk and restores it and the
 * loaded source afterwards.
 */
using System;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using System.IO;
using Com.RenlaNia.Rawsiko;
using I2.Loc;
using Rawsiko.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rawsiko.Tests
{
    /// <summary>The start: launcher, menus, settings, sound, journal and texts.</summary>
    public class StartTests
    {
        /// <summary>
        /// Indexes the sound manager's AudioSource components by the enum value, so it relies on
        /// the component order matching the RK_SOUNDS order.
        /// </summary>
        static AudioSource Sound(RK_SOUNDS sound)
        {
            return RK_SoundManager.Instance.GetComponents<AudioSource>()[(int)sound];
        }

        [Fact]
        public void LauncherLoadsMainWithProgressAndFadingMusic()
        {
            // The music is checked before any input so that the fade seen after clicking Play has
            // a known start at full volume.
            Game game = new Game(false);
            AudioSource music = Game.Find<AudioSource>("RK_SceneLoader");
            Assert.True(music.isPlaying);
            Assert.Equal(1f, music.volume);

            game.Do("click RKUI_PlayButton");
            Assert.True(game.Active("RKUI_LoadingPanel"));
            float progress = Game.Find<Slider>("RKUI_LoadingBar").value;
            string text = game.Show("RKUI_LoadingText");
            // After 0.1 seconds the bar must have advanced, the loading text must have changed and
            // the music must have dropped below 1.
            game.Do("wait 0.1");
            Assert.True(Game.Find<Slider>("RKUI_LoadingBar").value > progress);
            Assert.NotEqual(text, game.Show("RKUI_LoadingText"));
            Assert.True(music.volume < 1f);

            game.Do("wait 1");
            Assert.False(game.Active("RKUI_LauncherCanvas"));
            Assert.True(game.Active("RKUI_MatchMakingButton"));
            // With no match started yet, the main menu is expected to hide the resume button.
            Assert.False(game.Active("RKUI_ResumeMatchButton"));
            Assert.False(game.Active("RKUI_Map"));
            Assert.False(game.Active("RKUI_MainMenuBackWeb"));
        }

        [Fact]
        public void MainMenuOpensEachScreenAndQuitLeaves()
        {
            Game game = new Game();
            game.Do("click RKUI_MatchMakingButton");
            Assert.True(game.Active("RKUI_MatchMakingPanel"));
            Assert.False(game.Active("RKUI_MainMenu"));

            // Settings opened from the matchmaking panel must close back to that panel, not to the
            // main menu.
            game.Do("click RKUI_MatchMakingSettingsButton");
            Assert.True(game.Active("RKUI_SettingsPanel"));
            Assert.False(game.Active("RKUI_MatchMakingPanel"));
            game.Do("click RKUI_SettingsCloseButton");
            Assert.True(game.Active("RKUI_MatchMakingPanel"));

            game.Do("click RKUI_MatchMakingCloseButton");
            Assert.True(game.Active("RKUI_MainMenu"));
            game.Do("click RKUI_SettingsButton");
            Assert.True(game.Active("RKUI_SettingsPanel"));
            game.Do("click RKUI_SettingsCloseButton");
            Assert.True(game.Active("RKUI_MainMenu"));

            game.Do("click RKUI_CreditsButton");
            Assert.True(game.Active("RKUI_CreditsPanel"));
            game.Do("click RKUI_CreditsBackButton");
            Assert.False(game.Active("RKUI_CreditsPanel"));
            Assert.True(game.Active("RKUI_MainMenu"));

            // Quit is observed through Engine.QuitRequested, which must still be false before the
            // click, so the test process itself keeps running.
            Assert.False(Engine.QuitRequested);
            game.Do("click RKUI_QuitButton");
            Assert.True(Engine.QuitRequested);
        }

        static string RunPlayer(string configHome, string script)
        {
            // Starts the assembly that holds Scenes under dotnet as its own process, so each run
            // begins from a fresh state and has only the config directory in common.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Scenes).Assembly.Location + "\"");
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            // Pointing XDG_CONFIG_HOME at the given directory lets two runs share the same saved
            // settings while keeping them apart from other runs.
            start.Environment["XDG_CONFIG_HOME"] = configHome;
            using (Process player = Process.Start(start))
            {
                player.StandardInput.Write(script);
                // Closing input marks the end of the script; output is read to its end before
                // waiting, so a full output pipe cannot hold up the player's exit.
                player.StandardInput.Close();
                string output = player.StandardOutput.ReadToEnd();
                // Fails if the player takes longer than 60 seconds or exits with a non-zero code.
                Assert.True(player.WaitForExit(60000));
                Assert.Equal(0, player.ExitCode);
                return output;
            }
        }

        [Fact]
        public void SettingsApplyPersistsAcrossRuns()
        {
            // A fresh temporary directory per run, so the second run can only see what the first
            // run saved.
            string home = Directory.CreateTempSubdirectory("rawsiko").FullName;
            // The trailing empty string makes the joined script end with a newline after "quit".
            RunPlayer(home, string.Join("\n",
                "click RKUI_PlayButton", "wait 1", "click RKUI_SettingsButton",
                "click RKUI_MonopolyStrangleholdToggle", "click RKUI_TradeWithChinaToggle", "type RKUI_TotTurnNumInput 9",
                "click RKUI_LocalSettingsButton", "type RKUI_PlayerNameInput Ada", "pick RKUI_AvatarIDList 5",
                "click RKUI_ActiveMessagesToggle", "slide RKUI_SoundLevel 0.4", "slide RKUI_MusicLevel 0.3",
                "click RKUI_SettingsApplyButton", "quit", ""));

            string shown = RunPlayer(home, string.Join("\n",
                "click RKUI_PlayButton", "wait 1", "click RKUI_SettingsButton", "show RKUI_GlobalSettingsBack",
                "click RKUI_LocalSettingsButton", "show RKUI_LocalSettingsBack", "quit", ""));
            // The second run only prints the two settings pages; each line is matched as text, for
            // example a toggle as "[on]", an input as quoted text, a list as "<index:name>" and a
            // slider as "=value".
            Assert.Contains("RKUI_AdvancedSetupToggle [on]", shown);
            Assert.Contains("RKUI_MonopolyStrangleholdToggle [on]", shown);
            Assert.Contains("RKUI_TradeWithChinaToggle [off]", shown);
            Assert.Contains("RKUI_TotTurnNumInput \"9\"", shown);
            Assert.Contains("RKUI_PlayerNameInput \"Ada\"", shown);
            // Only avatar 5 was picked in the first run, yet the female toggle is expected on and
            // the male toggle off.
            Assert.Contains("RKUI_AvatarIDList <5:Kate>", shown);
            Assert.Contains("RKUI_MaleToggle [off]", shown);
            Assert.Contains("RKUI_FemaleToggle [on]", shown);
            Assert.Contains("RKUI_ActiveMessagesToggle [off]", shown);
            Assert.Contains("RKUI_SoundLevel =0.4", shown);
            Assert.Contains("RKUI_MusicLevel =0.3", shown);
        }

        [Fact]
        public void NonNumericTurnCountKeepsTheOldCountAndTheRestIsSavedAndLogged()
        {
            Game game = new Game();
            bool stranglehold = RK_GameSettings.Instance.MonopolyStranglehold;
            game.Do("click RKUI_SettingsButton", "type RKUI_TotTurnNumInput many", "click RKUI_MonopolyStrangleholdToggle",
                "click RKUI_SettingsApplyButton");
            // "many" cannot be read as a number, so the turn count is expected to stay at 6 in
            // both the settings and PlayerPrefs.
            Assert.Equal(6, RK_GameSettings.Instance.TotTurnNum);
            Assert.Equal(6, PlayerPrefs.GetInt("TotTurnNum"));
            // The toggle changed in the same apply must still be saved, so one bad field does not
            // block the others.
            Assert.NotEqual(stranglehold, RK_GameSettings.Instance.MonopolyStranglehold);
            string journal = File.ReadAllText(Path.Combine(game.DataPath, "RK_Journal.log"));
            Assert.Contains("applied Settings", journal);
        }

        [Fact]
        public void AvatarAndGenderTogglesFollowEachOther()
        {
            Game game = new Game();
            game.Do("click RKUI_SettingsButton", "click RKUI_LocalSettingsButton");
            // The male toggle is expected on at the start; each gender toggle then turns the other
            // one off.
            Assert.Contains("[on]", game.Show("RKUI_MaleToggle"));
            game.Do("click RKUI_FemaleToggle");
            Assert.Contains("[off]", game.Show("RKUI_MaleToggle"));
            game.Do("click RKUI_MaleToggle");
            Assert.Contains("[off]", game.Show("RKUI_FemaleToggle"));

            game.Do("pick RKUI_AvatarIDList 7");
            Image icon = Game.Find<Image>("RKUI_SettingsAvatarIcon");
            // Picking entry 7 is expected to show the sprite the game manager returns for the Sun
            // player.
            Assert.Equal(RK_GameManager.Instance.AvatarImage(RK_PLAYER_ID.Sun), icon.sprite);
        }

        [Fact]
        public void SliderPreviewsPlayAtTheSliderLevel()
        {
            Game game = new Game();
            game.Do("click RKUI_SettingsButton", "click RKUI_LocalSettingsButton", "slide RKUI_SoundLevel 0.25");
            // Moving the sound slider plays a preview sound whose volume equals the slider value.
            Assert.True(Sound(RK_SOUNDS._11_SuccededAction).isPlaying);
            Assert.Equal(0.25f, Sound(RK_SOUNDS._11_SuccededAction).volume);

            game.Do("slide RKUI_MusicLevel 0.5");
            // Moving the music slider must stop the sound preview and play the settings music at
            // the music level.
            Assert.False(Sound(RK_SOUNDS._11_SuccededAction).isPlaying);
            Assert.True(Sound(RK_SOUNDS._25_EpicBattle_Settings).isPlaying);
            Assert.Equal(0.5f, Sound(RK_SOUNDS._25_EpicBattle_Settings).volume);
            game.Do("click RKUI_SettingsCloseButton");
            Assert.False(Sound(RK_SOUNDS._25_EpicBattle_Settings).isPlaying);
        }

        [Fact]
        public void SoundsPlayAtTheSettingsPercentsAndTheBattleMusicRises()
        {
            Game game = MatchTests.LocalMatch("click RKUI_LocalSettingsButton", "slide RKUI_SoundLevel 0.5", "slide RKUI_MusicLevel 0.4");
            Assert.True(Sound(RK_SOUNDS._21_PressButton).isPlaying);
            Assert.Equal(0.5f, Sound(RK_SOUNDS._21_PressButton).volume);
            Assert.True(Sound(RK_SOUNDS._18_EpicBattle).isPlaying);
            // The tap is expected to play the press sound at the 0.5 sound level. The battle music
            // is then expected at 0.04 and at 0.06 after 4.5 seconds, each compared to four
            // decimal places.
            game.Tap(RK_TERRITORY_ID.Unknown);
            Assert.Equal(0.04f, Sound(RK_SOUNDS._18_EpicBattle).volume, 4);
            game.Do("wait 4.5");
            Assert.Equal(0.06f, Sound(RK_SOUNDS._18_EpicBattle).volume, 4);

            // Leaving for the main menu stops the battle music, resuming starts it again and
            // stopping the match ends it.
            game.Do("click RKUI_MainMenuButton");
            Assert.False(Sound(RK_SOUNDS._18_EpicBattle).isPlaying);
            game.Do("click RKUI_ResumeMatchButton");
            Assert.True(Sound(RK_SOUNDS._18_EpicBattle).isPlaying);
            game.Do("click RKUI_MainMenuButton", "click RKUI_StopMatchButton");
            Assert.False(Sound(RK_SOUNDS._18_EpicBattle).isPlaying);
        }

        [Fact]
        public void RefreshLanguageRereadsTermsAndRunsTheCallback()
        {
            Game game = new Game();
            string terms = Path.Combine(AppContext.BaseDirectory, "Terms.csv");
            string original = File.ReadAllText(terms);
            try
            {
                game.Do("click RKUI_SettingsButton", "click RKUI_LocalSettingsButton");
                Assert.Contains("\"" + ScriptLocalization.IM_CLICKONELEMENT + "\"", game.Show("RKUI_LanguageHint"));
                // Renaming the existing IM_CLICKONELEMENT row leaves the appended row as the only
                // one with that key, so the refresh must pick up the new text.
                File.WriteAllText(terms, original.Replace("IM_CLICKONELEMENT,", "IM_OLD,"));
                File.AppendAllText(terms, "IM_CLICKONELEMENT,Tap the {PLAYER_COLOR} element\n");
                game.Do("click RKUI_RefreshLanguageButton");
                // The {PLAYER_COLOR} token is expected to be filled in as "red" after the refresh.
                Assert.Contains("\"Tap the red element\"", game.Show("RKUI_LanguageHint"));
            }
            finally
            {
                // Restoring the file and importing the source again keeps the edited term from
                // reaching later tests.
                File.WriteAllText(terms, original);
                LocalizationManager.Sources[0].Import_Google(true, false);
            }
        }
    }
}
