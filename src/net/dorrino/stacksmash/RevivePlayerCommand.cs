using net.dorrino.scenehandler;
using UnityEngine;


namespace net.dorrino.stacksmash
{
  public class RevivePlayerCommand : ASyncCommand
  {
    public override void Execute()
    {
      var gs = GameSceneController.Get;
      var sceneView = gs.SceneView;
      // Revives on the highest platform reached, since PlatformNum only ever grows.
      var startPlatformNum = gs.PlatformNum;

      var player = sceneView.Player;
      // Reset so the first landing after a revive earns no score.
      player.DidCollideBefore = false;
      player.GetComponent<BoxCollider2D>().enabled = true;
      var option = sceneView.PlatformSpawner.PlatformWithNum(startPlatformNum);
      if(option.HasValue)
      {
        //##### R E S E T #####
        var platform = option.Value;
        // Places the player as high above the platform as InitialPlayerPosition is above the first one.
        player.transform.position = new Vector2(platform.transform.position.x,
          platform.transform.position.y + GameConstants.InitialPlayerPosition.y);
        // The player goes back to its initial width, and the platforms are resized to match.
        player.Resize(GameConstants.InitialPlayerWidth);
        sceneView.PlatformSpawner.ResizePlatforms(GameConstants.InitialPlayerWidth);
        sceneView.PlatformSpawner.CurrentWidth = GameConstants.InitialPlayerWidth;
        // Constraints are released before the rotation reset, then everything is frozen again.
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        player.transform.rotation = Quaternion.identity;
        player.GetComponent<Rigidbody2D>().constraints =
          RigidbodyConstraints2D.FreezeAll;
  
        sceneView.Player.Direction = platform.LeftPosition ? Player.PlayerDirection.Left : Player.PlayerDirection.Right;
        sceneView.Revive();
      }
      else
      {
        Debug.LogError("##### COULD NOT REVIVE!!!!");
        // Without the platform there is nowhere to place the player, so the game restarts instead.
        gs.RestartGame();
      }
    }
  }
}
