/*
 * Async command that completes after the given number of seconds. Cancelling the token ends the
 * wait early with a canceled task, which ends the queue's current run.
 */
using System.Threading;
using System.Threading.Tasks;

namespace net.dorrino.scenehandler
{
    public class WaitForSecondsCommand : AAsyncCommand
    {
        private readonly float _seconds;

        public WaitForSecondsCommand(float seconds)
        {
            _seconds = seconds;
        }

        public override async Task Execute(CancellationToken cancellationToken)
        {
            await Task.Delay(System.TimeSpan.FromSeconds(_seconds), cancellationToken);
        }
    }
}
