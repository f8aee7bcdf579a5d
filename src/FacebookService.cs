/*
 * Initializes the Facebook SDK on service start and on every application pause or resume, then
 * reports an app activation. When the SDK is already initialized, only ActivateApp is called.
 */
using System.Threading.Tasks;
using Facebook.Unity;
using Framework.Service;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FacebookService : AbstractService<FacebookService>
{
    static InitDelegate _initDelegate;
    
    public override Task Start()
    {
        InitFaceBook();
        return base.Start();
    }
    
    public override void OnApplicationPause(bool pause)
    {
        InitFaceBook();
        base.OnApplicationPause(pause);
    }
    private void InitFaceBook()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            // ActivateApp is passed as the init callback, so activation happens once
            // initialization completes.
            FB.Init(FB.ActivateApp);
        }
    }
}
