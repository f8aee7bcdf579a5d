namespace net.dorrino.stacksmash
{
    using net.dorrino.scenehandler;
    using UnityEngine;

    /// <summary>
    /// Applies a reward: coins are added and the reward removed, skins are bought if needed and
    /// equipped unless the player cannot afford them, and the inventory entry is then marked claimed.
    /// </summary>
    public class ClaimRewardCommand : ASyncCommand
    {
        private readonly RewardData _reward;

        public ClaimRewardCommand(RewardData reward)
        {
            _reward = reward;
        }

        public override void Execute()
        {
            switch (_reward.RewardType)
            {
                default:
                    Debug.LogWarning($"Unknown Reward: {_reward.Id}");
                    break;
                case RewardType.Coins:
                    Framework.Service.AbstractService<PlayerService>.Get.PlayerData.Coins += _reward.Amount;
                    Framework.Service.AbstractService<PlayerService>.Get.PlayerData.RemoveReward(_reward);
                    break;
                case RewardType.Skin:
                    // A skin is paid for only on its first claim and only when it has a price;
                    // one the player can't afford yet stays unclaimed, later claims just reselect it.
                    if (!_reward.Claimed && _reward.CoinCost > 0)
                    {
                        if (!Framework.Service.AbstractService<PlayerService>.Get.CanAfford(_reward.CoinCost))
                        {
                            return;
                        }

                        Framework.Service.AbstractService<PlayerService>.Get.Buy(_reward.CoinCost);
                    }
                    
                    Framework.Service.AbstractService<PlayerService>.Get.SelectSkin(_reward);
                    ASceneController<GameSceneController, GameSceneView>.Get.SwitchSkin();
                    break;
            }

            // Matched by id, so a removed coin reward is not found and nothing is marked.
            var inventoryItem = Framework.Service.AbstractService<PlayerService>.Get.PlayerData.Inventory.Find((i) =>
                i.Id == _reward.Id);
            if (inventoryItem != null)
            {
                inventoryItem.Claimed = true;
            }
        }
    }
}
