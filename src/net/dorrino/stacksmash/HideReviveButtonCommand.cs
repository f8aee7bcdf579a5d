namespace net.dorrino.stacksmash
{
    using Extensions;
    using net.dorrino.scenehandler;

    /// <summary>
    /// Hides the revive button once the countdown before it has ended.
    /// </summary>
    public class HideReviveButtonCommand : ASyncCommand
    {
        public override void Execute()
        {
            GameOverSceneController.Get.SceneView.ReviveButton.SetActive(false);
        }
    }
}
