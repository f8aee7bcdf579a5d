/*
 * Restarts the game. It waits for SceneHandler to close its scenes, clears the services, then
 * loads "Start" in single mode, which replaces every loaded scene.
 */
using Framework.Service;
using net.dorrino.scenehandler;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace net.dorrino.stacksmash
{
  public static class Bootstrap
  {
    /// <summary>
    /// Because this is async void, callers cannot await it and carry on before the reload
    /// completes.
    /// </summary>
    public static async void ReloadGame()
    {
      Debug.Log("~~~ R E L O A D ~~~");
      await SceneHandler.CloseAll();
      Services.Clear();
      Debug.Log("------------------------------------------------------------");
      Debug.Log("------------------------------------------------------------");
      Debug.Log("------------------------------------------------------------");
      SceneManager.LoadSceneAsync("Start", LoadSceneMode.Single);
    }
  }
}
