/*
 * Controls the in-game UI. Init wires the inventory button and queues the button and bubble
 * updates. Pressing inventory hides the game UI before loading the inventory scene.
 * UpdateInventoryUi lets other scenes, such as level complete, refresh the unclaimed-reward bubble
 * without reaching into this view.
 */
namespace net.dorrino.stacksmash
{
    using net.dorrino.scenehandler;
    
    public class GameUiSceneController : ASceneController<GameUiSceneController, GameUiSceneView>
    {
        public GameUiSceneController()
        {
            
        }
        public override void Init()
        {
            SceneView.InventoryBtn.onClick.AddListener(HandleInventoryPressed);
            
            CommandQueue
                .Add(new UpdateGameButtonsCommand())
                .Add(new UpdateInventoryBubbleCommand())
                .Execute();
            
            base.Init();  
        }

        private void HandleInventoryPressed()
        {
            CommandQueue
                .Add(new ToggleGameUiCommand(false))
                .Add(new LoadSceneCommand<InventorySceneController>(true, null))
                .Execute();
        }

        public void UpdateInventoryUi()
        {
            CommandQueue
                .Add(new UpdateInventoryBubbleCommand())
                .Execute();
        }
    }
}
