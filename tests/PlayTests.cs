/*
 * Drives landings through Host, each given as the player's x offset from the next platform. It
 * checks the score and highscore, the player's width, how every platform is resized to match, the
 * progress bar, the camera flash and the end of the run. Expected widths follow from the offsets:
 * a player of width 1 landing 0.4 off keeps a 0.6 overlap.
 */
using System.Linq;
using net.dorrino.stacksmash;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayTests : GameTest
    {
        /// <summary>
        /// The bar is measured by the right-edge offset of the progress image, which is expected to
        /// grow as platforms are passed.
        /// </summary>
        private static float Progress => GameUiSceneController.Get.SceneView.ProgressImage
            .GetComponent<RectTransform>().offsetMax.x;

        private static Bounds BoundsOf(Component component)
        {
            return component.GetComponent<Renderer>().bounds;
        }

        [Fact]
        public void LandingsScoreGrowSliceAndFinallyEndTheRun()
        {
            Boot();
            Play("land 0");
            Assert.Equal(0, Data.Score);
            Assert.Equal(PlatformNum(1).transform.position.x, Game.Player.transform.position.x, 3);

            var progressBefore = Progress;
            Play("land 0.05");
            Assert.Equal((10, 10), (Data.Score, Data.Highscore));
            Assert.Equal(PlatformNum(2).transform.position.x, Game.Player.transform.position.x, 3);
            Assert.True(Progress > progressBefore);

            var background = Game.Cam.GameCamera.backgroundColor;
            // Host.Land is called instead of Play, and the colour is read before Settle, so the
            // camera is caught while it is still white.
            Host.Land(0f);
            Assert.Equal(Color.white, Game.Cam.GameCamera.backgroundColor);
            Host.Settle();
            Assert.Equal(background, Game.Cam.GameCamera.backgroundColor);
            // On the third close landing in a row, the score goes from 10 to 35 and the width from
            // 1 to 1.25, and all eight platforms take that width too.
            Assert.Equal(35, Data.Score);
            Assert.Equal(1.25f, Game.Player.Width, 3);
            Assert.All(Enumerable.Range(1, 8), num => Assert.Equal(1.25f, BoundsOf(PlatformNum(num)).size.x, 3));

            Play("land 0.4");
            Assert.Equal(45, Data.Score);
            // The player keeps 1.25 - 0.4 = 0.85, and the cut leaves two renderers on the Trash
            // layer.
            Assert.Equal(0.85f, Game.Player.Width, 3);
            Assert.All(Enumerable.Range(1, 8), num => Assert.Equal(0.85f, BoundsOf(PlatformNum(num)).size.x, 3));
            Assert.Equal(2, Object.FindObjectsOfType<Renderer>().Count(r => r.gameObject.layer == LayerMask.NameToLayer("Trash")));
            Assert.Equal(4, GameSceneController.Get.PlatformNum);

            // At width 0.85, a landing 0.75 off overlaps by only 0.1, which ends the run without
            // scoring or advancing.
            var print = Play("land 0.75");
            Assert.Contains("GameOver", print);
            Assert.False(Game.Player.Alive);
            Assert.Equal(45, Data.Score);
            Assert.Equal(4, GameSceneController.Get.PlatformNum);
        }

        [Fact]
        public void ALandingWhileMovingUpIsIgnored()
        {
            Boot();
            Play("land 0");
            var player = Game.Player;
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 3f);
            // The collision is sent by hand while the player is rising, so the platform count and
            // the velocity must stay as they were.
            PlatformNum(2).gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player.gameObject));
            Host.Settle();

            Assert.Equal(1, GameSceneController.Get.PlatformNum);
            Assert.Equal(new Vector2(0f, 3f), player.GetComponent<Rigidbody2D>().velocity);
        }

        [Fact]
        public void ALandingFartherOffThanTheWidthOnlyPushesThePlayerDown()
        {
            Boot();
            Play("land 0", "land 1.5");

            // A landing 1.5 off at width 1 misses the platform entirely: the player is only sent
            // down at 15, and nothing else changes.
            Assert.Equal(-15f, Game.Player.GetComponent<Rigidbody2D>().velocity.y, 3);
            Assert.Equal(1, GameSceneController.Get.PlatformNum);
            Assert.Equal(1f, Game.Player.Width, 3);
            Assert.True(Game.Player.Alive);
        }

        [Fact]
        public void AnOffCentreHitStartsThePerfectCountOver()
        {
            Boot();
            Play("land 0", "land 0", "land 0.3", "land 0", "land 0");

            // The 0.3 hit breaks the run of close landings, so every hit adds 10, giving 0 + 10 +
            // 10 + 10 + 10 = 40 with no growth, and the width stays at 1 - 0.3 = 0.7.
            Assert.Equal(40, Data.Score);
            Assert.Equal(0.7f, Game.Player.Width, 3);
        }

        [Theory]
        [InlineData(-0.4f)]
        [InlineData(0.4f)]
        public void AnOffCentreLandingKeepsTheOverlapCutsTheOtherPlatformsToItAndLogsNoError(float offset)
        {
            Boot();
            Play("land 0");
            var platform = PlatformNum(2);
            var x = platform.transform.position.x;
            Play($"land {offset.ToString(System.Globalization.CultureInfo.InvariantCulture)}");

            // For an offset of 0.4, the overlap runs from max(x - 0.5, x - 0.1) = x - 0.1 to min(x
            // + 0.5, x + 0.9) = x + 0.5, a width of 0.6; an offset of -0.4 gives the mirror image.
            var overlapMin = Mathf.Max(x - 0.5f, x + offset - 0.5f);
            var overlapMax = Mathf.Min(x + 0.5f, x + offset + 0.5f);
            foreach (var kept in new Component[] { Game.Player, platform })
            {
                Assert.Equal(overlapMin, BoundsOf(kept).min.x, 3);
                Assert.Equal(overlapMax, BoundsOf(kept).max.x, 3);
            }

            Assert.All(new[] { 1, 3, 8 }, num => Assert.Equal(0.6f, BoundsOf(PlatformNum(num)).size.x, 3));
            Assert.Empty(Engine.Errors);
        }
    }
}
