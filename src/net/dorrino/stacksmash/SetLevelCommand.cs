/*
 * Applies the current level's settings: the global Time.timeScale, which changes every scaled
 * timer and physics step, and the platform spawner's threshold.
 */
using Framework.Service;
using net.dorrino.scenehandler;
using UnityEngine;


namespace net.dorrino.stacksmash
{
  public class SetLevelCommand : ASyncCommand
  {
    public override void Execute()
    {
      SetTimescale();
      SetThreshold();
    }

    private void SetThreshold()
    {
      var threshold = LevelConfigService.Get.Threshold;
      GameSceneController.Get.SceneView.PlatformSpawner.CurrentThreshold = threshold;
    }
    
    private static void SetTimescale()
    {
      var timescale = LevelConfigService.Get.Timescale;
      Time.timeScale = timescale;
    }
  }
}
