/*
 * Exercises how player progress is saved and loaded through Boot, Play and Shutdown, recovery from
 * an unreadable save file, picking the ad mediator from remote settings, reloading the scenes, and
 * passing the app's pause and quit to every registered service.
 */
using System.IO;
using Framework.Service;
using net.dorrino.stacksmash;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveTests : GameTest
    {
        /// <summary>
        /// Counts each pause and quit callback so a test can check that a service it registers
        /// itself receives them.
        /// </summary>
        private class ProbeService : AbstractService<ProbeService>
        {
            public int Pauses;
            public int Quits;

            public override void OnApplicationPause(bool pause)
            {
                Pauses++;
            }

            public override void OnApplicationQuit()
            {
                Quits++;
            }
        }

        [Fact]
        public void ProgressIsSavedOnPauseAndLoadedByTheNextStart()
        {
            // Seeds a level 1 save that already owns and selects skin_ocean, so the second boot
            // can check that the inventory and the chosen skin survive.
            File.WriteAllText(PlayerDataFile, "{\"Level\": 1, \"SelectedSkinId\": \"skin_ocean\", \"Inventory\": " +
                                              "[{\"Id\": \"skin_ocean\", \"Title\": \"OCEAN SKIN\", \"RewardType\": 2, \"Claimed\": true}]}");
            Boot();
            Play("land 0", "land 0", "land 0", "land 0", "land 0", "land 0", "land 0", "land 0", "press ClaimButton", "pause");
            var saved = File.ReadAllText(PlayerDataFile);
            Assert.Contains("\"Level\": 2", saved);
            Assert.Contains("\"Coins\": 100", saved);
            Assert.Contains("\"Highscore\": 160", saved);
            Play("quit");
            Shutdown();

            // Boots again from the same file; the labels, Data and the player's sprite must all
            // show what the pause wrote.
            var print = Boot();
            Assert.Contains("LevelLabel: Level 2", print);
            Assert.Contains("HighscoreLabel: 160", print);
            Assert.Equal((100, "skin_ocean"), (Data.Coins, Data.Inventory[0].Id));
            Assert.Equal("skin_ocean", Game.Player.GetComponent<SpriteRenderer>().sprite.name);
        }

        [Fact]
        public void AnUnreadableSaveGivesFreshDataThatTheNextSaveOverwrites()
        {
            // Invalid JSON must not stop the boot: the game starts with fresh data at level 1, and
            // the next pause writes readable data over the bad file.
            File.WriteAllText(PlayerDataFile, "not json");
            Boot();
            Assert.Equal(1, Data.Level);

            Play("pause");
            Assert.Contains("\"Level\": 1", File.ReadAllText(PlayerDataFile));
        }

        [Theory]
        [InlineData("{\"AdMediator\": \"Fyber\"}", "Fyber")]
        [InlineData("{}", "UnityAds")]
        [InlineData(null, "UnityAds")]
        public void TheAdMediatorComesFromTheRemoteSettingsOnceTheyArriveElseUnityAds(string settings, string mediator)
        {
            // In the null case the test writes no settings file, so the result must be the
            // default.
            if (settings != null)
            {
                File.WriteAllText(Engine.RemoteSettingsFile, settings);
            }

            Engine.Reset();
            // Before a frame runs, the mediator is UnityAds in every case; the value from the file
            // only applies after Engine.Frame.
            new InitRemoteSettingsCommand().Execute();
            Assert.Equal("UnityAds", RemoteConstants.AdMediator);

            Engine.Frame();
            Assert.Equal(mediator, RemoteConstants.AdMediator);
        }

        [Fact]
        public void ReloadClosesEverySceneAndBootsAgainWithFreshServices()
        {
            Boot();
            // Kept so the test can prove that reload makes a new instance.
            var playerService = PlayerService.Get;
            Play("land 0", "land 0");

            var print = Play("reload");
            // Carriage returns are stripped so the check holds with either line ending.
            Assert.StartsWith("Scenes: Start Boot Game GameUi\n", print.Replace("\r", ""));
            Assert.Null(GameObject.Find("LoadingUi"));
            Assert.NotSame(playerService, PlayerService.Get);
            // After two landings, reload must set the platform count back to 0 and the current
            // platform in the level config to 8.
            Assert.Equal(0, GameSceneController.Get.PlatformNum);
            Assert.Equal(8, LevelConfigService.Get.CurrentPlatformNum());
        }

        [Fact]
        public void EveryServiceGetsTheAppsPauseAndQuit()
        {
            Boot();
            var probe = new ProbeService();
            Services.Register(probe);

            // Pause and resume both reach OnApplicationPause, which gives two pauses and one quit.
            Play("pause", "resume", "quit");
            Assert.Equal((2, 1), (probe.Pauses, probe.Quits));
            Assert.True(File.Exists(PlayerDataFile));
        }
    }
}
