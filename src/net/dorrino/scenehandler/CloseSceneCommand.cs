namespace net.dorrino.scenehandler
{
    /// <summary>
    /// Synchronous command that closes the registered controller of the given type, if one exists,
    /// without awaiting the close.
    /// </summary>
    public class CloseSceneCommand<TSceneController> : ASyncCommand
        where TSceneController : class, ISceneController
    {
        public override void Execute()
        {
            SceneHandler.TryGet<TSceneController>()
                .Match(ctrl => { ctrl.Close(); }, null);
        }
    }
}
