/*
 * Refreshes the game UI's score, highscore and level labels from player data. It also sizes the
 * progress bar to the share of the level's platforms reached. It returns early when the game UI
 * scene does not exist, for example before it has loaded.
 */
using Framework.Service;
using net.dorrino.scenehandler;
using UnityEngine;


namespace net.dorrino.stacksmash
{
  public class UpdateGameUiCommand : ASyncCommand
  {
    private readonly int _platformNum;

    public UpdateGameUiCommand(int platformNum)
    {
      _platformNum = platformNum;
    }

    public override void Execute()
    {
      if(!GameUiSceneController.Exists) { return; }
      
      var playerData = PlayerService.Get.PlayerData;
      var sceneView = GameUiSceneController.Get.SceneView;
      
      sceneView.ScoreLabel.SetText(playerData.Score.ToString());
      sceneView.HighscoreLabel.SetText(playerData.Highscore.ToString());
      
      var currentLevel = playerData.Level;
      sceneView.LevelLabel.SetText($"Level {currentLevel}");
      sceneView.CurrentLevelLabel.SetText($"{currentLevel}");
      sceneView.NextLevelLabel.SetText($"{currentLevel + 1}");
      
      //Progressbar
      var maxPlatformNum = LevelConfigService.Get.CurrentPlatformNum();
      var progress = (float)_platformNum / maxPlatformNum;
      Debug.Log($"_platform progress: {_platformNum} / {maxPlatformNum}, progress:{progress}");
      var maxWidth = sceneView.ProgressTransform.rect.size.x;
      // The width is kept between MinProgressBarWidthSmall and the full width. With a 300 wide
      // bar, platform 5 of 20 gives 75, and platform 0 still gives 24.
      var progressWidth = Mathf.Max(GameConstants.MinProgressBarWidthSmall, Mathf.Min(maxWidth, progress * maxWidth));
      var widthDifference = maxWidth - progressWidth;
      // Moves the image's right edge in by the unfilled width; for example, 300 - 75 = 225 gives
      // an offsetMax.x of -225.
      sceneView.ProgressImage.GetComponent<RectTransform>().offsetMax = new Vector2(-widthDifference, 0f);
    }
  }
}
