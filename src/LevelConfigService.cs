/*
 * Wraps the level table and answers per-level questions about it: the reward for a level, and the
 * platform number, timescale and hit threshold for the player's current level. Lookups read
 * PlayerService's PlayerData, so PlayerService must be started before these members are used.
 * Start must also run before any lookup, since it creates LevelConfig.
 */
using System.Linq;
using System.Threading.Tasks;
using Extensions;
using Framework.Service;
using net.dorrino.stacksmash;
using UnityEngine;

public class LevelConfigService : AbstractService<LevelConfigService>
{
    public LevelConfig LevelConfig { get; private set; }

    public override Task Start()
    {
        LevelConfig = new LevelConfig(true);
        return base.Start();
    }

    public RewardData RewardForLevel(int level)
    {
        // Returns the first entry whose Level matches exactly. If none matches, it returns
        // RewardData.Empty.
        foreach (var lce in LevelConfig.Levels)
        {
            if (level == lce.Level)
            {
                return new RewardData
                {
                    Id = lce.Id,
                    Title = lce.RewardName,
                    RewardType = lce.RewardType,
                    Amount = lce.RewardAmount,
                    CoinCost = lce.CoinCost
                };
            }
        }

        return RewardData.Empty;
    }

    public int CurrentPlatformNum()
    {
        var level = PlayerService.Get.PlayerData.Level;
        // Picks the first entry with Level >= the player's level. With entries at levels 5 and 10
        // and a player at 7, it returns the level 10 entry's PlatformNum.
        foreach (var lce in LevelConfig.Levels)
        {
            if (level <= lce.Level)
            {
                return lce.PlatformNum;
            }
        }

        // A player beyond every listed level gets the last entry's platform. Last() throws if
        // Levels is empty.
        return LevelConfig.Levels.Last().PlatformNum;
    }

    public float Timescale
    {
        get
        {
            var level = PlayerService.Get.PlayerData.Level;
            var foundLevelConfig = LevelConfig.Levels.FindFirst(lce => lce.Level == level);
            // Falls back to a timescale of 1 when no entry has exactly the player's level.
            return foundLevelConfig.HasValue ? foundLevelConfig.Value.Timescale : 1;
        }
    }
    
    public float Threshold
    {
        get
        {
            var level = PlayerService.Get.PlayerData.Level;
            var foundLevelConfig = LevelConfig.Levels.FindFirst(lce => lce.Level == level);
            // Falls back to GameConstants.HitThreshold when no entry matches the level exactly.
            return foundLevelConfig.HasValue ? foundLevelConfig.Value.Threshold : GameConstants.HitThreshold;
        }
    }
}
