using JetBrains.Annotations;
using System;

namespace net.dorrino.scenehandler
{
    /// <summary>
    /// Wraps a delegate as a synchronous command, so plain code can take its turn in order among
    /// queued commands.
    /// </summary>
    public class ActionCommand : ASyncCommand
    {
        private readonly Action _action;
        
        public ActionCommand([NotNull] Action action)
        {
            _action = action;
        }

        public override void Execute()
        {
            _action();
        }
    }
}
