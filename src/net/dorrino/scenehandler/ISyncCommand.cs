/*
 * A command that does all its work in a single Execute call, with no task to await.
 */
namespace net.dorrino.scenehandler
{
    public interface ISyncCommand : ICommand
    {
        void Execute();
    }
}
