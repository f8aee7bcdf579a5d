/*
 * Runs the game-over screen. Init resets Revived, wires the restart and revive buttons, and queues
 * the game-over commands using the platform count reached in the game scene. Revive cancels the
 * queue and loads an ad scene picked by RemoteConstants.AdMediator. Restart cancels the queue,
 * zeroes the game UI and closes. Close uses Revived to choose between reviving the run and
 * restarting it with the score reset and saved.
 */
namespace net.dorrino.stacksmash
{
    using System.Threading.Tasks;
    using net.dorrino.scenehandler;
    
    public class GameOverSceneController : ASceneController<GameOverSceneController, GameOverSceneView>
    {
        /// <summary>
        /// Only Close reads this flag. Init sets it to false each time the screen opens, and a
        /// finished Unity ad sets it to true.
        /// </summary>
        public bool Revived { private get; set; }
        
        public override void Init()
        {
            Revived = false;

            SceneView.RestartButton.onClick.AddListener(HandleRestartPressed);
            SceneView.ReviveButton.onClick.AddListener(HandleRevivePressed);
            
            var platformNum = GameSceneController.Get.PlatformNum;
            
            CommandQueue
                .Add(new ToggleGameUiCommand(false))
                .Add(new UpdateGameOverUiCommand(platformNum))
                .Add(new HideReviveButtonCommand())
                .Execute();

            base.Init();
        }

        public override Task Close()
        {
            CommandQueue
                .Add(new ToggleGameButtonsCommand(true))
                .Add(new ActionCommand(() =>
                {
                    // With no finished ad the run is lost, so the score is zeroed and saved before
                    // the game restarts.
                    if (!Revived)
                    {
                        PlayerService.Get.PlayerData.Score = 0;
                        PlayerService.Get.Save();
                            
                        GameSceneController.Get.RestartGame();
                    }
                    else
                    {
                        GameSceneController.Get.ReviveGame();
                    }
                }))
                .Execute();
            return base.Close();
        }

        private void HandleRevivePressed()
        {
            CommandQueue.Cancel();
                
            switch (RemoteConstants.AdMediator)
            {
                // Unity Ads also handles any mediator value not listed here.
                case RemoteConstants.AdMediators.UnityAds:
                default:
                    ShowUnityAd("rewardedVideo");
                    break;
                case RemoteConstants.AdMediators.Fyber:
                    ShowFyberVideoAd();
                    break;
            }
        }
        
        private void HandleRestartPressed()
        {
            CommandQueue.Cancel();

            CommandQueue
                .Add(new UpdateGameUiCommand(0))
                .Execute();
            
            // Revived is still false from Init, so Close takes the restart branch.
            Close();
        }

        private void ShowFyberInterstitialAd()
        {
            CommandQueue
                .Add(new LoadSceneCommand<FyberInterstitialSceneController>(true, null))
                .Execute();
        }
        
        private void ShowFyberVideoAd()
        {
            CommandQueue
                .Add(new LoadSceneCommand<FyberVideoSceneController>(true, null))
                .Execute();
        }

        private void ShowUnityAd(string placementId)
        {
            CommandQueue
                .Add(new LoadSceneCommand<UnityAdsSceneController>(true, (task) =>
                {
                    UnityAdsSceneController.Get.SetPlacementId(placementId);
                }))
                .Execute();
        }
    }
}
