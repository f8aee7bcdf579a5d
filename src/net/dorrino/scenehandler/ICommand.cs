namespace net.dorrino.scenehandler
{
    /// <summary>
    /// Marker for everything a CommandQueue takes; run as ISyncCommand or IAsyncCommand.
    /// </summary>
    public interface ICommand
    {
    }
}
