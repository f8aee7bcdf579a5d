namespace net.dorrino.utils
{
    using UnityEngine;

    /// <summary>
    /// Destroys its object once it has left the camera's view.
    /// </summary>
    [RequireComponent(typeof(Visibility))]
    public class DestroyInvisible : MonoBehaviour
    {
        private bool _wasVisible;

        private void Update()
        {
            var visible = GetComponent<Visibility>().IsVisible;
            if (_wasVisible && !visible)
            {
                Destroy(gameObject);
            }

            _wasVisible = visible;
        }
    }
}
