/*
 * Registers every game service with the Services registry and returns the task that starts them.
 * The boot queue can wait on this task before loading scenes.
 */
using Framework.Service;
using net.dorrino.scenehandler;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;


public class InitServicesCommand : AAsyncCommand
{
  
  public override Task Execute(CancellationToken cancellationToken)
  {
    Services.Register(new AssetBundleService());
    Services.Register(new UnityAnalyticsService());
    Services.Register(new FacebookService());
    Services.Register(new FyberService());
    Services.Register(new PlayerService());
    Services.Register(new LevelConfigService());
    Services.Register(new SkinConfigService());
    
    return Services.Start();
  }
}
