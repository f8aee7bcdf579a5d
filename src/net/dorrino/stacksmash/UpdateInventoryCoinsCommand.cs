/*
 * Writes the player's current coin count as plain text into the inventory screen's coin label.
 */
namespace net.dorrino.stacksmash
{
    using net.dorrino.scenehandler;

    public class UpdateInventoryCoinsCommand : ASyncCommand
    {
        public UpdateInventoryCoinsCommand()
        {
            
        }
        public override void Execute()
        {
            var sceneView = InventorySceneController.Get.SceneView;

            var coins = PlayerService.Get.PlayerData.Coins;
            sceneView.CoinLabel.SetText($"{coins}");
        }
    }
}
