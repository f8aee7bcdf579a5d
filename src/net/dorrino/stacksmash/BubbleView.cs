/*
 * Holds the label of the inventory badge, which shows the number of unclaimed rewards.
 */
namespace net.dorrino.stacksmash
{
    using TMPro;
    using UnityEngine;

    public class BubbleView : MonoBehaviour
    {
        public TextMeshProUGUI Label;
    }
}
