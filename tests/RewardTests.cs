/*
 * Covers level rewards and the inventory: finishing a level, claiming coin and skin rewards,
 * buying a priced skin, and the level table. Some tests write the save file by hand before Boot so
 * the run starts with chosen coins and inventory. The checks read the player data, the sprites on
 * player and platform, and the camera background that each skin brings.
 */
using System.IO;
using System.Linq;
using net.dorrino.stacksmash;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RewardTests : GameTest
    {
        private void Save(int coins, string inventory)
        {
            // Level 1 and the default skin are fixed, and the doubled braces in the interpolated
            // string are literal braces of the JSON.
            File.WriteAllText(PlayerDataFile,
                $"{{\"Coins\": {coins}, \"Level\": 1, \"SelectedSkinId\": \"skin_default\", \"Inventory\": [{inventory}]}}");
        }

        private static string Reward(string id, string title, RewardType type, int amount, int cost, bool claimed)
        {
            // The enum is written as its number, and the bool is lowered because bool.ToString
            // gives True or False.
            return $"{{\"Id\": \"{id}\", \"Title\": \"{title}\", \"RewardType\": {(int) type}, \"Amount\": {amount}, " +
                   $"\"CoinCost\": {cost}, \"Claimed\": {claimed.ToString().ToLower()}}}";
        }

        private static string CompleteLevel(int platforms)
        {
            // Each platform gets one centred landing, so the count must match the level: 8 at
            // level 1 and 10 at level 2.
            return Play(Enumerable.Repeat("land 0", platforms).ToArray());
        }

        private static void AssertWearsSkin(string id, string backColor)
        {
            Assert.Equal(id, Data.SelectedSkinId);
            Assert.Equal(id, Game.Player.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(id, PlatformNum(1).GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(backColor.ToColor(), Game.Cam.GameCamera.backgroundColor);
        }

        [Fact]
        public void CompletingALevelPaysItsRewardOnClaimAndStartsTheNextLevel()
        {
            Boot();
            var print = CompleteLevel(8);

            Assert.Contains("LevelLabel: Level 1 unlocked!", print);
            Assert.Contains("RewardLabel: 100 COINS", print);
            Assert.True(GameUiSceneController.Get.SceneView.BubbleView.gameObject.activeSelf);
            Assert.Equal("coins_100", LevelCompleteSceneController.Get.SceneView.RewardImage.sprite.name);
            Assert.True(Game.BoxBlur.enabled);
            // The level is already 2, and the reward waits in the inventory before any claim.
            Assert.Equal(2, Data.Level);
            Assert.Equal("coins_100", Data.Inventory.Single().Id);

            Play("press ClaimButton");
            Assert.False(LevelCompleteSceneController.Exists);
            Assert.Equal(100, Data.Coins);
            Assert.Empty(Data.Inventory);
            Assert.False(Game.BoxBlur.enabled);
            Assert.False(GameUiSceneController.Get.SceneView.BubbleView.gameObject.activeSelf);
            // Level 2 brings a timeScale of 1.05, a threshold of 0.15 and a tenth platform, and
            // the platform count restarts at 0.
            Assert.Equal((1.05f, 0.15f), (Time.timeScale, Game.PlatformSpawner.CurrentThreshold));
            Assert.True(Game.PlatformSpawner.PlatformWithNum(10).HasValue);
            Assert.Equal(0, GameSceneController.Get.PlatformNum);

            Assert.Contains("RewardLabel: OCEAN SKIN", CompleteLevel(10));
            Play("press ClaimButton");
            Assert.Equal(3, Data.Level);
            AssertWearsSkin("skin_ocean", "#1E4E79");
        }

        [Fact]
        public void TheInventoryListsRewardsPaysACoinRewardOnceAndPutsAClaimedSkinOnAgain()
        {
            Save(50, Reward("coins_250", "250 COINS", RewardType.Coins, 250, 0, false) + "," +
                     Reward("skin_ocean", "OCEAN SKIN", RewardType.Skin, 0, 0, true));
            Boot();

            var print = Play("press InventoryBtn");
            Assert.False(GameUiSceneController.Get.SceneView.Canvas.gameObject.activeSelf);
            Assert.Contains("LootLabel: 250 COINS - NOT CLAIMED", print);
            Assert.Contains("LootLabel: OCEAN SKIN - CLAIMED", print);
            Assert.Contains("CoinLabel: 50", print);

            // The claim takes the first listed item: 50 + 250 = 300, and the paid reward drops out
            // of the list, so the next claim 1 reaches the skin.
            print = Play("claim 1");
            Assert.Equal(300, Data.Coins);
            Assert.DoesNotContain("250 COINS", print);
            Assert.Contains("CoinLabel: 300", print);

            // The skin is already claimed, so no coins move and it is only put on again.
            Play("claim 1");
            Assert.Equal(300, Data.Coins);
            AssertWearsSkin("skin_ocean", "#1E4E79");

            print = Play("press CloseButton");
            Assert.False(InventorySceneController.Exists);
            Assert.True(GameUiSceneController.Get.SceneView.Canvas.gameObject.activeSelf);
            // No bubble count is printed here, whereas one unclaimed item leaves BubbleLabel: 1 in
            // the unaffordable-skin test.
            Assert.DoesNotContain("BubbleLabel", print);
        }

        [Fact]
        public void ACoinRewardCannotBeClaimedTwiceFromTheInventory()
        {
            Save(0, Reward("coins_250", "250 COINS", RewardType.Coins, 250, 0, false));
            Boot();
            Play("press InventoryBtn", "claim 1", "claim 1");

            // The second claim leaves 250, not 500.
            Assert.Equal(250, Data.Coins);
        }

        [Fact]
        public void APricedSkinIsPaidOnlyOnItsFirstClaim()
        {
            Save(200, Reward("skin_lava", "LAVA SKIN", RewardType.Skin, 0, 150, false));
            Boot();
            Play("press InventoryBtn", "claim 1");
            // The cost of 150 taken from 200 coins leaves 50; the second claim costs nothing, and
            // the item stays claimed.
            Assert.Equal(50, Data.Coins);
            AssertWearsSkin("skin_lava", "#6B1E12");

            Play("claim 1");
            Assert.Equal(50, Data.Coins);
            Assert.True(Data.Inventory.Single().Claimed);
        }

        [Fact]
        public void APricedSkinThePlayerCannotAffordIsNeitherBoughtNorWornNorClaimed()
        {
            Save(100, Reward("skin_lava", "LAVA SKIN", RewardType.Skin, 0, 150, false));
            Boot();
            var print = Play("press InventoryBtn", "claim 1");

            // 100 coins are below the cost of 150, so the coins, the list entry, the skin and the
            // background all stay unchanged, and the item still counts toward the bubble.
            Assert.Equal(100, Data.Coins);
            Assert.Contains("LootLabel: LAVA SKIN - NOT CLAIMED", print);
            AssertWearsSkin("skin_default", "#2E3440");
            Assert.Contains("BubbleLabel: 1", Play("press CloseButton"));
        }

        [Fact]
        public void ALevelWithNoRewardGivesTheEmptyReward()
        {
            Boot();
            var reward = LevelConfigService.Get.RewardForLevel(99);

            // A level beyond any reward entry is expected to give a reward of type None with no
            // Id.
            Assert.Equal(RewardType.None, reward.RewardType);
            Assert.Null(reward.Id);
        }

        [Theory]
        [InlineData(0, 8)]
        [InlineData(3, 12)]
        [InlineData(9, 16)]
        public void ThePlatformCountIsTheFirstEntryAtOrAboveTheLevelOrTheLastBeyondTheTable(int level, int platforms)
        {
            Boot();
            // The level is set directly on the player data after Boot.
            Data.Level = level;

            // Level 0 takes the first entry, the 8 platforms that level 1 also gets in BootTests,
            // while level 9 lies past the table and takes its last entry, 16.
            Assert.Equal(platforms, LevelConfigService.Get.CurrentPlatformNum());
        }
    }
}
