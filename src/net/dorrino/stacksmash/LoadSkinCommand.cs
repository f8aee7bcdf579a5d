/*
 * Applies the selected skin. It looks up the skin entry and awaits the skin's sprite from the
 * "playersprites" asset bundle. The sprite goes on the player and the platform spawner, and the
 * googly eyes are switched on. The skin's back colour is set on both camera references. The
 * command is async because the sprite load must finish before anything is assigned.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Framework.Service;
using net.dorrino.scenehandler;
using UnityEngine;


namespace net.dorrino.stacksmash
{
  public class LoadSkinCommand : AAsyncCommand
  {
    public override async Task Execute(CancellationToken cancellationToken)
    {
      var gs = GameSceneController.Get;

      //Load Assets
      var sceneView = gs.SceneView;
      var selectedSkinId = PlayerService.Get.PlayerData.SelectedSkinId;
      var skinEntry = SkinConfigService.Get.SkinForId(selectedSkinId);
      // The sprite file is named after the skin id, so id "abc" loads
      // Assets/Sprites/PlayerSprites/abc.png.
      var spritePath = Path.Combine("Assets/Sprites/PlayerSprites/", $"{selectedSkinId}.png");
      var spriteImage = await AssetBundleService.Get.LoadSpriteAsync("playersprites", spritePath);
      
      sceneView.Player.GetComponent<SpriteRenderer>().sprite = spriteImage;
      var playerAddOn = sceneView.Player.GetComponentInChildren<PlayerAddOn>();
      playerAddOn.GooglyEyes.SetActive(true);
      sceneView.PlatformSpawner.SetSprite(spriteImage);
      var colorFromEntry = skinEntry.BackColor.ToColor();
      sceneView.Cam.GameCamera.backgroundColor = colorFromEntry;
      sceneView.Cam.GetComponent<Camera>().backgroundColor = colorFromEntry;
      Log.Print(skinEntry.BackColor, Log.Blue, false, 12);
      Log.Print($"{sceneView.Cam.GameCamera.backgroundColor}", Log.Green, false, 12);
    }
  }
}
