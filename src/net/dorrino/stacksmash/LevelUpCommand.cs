/*
 * Adds the reward for the player's current level to the inventory and shows the bubble, then
 * increments the level.
 */
namespace net.dorrino.stacksmash
{
    using Extensions;
    using net.dorrino.scenehandler;
    
    public class LevelUpCommand : ASyncCommand
    {
        public LevelUpCommand()
        {

        }

        public override void Execute()
        {
            var playerData = PlayerService.Get.PlayerData;
            
            var playerLevel = playerData.Level;
            var reward = LevelConfigService.Get.RewardForLevel(playerLevel);
            playerData.AddReward(reward);

            GameUiSceneController.Get.SceneView.BubbleView.SetActive(true);

            // The increment comes last, so the reward matches the finished level: at level 3 the
            // level-3 reward is added, then the level becomes 4.
            PlayerService.Get.PlayerData.Level++;
        }
    }
}
