namespace net.dorrino.stacksmash
{
    using UnityEngine;

    /// <summary>
    /// Game settings asset set on the spawner.
    /// </summary>
    public class GameConfig : ScriptableObject
    {
        /// <summary>
        /// Perfect hits grow the player and the platforms up to this width.
        /// </summary>
        public float PlayerMaxWidth = 2f;
    }
}
