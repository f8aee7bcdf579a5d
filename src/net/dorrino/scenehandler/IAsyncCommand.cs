/*
 * A command whose work runs as a task, given a token for cancelling it.
 */
using System.Threading;
using System.Threading.Tasks;

namespace net.dorrino.scenehandler
{
    public interface IAsyncCommand : ICommand
    {
        Task Execute(CancellationToken cancellationToken);
    }
}
