/*
 * Shows or hides the score group in the game UI, according to the flag given at construction.
 */
namespace net.dorrino.stacksmash
{
    using Extensions;
    using net.dorrino.scenehandler;
    
    public class ToggleScoreUiCommand : ASyncCommand
    {
        private readonly float _duration;
        private readonly bool _active;

        public ToggleScoreUiCommand(bool active)
        {
            _active = active;
        }
        
        public override void Execute()
        {
            var sceneView = GameUiSceneController.Get.SceneView;
            sceneView.ScoreTransform.SetActive(_active);
        }
    }
}
