/*
 * Completes the level once, when the given platform number equals CurrentPlatformNum (the progress
 * bar's maximum) and the level is not yet marked complete.
 */
using net.dorrino.scenehandler;


namespace net.dorrino.stacksmash
{
  public class CheckLevelCommand : ASyncCommand
  {
    private readonly int _platformNum;

    public CheckLevelCommand(int platformNum)
    {
      _platformNum = platformNum;
    }
    
    public override void Execute()
    {
      var gs = GameSceneController.Get;
      if(!gs.LevelCompleted && _platformNum == LevelConfigService.Get.CurrentPlatformNum())
      {
        gs.LevelComplete();
      }
    }
  }
}
