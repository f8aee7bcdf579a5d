/*
 * Hooks RemoteConstants to remote settings updates, forces a refresh and reads current values
 * immediately.
 */
using net.dorrino.scenehandler;
using UnityEngine;


public class InitRemoteSettingsCommand : ASyncCommand
{
  public override void Execute()
  {
    RemoteSettings.Updated += RemoteConstants.Update;
    RemoteSettings.ForceUpdate();
    RemoteConstants.Update();
  }
}
