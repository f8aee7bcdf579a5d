/*
 * Counts unclaimed inventory rewards. It hides the bubble when there are none and otherwise shows
 * it with the count, so two unclaimed rewards out of five show 2. An empty inventory counts as all
 * claimed and hides the bubble.
 */
namespace net.dorrino.stacksmash
{
    using Extensions;
    using net.dorrino.scenehandler;

    public class UpdateInventoryBubbleCommand : ASyncCommand
    {
        public UpdateInventoryBubbleCommand()
        {
            
        }
        public override void Execute()
        {
            var playerData = PlayerService.Get.PlayerData;

            // allClaimed becomes false exactly when notClaimed rises above 0.
            var allClaimed = true;
            var notClaimed = 0;
            foreach (var reward in playerData.Inventory)
            {
                if (!reward.Claimed)
                {
                    notClaimed++;
                    allClaimed = false;
                }
            }

            if (allClaimed)
            {
                GameUiSceneController.Get.SceneView.BubbleView.SetActive(false);
            }
            else
            {
                GameUiSceneController.Get.SceneView.BubbleView.SetActive(true);
                GameUiSceneController.Get.SceneView.BubbleView.Label.SetText($"{notClaimed}");
            }
        }
    }
}
