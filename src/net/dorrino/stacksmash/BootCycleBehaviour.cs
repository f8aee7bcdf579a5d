/*
 * Passes Unity's application pause and quit events on to the Services registry.
 */
using Framework.Service;
using UnityEngine;


namespace net.dorrino.stacksmash
{
  public class BootCycleBehaviour : MonoBehaviour
  {
    private void OnApplicationPause(bool pause)
    {
      HandlePause(pause);
    }
    
    private void HandlePause(bool pause)
    {
      Services.Pause(pause);
    }

    private void OnApplicationQuit()
    {
      Services.Quit();
    }
  }
}
