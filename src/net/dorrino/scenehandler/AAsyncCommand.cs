/*
 * Base for commands the queue awaits, passing in the current run's cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace net.dorrino.scenehandler
{
    public abstract class AAsyncCommand : IAsyncCommand
    {
        public abstract Task Execute(CancellationToken cancellationToken);
    }
}
