/*
 * Fills the level-complete screen for the player's current level. It looks up that level's reward
 * and stores it on the controller, which claims it when the screen closes. It then sets the level
 * and reward labels and the preview image. This command must run before LevelUpCommand increments
 * the level.
 */
namespace net.dorrino.stacksmash
{
    using System.IO;
    using net.dorrino.scenehandler;
    using UnityEngine;

    public class InitLevelCompleteCommand : ASyncCommand
    {
        public InitLevelCompleteCommand()
        {

        }

        public override void Execute()
        {
            var controller = LevelCompleteSceneController.Get;
            var sceneView = controller.SceneView;
            
            var playerData = PlayerService.Get.PlayerData;
            
            var playerLevel = playerData.Level;
            var reward = LevelConfigService.Get.RewardForLevel(playerLevel);
            controller.Reward = reward;

            sceneView.LevelLabel.SetText($"Level {playerLevel} unlocked!");
            sceneView.RewardLabel.SetText($"{reward.Title}");
            
            // The path is built from the reward id, so a reward with id skin1 is looked up as
            // Assets/Sprites/RewardPreview/skin1.png.
            var path = Path.Combine("Assets/Sprites/RewardPreview/", $"{reward.Id}.png");
            var sprite = AssetBundleService.Get.LoadSprite("rewardpreview", path);
            // When the bundle has no such sprite, the image keeps whatever sprite it already had.
            if (sprite != null)
            {
                sceneView.RewardImage.sprite = sprite;
            }
        }
    }
}
