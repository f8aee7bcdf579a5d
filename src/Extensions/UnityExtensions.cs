/*
 * Small helpers on Unity types. They switch a component's object on or off, destroy a transform's
 * children, and find the first matching item as an Option instead of null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;
using Object = UnityEngine.Object;

namespace Extensions
{
    public static class UnityExtensions
    {
        public static void SetActive(this Component component, bool active)
        {
            component.gameObject.SetActive(active);
        }

        /// <summary>
        /// Destroys every child object; the destruction takes effect at the end of the frame.
        /// </summary>
        public static void Clear(this Transform transform)
        {
            // Destroy only marks each child, so the loop walks the full child list; the children
            // still count until the frame ends.
            foreach (Transform child in transform)
            {
                Object.Destroy(child.gameObject);
            }
        }

        public static Option<T> FindFirst<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            foreach (var item in items)
            {
                if (predicate(item))
                {
                    // Option.Create turns a null match into None, so a matching null item reads as
                    // not found.
                    return Option.Create(item);
                }
            }

            return Option<T>.None;
        }
    }
}
