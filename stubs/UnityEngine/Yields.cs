// Stand-in for UnityEngine's AsyncOperation family and yield instructions. Engine completes them:
// operations on the next frame, WaitUntil and WaitForSecondsRealtime checked once a frame,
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
        private readonly List<Action> _continuations = new List<Action>();

        public bool isDone { get; private set; }

        public float progress => isDone ? 1f : 0f;

        internal virtual void Complete()
        {
            isDone = true;
            _continuations.ForEach(Engine.Enqueue);
            _continuations.Clear();
        }

        /// <summary>The continuation resumes through Engine's queue once the operation is done.</summary>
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

        internal override void Complete()
        {
            asset = _result;
            base.Complete();
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly double _until;

        public WaitForSecondsRealtime(float time)
        {
            _until = Engine.Realtime + time;
        }

        // The tolerance absorbs float steps: 60 steps of 1/60 make one second.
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
