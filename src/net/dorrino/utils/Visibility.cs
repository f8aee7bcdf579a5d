/*
 * Reports whether the object's renderer bounds overlap the main camera's view, computed from the
 * camera position and WorldScreen's view size.
 */
namespace net.dorrino.utils
{
    using UnityEngine;

    /// <summary>
    /// Tells whether the object's renderer lies inside the main camera's view.
    /// </summary>
    public class Visibility : MonoBehaviour
    {
        public bool IsVisible
        {
            get
            {
                var renderer = GetComponent<Renderer>();
                var cam = Camera.main;
                // A missing renderer or main camera counts as not visible.
                if (renderer == null || cam == null)
                {
                    return false;
                }

                var centre = cam.transform.position;
                var bounds = renderer.bounds;
                // On each axis the boxes overlap while their centres are closer than half their
                // summed sizes. A 2-wide sprite and a 10-wide view count while the centres are
                // under 6 apart, so merely touching edges is not visible.
                return Mathf.Abs(bounds.center.x - centre.x) < (bounds.size.x + WorldScreen.Width) / 2f &&
                       Mathf.Abs(bounds.center.y - centre.y) < (bounds.size.y + WorldScreen.Height) / 2f;
            }
        }
    }
}
