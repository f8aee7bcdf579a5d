/*
 * Runs the inventory screen. Init wires the close button, then queues building the list, the coin
 * label and the bubble. ClaimReward reruns the same three commands after the claim, so the screen
 * shows the new coin total and claim flags. Close queues showing the game UI again and a bubble
 * refresh before the base close, which undoes the hiding that opening the inventory queued.
 */
namespace net.dorrino.stacksmash
{
    using System.Threading.Tasks;
    using net.dorrino.scenehandler;

    public class InventorySceneController : ASceneController<InventorySceneController, InventorySceneView>
    {
        public InventorySceneController()
        {
            
        }
        public override void Init()
        {
            SceneView.CloseButton.onClick.AddListener(() =>
            {
                Close();
            });
            
            CommandQueue
                .Add(new InitInventoryCommand())
                .Add(new UpdateInventoryCoinsCommand())
                .Add(new UpdateInventoryBubbleCommand())
                .Execute();
            
            base.Init();
        }
        public override Task Close()
        {
            CommandQueue
                .Add(new ToggleGameUiCommand(true))
                .Add(new UpdateInventoryBubbleCommand())
                .Execute();
            
            return base.Close();
        }
        
        /// <summary>
        /// Claims the reward, then rebuilds the list and recounts the coins and the bubble, in that
        /// order.
        /// </summary>
        public void ClaimReward(RewardData reward)
        {
            CommandQueue
                .Add(new ClaimRewardCommand(reward))
                .Add(new InitInventoryCommand())
                .Add(new UpdateInventoryCoinsCommand())
                .Add(new UpdateInventoryBubbleCommand())
                .Execute();
        }
    }
}
