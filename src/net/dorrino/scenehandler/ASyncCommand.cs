/*
 * Base for commands the queue runs synchronously, with no cancellation token.
 */
namespace net.dorrino.scenehandler
{
    public abstract class ASyncCommand : ISyncCommand
    {
        public abstract void Execute();
    }
}
