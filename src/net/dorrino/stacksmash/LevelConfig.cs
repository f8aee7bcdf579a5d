/*
 * Builds the level table in memory. The constructor either leaves it empty or fills it with five
 * fixed rows through Add. Each row pairs a platform count, time scale and threshold with the
 * reward that level pays.
 */
namespace net.dorrino.stacksmash
{
    using System.Collections.Generic;

    /// <summary>
    /// The level table, in ascending order of level; each level pays the reward named in its entry.
    /// </summary>
    public class LevelConfig
    {
        /// <summary>
        /// Empty when the constructor gets false; otherwise it holds levels 1 to 5 in order, so
        /// level n sits at index n - 1.
        /// </summary>
        public List<LevelConfigEntry> Levels { get; } = new List<LevelConfigEntry>();

        public LevelConfig(bool fill)
        {
            if (!fill)
            {
                return;
            }

            // Example: level 1 has 8 platforms at time scale 1 and pays 100 coins. Each later row
            // adds 2 platforms and 0.05 time scale, and lowers the threshold by 0.01.
            Add(1, 8, 1f, 0.16f, "coins_100", "100 COINS", RewardType.Coins, 100, 0);
            Add(2, 10, 1.05f, 0.15f, "skin_ocean", "OCEAN SKIN", RewardType.Skin, 0, 0);
            Add(3, 12, 1.1f, 0.14f, "coins_250", "250 COINS", RewardType.Coins, 250, 0);
            Add(4, 14, 1.15f, 0.13f, "skin_lava", "LAVA SKIN", RewardType.Skin, 0, 150);
            Add(5, 16, 1.2f, 0.12f, "coins_500", "500 COINS", RewardType.Coins, 500, 0);
        }

        private void Add(int level, int platformNum, float timescale, float threshold, string id, string rewardName,
            RewardType rewardType, int rewardAmount, int coinCost)
        {
            Levels.Add(new LevelConfigEntry
            {
                Level = level,
                PlatformNum = platformNum,
                Timescale = timescale,
                Threshold = threshold,
                Id = id,
                RewardName = rewardName,
                RewardType = rewardType,
                RewardAmount = rewardAmount,
                CoinCost = coinCost
            });
        }
    }
}
