namespace net.dorrino.utils
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Picks entries at random, each as often as its share of the total weight.
    /// </summary>
    public class WeightedRandomizer<T>
    {
        private readonly Dictionary<T, float> _weights;

        public WeightedRandomizer(Dictionary<T, float> weights)
        {
            _weights = weights;
        }

        public T TakeOne()
        {
            var pick = Random.Range(0f, _weights.Values.Sum());
            foreach (var pair in _weights)
            {
                if (pick < pair.Value)
                {
                    return pair.Key;
                }

                pick -= pair.Value;
            }

            return _weights.Keys.Last();
        }
    }
}
