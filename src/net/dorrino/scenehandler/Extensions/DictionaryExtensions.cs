using System.Collections.Generic;

namespace net.dorrino.scenehandler.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value for the key, or the type's default when the key is missing.
        /// </summary>
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default;
        }
    }
}
