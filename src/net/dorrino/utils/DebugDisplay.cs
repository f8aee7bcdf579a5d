namespace net.dorrino.utils
{
    using UnityEngine;

    /// <summary>
    /// Shows named debug values; here they go to the log.
    /// </summary>
    public class DebugDisplay
    {
        public static DebugDisplay Get { get; } = new DebugDisplay();

        public void Show(string key, string value)
        {
            Debug.Log($"[{key}] {value}");
        }
    }
}
