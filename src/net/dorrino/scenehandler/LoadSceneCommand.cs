using System;
using System.Threading;
using System.Threading.Tasks;

namespace net.dorrino.scenehandler
{
    public class LoadSceneCommand<TSceneController> : AAsyncCommand
        where TSceneController : class, ISceneController
    {
        private readonly bool _additively;
        private readonly Action<Task> _callback;

        public LoadSceneCommand(bool additively = true, Action<Task> callback = null)
        {
            _additively = additively;
            _callback = callback;
        }

        /// <summary>
        /// With a callback, the returned task ends after the callback runs, on the caller's (main)
        /// thread; the token cancels only the continuation, not the load.
        /// </summary>
        public override Task Execute(CancellationToken cancellationToken)
        {
            return _callback != null
                ? SceneHandler.LoadController<TSceneController>(_additively).ContinueWith(_callback, cancellationToken,
                        TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext())
                : SceneHandler.LoadController<TSceneController>(_additively);
        }
    }
}
