/*
 * Flashes the camera background: the colour jumps to targetColor and then fades back to the
 * original over duration seconds. A call made while a fade is running is ignored.
 */
using System.Threading.Tasks;
using UnityEngine;


namespace net.dorrino.stacksmash
{
  [RequireComponent(typeof(Camera))]
  public class CameraUtil : MonoBehaviour
  {
    private Camera Cam => GetComponent<Camera>();

    private bool _fading;
    
    public async void FadeCamColor(Color targetColor, float duration)
    {
      if(_fading) { return; }
      _fading = true;
      var startColor = this.Cam.backgroundColor;
      Cam.backgroundColor = targetColor;
      // Each step lerps from the current colour rather than the flash colour, so the return speeds
      // up over time; a duration of zero skips the loop and restores the colour at once.
      for(var timer = 0f; timer < duration; timer += Time.deltaTime)
      {
        var currentColor = GetComponent<Camera>().backgroundColor;
        var changedColor = Color.Lerp(currentColor, startColor, timer / duration);
        Cam.backgroundColor = changedColor;
        await Task.Delay(1);
      }
      Cam.backgroundColor = startColor;
      _fading = false;
    }
  }
}
