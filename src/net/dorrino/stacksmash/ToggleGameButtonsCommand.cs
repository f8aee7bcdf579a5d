/*
 * Sets the overlay's button group active or inactive, as chosen at construction. Unlike
 * ToggleGameUiCommand, it does not wait for the overlay's scene and does nothing while its
 * controller does not exist.
 */
namespace net.dorrino.stacksmash
{
    using Extensions;
    using net.dorrino.scenehandler;

    /// <summary>
    /// Shows or hides the overlay's buttons.
    /// </summary>
    public class ToggleGameButtonsCommand : ASyncCommand
    {
        private readonly bool _active;

        public ToggleGameButtonsCommand(bool active)
        {
            _active = active;
        }

        public override void Execute()
        {
            if (GameUiSceneController.Exists)
            {
                GameUiSceneController.Get.SceneView.ButtonsTransform.SetActive(_active);
            }
        }
    }
}
