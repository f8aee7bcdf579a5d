/*
 * One row of LevelConfig: a level's platform count, time scale and threshold, and its reward.
 */
namespace net.dorrino.stacksmash
{
    public class LevelConfigEntry
    {
        public int Level;
        public int PlatformNum;
        public float Timescale;
        public float Threshold;
        public string Id;
        public string RewardName;
        public RewardType RewardType;
        public int RewardAmount;
        public int CoinCost;
    }
}
