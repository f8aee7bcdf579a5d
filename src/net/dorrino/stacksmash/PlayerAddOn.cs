namespace net.dorrino.stacksmash
{
    using UnityEngine;

    /// <summary>
    /// Decorations worn over the player's skin.
    /// </summary>
    public class PlayerAddOn : MonoBehaviour
    {
        public GameObject GooglyEyes;
    }
}
