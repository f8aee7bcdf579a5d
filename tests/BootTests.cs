/*
 * Boots the game once and checks what it printed and left behind: the scene order, no loading
 * overlay, level 1 with score 0, exactly eight platforms, one skin sprite shared by player and
 * platforms, the matching background on both cameras, and a save holding level 1 after quitting.
 */
using System.IO;
using net.dorrino.stacksmash;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BootTests : GameTest
    {
        [Fact]
        public void BootLoadsTheGameAtLevelOneWithTheDefaultSkinAndQuitSavesIt()
        {
            var print = Boot();

            Assert.StartsWith("Scenes: Start Boot Game GameUi\n", print.Replace("\r", ""));
            Assert.Null(GameObject.Find("LoadingUi"));
            Assert.Contains("LevelLabel: Level 1", print);
            Assert.Contains("ScoreLabel: 0", print);
            var platformCount = LevelConfigService.Get.CurrentPlatformNum();
            Assert.Equal(8, platformCount);
            // No platform exists past the count, so eight is all that were spawned.
            Assert.False(Game.PlatformSpawner.PlatformWithNum(platformCount + 1).HasValue);
            var skin = Game.Player.GetComponent<SpriteRenderer>().sprite;
            Assert.Equal("skin_default", skin.name);
            for (var num = 1; num <= platformCount; num++)
            {
                Assert.Same(skin, PlatformNum(num).GetComponent<SpriteRenderer>().sprite);
            }

            var background = "#2E3440".ToColor();
            Assert.Equal(background, Game.Cam.GameCamera.backgroundColor);
            Assert.Equal(background, Game.CamUtil.GetComponent<Camera>().backgroundColor);

            Play("quit");
            Assert.Contains("\"Level\": 1", File.ReadAllText(PlayerDataFile));
        }
    }
}
