/*
 * Sets GameSceneController's PlatformNum only when the new number is larger, so the value never
 * drops; for example, 7 followed by 5 stays 7.
 */
using net.dorrino.scenehandler;


namespace net.dorrino.stacksmash
{
  public class SetPlatformNumCommand : ASyncCommand
  {
    private readonly int _platformNum;

    public SetPlatformNumCommand(int platformNum)
    {
      _platformNum = platformNum;
    }
    
    public override void Execute()
    {
      var oldPlatformNum = GameSceneController.Get.PlatformNum;
      if(_platformNum > oldPlatformNum)
      {
        GameSceneController.Get.PlatformNum = _platformNum;
      }
    }
  }
}
