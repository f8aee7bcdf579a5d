namespace net.dorrino.stacksmash
{
    using Extensions;
    using net.dorrino.scenehandler;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Fills the inventory list anew: one entry per reward, labelled with its title and state, whose
    /// button claims it.
    /// </summary>
    public class InitInventoryCommand : ASyncCommand
    {
        public override void Execute()
        {
            var controller = InventorySceneController.Get;
            var content = controller.SceneView.ContentGroup.transform;
            content.Clear();

            foreach (var reward in PlayerService.Get.PlayerData.Inventory)
            {
                var entry = Object.Instantiate(controller.SceneView.LootPrefab, content, false);
                var state = reward.Claimed ? "CLAIMED" : "NOT CLAIMED";
                entry.GetComponentInChildren<TextMeshProUGUI>().SetText($"{reward.Title} - {state}");
                entry.GetComponentInChildren<Button>().onClick.AddListener(() => controller.ClaimReward(reward));
            }
        }
    }
}
