/*
 * Adds 25 points for a perfect hit or 10 otherwise, then lifts the highscore to match. Nothing is
 * added until the player has collided once.
 */
using net.dorrino.scenehandler;


namespace net.dorrino.stacksmash
{
  public class IncreaseScoreCommand : ASyncCommand
  {
    private readonly bool _perfect;

    public IncreaseScoreCommand(bool perfect = false)
    {
      _perfect = perfect;
    }
    
    public override void Execute()
    {
      var didCollideBefore = GameSceneController.Get.SceneView.Player.DidCollideBefore;
      if(!didCollideBefore) { return; }
      var increaseAmount = _perfect ? GameConstants.ScorePerfectHit : GameConstants.ScoreHit;
      var playerData = PlayerService.Get.PlayerData;
      playerData.Score += increaseAmount;
      // For example, score 90 and highscore 95 with a perfect hit become 115 and 115.
      playerData.Highscore = (playerData.Score > playerData.Highscore) ? playerData.Score : playerData.Highscore;
    }
  }
}
