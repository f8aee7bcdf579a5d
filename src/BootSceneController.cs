/*
 * On Init, queues in order remote settings setup, service registration and startup, loading of the
 * game and game UI scenes, and finally clearing the boot view.
 */
using net.dorrino.scenehandler;
using net.dorrino.stacksmash;


public class BootSceneController : ASceneController<BootSceneController, BootSceneView>
{
  public override void Init()
  {
    CommandQueue
      .Add(new InitRemoteSettingsCommand())
      .Add(new InitServicesCommand())
      .Add(new LoadSceneCommand<GameSceneController>(true))
      .Add(new LoadSceneCommand<GameUiSceneController>(true))
      .Add(new ActionCommand(() => SceneView.Clear()))
      .Execute();
    base.Init();
  }
}
