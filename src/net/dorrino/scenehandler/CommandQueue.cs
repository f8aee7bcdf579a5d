/*
 * Runs commands one at a time in the order they were added, awaiting async ones and passing them a
 * cancellation token. Commands added during a run go to a waiting line, which moves into the queue
 * and runs once the queue empties. Nothing starts on its own: Add only stores commands, and
 * Execute must be called to begin a run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace net.dorrino.scenehandler
{
    public class CommandQueue<TSceneController> : IDisposable
        where TSceneController : ISceneController
    {
        /// <summary>
        /// True from the first command of a run until the queue empties; it decides whether Add
        /// puts a command in the queue or in the waiting line.
        /// </summary>
        private bool _executing = false;
        private bool _disposed;

        private List<ICommand> _queue;
        private List<ICommand> _waitingLine;
        private CancellationTokenSource _cancellationTokenSource;

        public CommandQueue()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            _cancellationTokenSource.Token.ThrowIfCancellationRequested();
            _waitingLine = new List<ICommand>();
            _queue = new List<ICommand>();
        }

        public async void Execute()
        {
            // Each run keeps the token it started with, so a Cancel stops this run but not later ones.
            var cancellationToken = _cancellationTokenSource.Token;
            while (_queue.Count > 0)
            {
                cancellationToken.ThrowIfCancellationRequested();
                _executing = true;
                var command = _queue[0];
                // The command is removed before it runs, so one that throws is not retried by the
                // next run.
                _queue.RemoveAt(0);
                switch (command)
                {
                    case ISyncCommand syncCommand:
                        syncCommand.Execute();
                        break;
                    case IAsyncCommand asyncCommand:
                        await asyncCommand.Execute(cancellationToken);
                        break;
                    default:
                        Debug.Log(
                            $"Command {command.GetType()} executed is either missing or not inherit from ASyncCommand or AAsyncCommand");
                        break;
                }
            }

            _executing = false;

            //move waiting to queue
            if (_waitingLine.Count > 0)
            {
                // Example: A runs, B is added during A and waits; when the queue empties, B moves
                // over and a new Execute runs it, without this run awaiting it.
                _queue.AddRange(_waitingLine);
                _waitingLine.Clear();
                Execute();
            }
        }

        public CommandQueue<TSceneController> Add(ICommand command)
        {
            if (_disposed)
            {
                return this;
            }
            
            // While a run goes on, new commands go to the waiting line and start after it.
            if (!_executing && !_cancellationTokenSource.IsCancellationRequested)
            {
                Debug.Log($"adding {command} to queue");
                _queue.Add(command);
            }
            else
            {
                Debug.Log($"adding {command} to waiting line");
                _waitingLine.Add(command);
            }

            return this;
        }

        public void Dispose()
        {
            _queue.Clear();
            _waitingLine.Clear();
            // After this, Add ignores commands, and a run in progress stops at its next
            // cancellation check or cancellable await.
            _cancellationTokenSource.Cancel();
            _executing = false;
            _disposed = true;
        }

        /// <summary>
        /// Stops the current run. Unlike Dispose, keeps queued commands and still accepts and runs
        /// new ones, with a fresh token.
        /// </summary>
        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            _executing = false;
        }
    }
}
