namespace net.dorrino.stacksmash
{
    using System.Threading;
    using System.Threading.Tasks;
    using Extensions;
    using net.dorrino.scenehandler;
    using UnityEngine;

    /// <summary>
    /// Shows or hides the game overlay. At boot the overlay's scene loads after the game scene, so
    /// showing waits until it is there.
    /// </summary>
    public class ToggleGameUiCommand : AAsyncCommand
    {
        private readonly bool _active;

        public ToggleGameUiCommand(bool active)
        {
            _active = active;
        }

        public override async Task Execute(CancellationToken cancellationToken)
        {
            if (_active && !GameUiSceneController.Exists)
            {
                await new WaitUntil(() => GameUiSceneController.Exists || cancellationToken.IsCancellationRequested);
            }

            if (GameUiSceneController.Exists)
            {
                GameUiSceneController.Get.SceneView.Canvas.SetActive(_active);
            }
        }
    }
}
