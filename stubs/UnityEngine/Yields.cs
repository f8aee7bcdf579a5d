// Stand-in for UnityEngine's AsyncOperation family and yield instructions. Engine completes them:
// operations on a later frame, WaitUntil/WaitForSecondsRealtime checked once a frame,
// WaitForEndOfFrame at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        private List<Action> _continuations = new List<Action>();

        public bool isDone { get; private set; }

        public float progress => isDone ? 1f : 0f;

        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            OnComplete();
            foreach (var continuation in _continuations)
            {
                Engine.Enqueue(continuation);
            }

            _continuations = null;
            var handlers = completed;
            if (handlers != null)
            {
                Engine.Enqueue(() => handlers(this));
            }
        }

        internal virtual void OnComplete()
        {
        }

        /// <summary>Resumes the continuation through Engine's queue once done.</summary>
        internal void WhenDone(Action continuation)
        {
            if (isDone)
            {
                Engine.Enqueue(continuation);
            }
            else
            {
                _continuations.Add(continuation);
            }
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object _result;

        public Object asset { get; private set; }

        internal override void OnComplete() => asset = _result;
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly double _until;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
            _until = Engine.Realtime + time;
        }

        public float waitTime { get; }

        // The tolerance absorbs float steps: 60 steps of 1/60 count as one second.
        public override bool keepWaiting => Engine.Realtime < _until - 1e-6;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => !_predicate();
    }
}
