/*
 * Brings a run to a miss and checks the game-over screen and the ways out of it: the countdown
 * that hides the revive button, restarting by button or mid-countdown, and reviving after a Unity
 * ad or a Fyber video. The run also restarts when the ad is skipped, fails, is missing or aborts,
 * or when the Fyber interstitial ends. Advertisement.NextShowResult, Fyber.NextRequestOutcome and
 * a remote settings file naming Fyber are set before the press to pick the path. Shared helpers
 * build the miss and check the two end states.
 */
using System.IO;
using FyberPlugin;
using net.dorrino.scenehandler;
using net.dorrino.stacksmash;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
    public class GameOverTests : GameTest
    {
        private static GameOverSceneView Screen => GameOverSceneController.Get.SceneView;

        /// <summary>
        /// The bars are measured by the right-edge offset of their RectTransform.
        /// </summary>
        private static float OffsetMax(Component component)
        {
            return component.GetComponent<RectTransform>().offsetMax.x;
        }

        /// <summary>
        /// A clean and an off-centre hit on platforms 2 and 3, then a miss on platform 4.
        /// </summary>
        private static string Miss()
        {
            // Landing 0 on platform 1 scores nothing and the two hits add 10 each, giving the 20
            // that the game-over screen shows.
            return Play("land 0", "land 0.05", "land 0.3", "land 0.6");
        }

        /// <summary>
        /// A shown ad plays for a second before its result comes.
        /// </summary>
        private static void PressReviveAndWatch()
        {
            Play("press ReviveButton");
            Host.RunFor(1f);
            Host.Settle();
        }

        private static void AssertRevivedAboveTheHighestPlatform()
        {
            Assert.False(GameOverSceneController.Exists);
            var player = Game.Player;
            var platform = PlatformNum(3).transform.position;
            Assert.True(player.Alive);
            // The width is back to 1, although the 0.3 landing had cut it to 0.7.
            Assert.Equal(1f, player.Width, 3);
            // Platform 3 is the highest reached, since the landing on platform 4 missed, and the
            // player is put 1.5 above it.
            Assert.Equal(new Vector2(platform.x, platform.y + 1.5f), (Vector2) player.transform.position);
            Assert.Equal(20, Data.Score);
            Play("land 0");
            // The first landing after the revive scores nothing, like the first landing of a run,
            // and the next one adds 10.
            Assert.Equal(20, Data.Score);
            Play("land 0");
            Assert.Equal(30, Data.Score);
            // The revive undoes the earlier cut, so a landing this far off is a miss, not a pass beside.
            Play("land 0.9");
            Assert.True(GameOverSceneController.Exists);
        }

        private static void AssertRestarted()
        {
            Assert.False(GameOverSceneController.Exists);
            Assert.Equal(0, Data.Score);
            Assert.Equal(0, GameSceneController.Get.PlatformNum);
            Assert.True(Game.Player.Alive);
            var overlay = GameUiSceneController.Get.SceneView;
            Assert.True(overlay.Canvas.gameObject.activeSelf);
            Assert.True(overlay.ButtonsTransform.gameObject.activeSelf);
        }

        [Fact]
        public void TheGameOverScreenShowsTheRunAndItsCountdownHidesTheReviveButton()
        {
            Boot();
            var print = Miss();

            Assert.Contains("Score: SCORE:20\tHIGHSCORE:20", print);
            Assert.Contains("Level: 1", print);
            Assert.Contains("NextLevel: 2", print);
            // The 5 in this label is the 8 platforms of level 1 minus the 3 reached.
            Assert.Contains("MissingXp: 5 PLATFORMS UNTIL NEXT LEVEL!", print);
            Assert.Contains("RestartLabel: START OVER FROM LEVEL 1", print);
            Assert.Equal(-480f + 180f, OffsetMax(Screen.Progress), 3);
            // While the game-over screen is up, the game overlay's canvas and buttons are hidden;
            // AssertRestarted expects both to be shown again.
            Assert.False(GameUiSceneController.Get.SceneView.Canvas.gameObject.activeSelf);
            Assert.False(GameUiSceneController.Get.SceneView.ButtonsTransform.gameObject.activeSelf);

            Host.RunFor(2.5f);
            // At 2.5 s the countdown bar is partway and the button is still up; 5 more seconds end
            // the countdown and hide the button.
            Assert.InRange(OffsetMax(Screen.ReviveTimer), -240f, -100f);
            Assert.True(Screen.ReviveButton.gameObject.activeSelf);
            Host.RunFor(5f);
            Host.Settle();
            Assert.False(Screen.ReviveButton.gameObject.activeSelf);
        }

        [Fact]
        public void RestartSavesAScoreOfZeroAndStartsANewRunAtTheSameLevel()
        {
            Boot();
            Miss();
            Play("press RestartButton");

            AssertRestarted();
            // The saved score is 0, the level stays 1, and platform 8 exists again for the new
            // run.
            Assert.Contains("\"Score\": 0", File.ReadAllText(PlayerDataFile));
            Assert.Equal(1, Data.Level);
            Assert.True(PlatformNum(8) != null);
        }

        [Fact]
        public void RestartDuringTheCountdownStopsItAndStillRestarts()
        {
            Boot();
            Miss();
            // Two seconds falls inside the countdown, which the first test shows still running at
            // 2.5 s.
            Host.RunFor(2f);
            Play("press RestartButton");

            AssertRestarted();
        }

        [Fact]
        public void AFinishedUnityAdRevivesThePlayerOnTheHighestPlatformAndLogsNoError()
        {
            Boot();
            Miss();
            PressReviveAndWatch();

            Assert.False(UnityAdsSceneController.Exists);
            // The test expects no error to be logged anywhere on the ad path.
            Assert.Empty(Engine.Errors);
            AssertRevivedAboveTheHighestPlatform();
        }

        [Theory]
        [InlineData(ShowResult.Skipped)]
        [InlineData(ShowResult.Failed)]
        public void ASkippedOrFailedUnityAdRestartsInstead(ShowResult result)
        {
            Boot();
            Miss();
            // The result is set before the press, so the ad the press shows ends with it.
            Advertisement.NextShowResult = result;
            PressReviveAndWatch();

            Assert.False(UnityAdsSceneController.Exists);
            AssertRestarted();
        }

        [Fact]
        public void AWatchedFyberVideoRevivesWhenTheRemoteSettingNamesFyber()
        {
            // The file is written before Boot, at the path GameTest gives Engine as its remote
            // settings file.
            File.WriteAllText(Path.Combine(DataPath, "remote-settings.json"), "{\"AdMediator\": \"Fyber\"}");
            Boot();
            Miss();
            // Unlike the Unity ad path, no time is run after the press: the Fyber outcome is
            // expected to be in place when Play returns.
            Play("press ReviveButton");

            Assert.False(FyberVideoSceneController.Exists);
            AssertRevivedAboveTheHighestPlatform();
        }

        [Theory]
        [InlineData(FyberRequestOutcome.NotAvailable)]
        [InlineData(FyberRequestOutcome.AdAborted)]
        [InlineData(FyberRequestOutcome.RequestFail)]
        public void AMissingAbortedOrFailedFyberVideoRestartsInstead(FyberRequestOutcome outcome)
        {
            File.WriteAllText(Path.Combine(DataPath, "remote-settings.json"), "{\"AdMediator\": \"Fyber\"}");
            Boot();
            Miss();
            Fyber.NextRequestOutcome = outcome;
            Play("press ReviveButton");

            Assert.False(FyberVideoSceneController.Exists);
            AssertRestarted();
        }

        [Fact]
        public void TheFyberInterstitialClosesItselfAndTheGameOverScreenWhenItEnds()
        {
            Boot();
            Miss();
            // The interstitial is loaded directly rather than through a button, and Settle then
            // lets it end.
            SceneHandler.LoadController<FyberInterstitialSceneController>();
            Host.Settle();

            Assert.False(FyberInterstitialSceneController.Exists);
            AssertRestarted();
        }
    }
}
