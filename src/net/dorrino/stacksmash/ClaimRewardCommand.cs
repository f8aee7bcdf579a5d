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
                    PlayerService.Get.PlayerData.Coins += _reward.Amount;
                    PlayerService.Get.PlayerData.RemoveReward(_reward);
                    break;
                case RewardType.Skin:
                    // A skin is paid for only on its first claim and only when it has a price;
                    // one the player can't afford yet stays unclaimed, later claims just reselect it.
                    if (!_reward.Claimed && _reward.CoinCost > 0)
                    {
                        if (!PlayerService.Get.CanAfford(_reward.CoinCost))
                        {
                            return;
                        }

                        PlayerService.Get.Buy(_reward.CoinCost);
                    }
                    
                    PlayerService.Get.SelectSkin(_reward);
                    GameSceneController.Get.SwitchSkin();
                    break;
            }

            // Matched by id, so a removed coin reward is not found and nothing is marked.
            var inventoryItem = PlayerService.Get.PlayerData.Inventory.Find((i) =>
                i.Id == _reward.Id);
            if (inventoryItem != null)
            {
                inventoryItem.Claimed = true;
            }
        }
    }
}
