/*
 * Holds the inventory screen's close button, the layout group and item prefab for the list, and
 * the coin label that UpdateInventoryCoinsCommand fills.
 */
namespace net.dorrino.stacksmash
{
    using TMPro;
    using net.dorrino.scenehandler;
    using UnityEngine;
    using UnityEngine.UI;
    
    public class InventorySceneView : ASceneView<InventorySceneView, InventorySceneController>
    {
        public Button CloseButton;

        public VerticalLayoutGroup ContentGroup;

        public GameObject LootPrefab;
        
        public TextMeshProUGUI CoinLabel;
    }
}
