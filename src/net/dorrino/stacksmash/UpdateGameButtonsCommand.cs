/*
 * Hides the settings group in the game UI. The command holds no state and does nothing else.
 */
namespace net.dorrino.stacksmash
{
    using Extensions;
    using net.dorrino.scenehandler;
    
    public class UpdateGameButtonsCommand : ASyncCommand
    {
        public UpdateGameButtonsCommand()
        {
            
        }
        public override void Execute()
        {
            var sceneView = GameUiSceneController.Get.SceneView;
            sceneView.SettingsGroup.SetActive(false);
        }
    }
}
