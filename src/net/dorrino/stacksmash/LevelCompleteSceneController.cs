/*
 * Runs the level-complete screen. Init turns on the game view's blur, then
 * InitLevelCompleteCommand stores the current level's reward before LevelUpCommand adds it and
 * increments the level. The claim button closes the screen. Closing claims Reward, removes the
 * blur, restarts the game and refreshes the game UI's bubble.
 */
namespace net.dorrino.stacksmash
{
    using System.Threading.Tasks;
    using net.dorrino.scenehandler;
    using UnityEngine;
    
    public class LevelCompleteSceneController : ASceneController<LevelCompleteSceneController, LevelCompleteSceneView>
    {
        /// <summary>
        /// InitLevelCompleteCommand sets this, and Close passes it directly to ClaimRewardCommand.
        /// </summary>
        public RewardData Reward;

        public LevelCompleteSceneController()
        {

        }

        public override void Init()
        {
            SceneView.ClaimButton.onClick.AddListener(() =>
            {
                Close();
            });
            
            CommandQueue
                .Add(new ActionCommand(() =>
                {
                    GameSceneController.Get.SceneView.BoxBlur.enabled = true;
                }))
                .Add(new InitLevelCompleteCommand())
                .Add(new LevelUpCommand())
                .Execute();

            base.Init();
        }
        
        public override Task Close()
        {
            CommandQueue
                .Add(new ClaimRewardCommand(Reward))
                .Add(new ActionCommand(() =>
                {
                    GameSceneController.Get.SceneView.BoxBlur.enabled = false;
                    GameSceneController.Get.RestartGame();
                    GameUiSceneController.Get.UpdateInventoryUi();
                }))
                .Execute();
            
            return base.Close();
        }
    }
}
