// Stand-in for the AsyncAwaitUtil package the Unity project imported: makes Unity's async
// operations and yield instructions awaitable. Continuations resume through Engine's queue, on the
// thread that runs Engine.Frame().
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;

public static class Awaiters
{
    /// <summary>
    /// Done at once when done, else once done turns true (checked once a frame) or after that many
    /// seconds of (simulated) real time, whichever comes first.
    /// </summary>
    public static Task WaitTimeout(Func<bool> done, float seconds)
    {
        if (done())
        {
            return Task.CompletedTask;
        }

        var source = new TaskCompletionSource<bool>();
        var timeout = new WaitForSecondsRealtime(seconds);
        Engine.AddWait(new WaitUntil(() => done() || !timeout.keepWaiting), () => source.TrySetResult(true));
        return source.Task;
    }
}

public static class AwaitExtensions
{
    /// <summary>A null operation (an unknown scene) counts as done.</summary>
    public static EngineAwaiter GetAwaiter(this AsyncOperation operation) =>
        new EngineAwaiter(() => operation == null || operation.isDone, operation == null ? null : operation.WhenDone);

    public static EngineAwaiter GetAwaiter(this WaitForEndOfFrame instruction) =>
        new EngineAwaiter(null, Engine.AddEndOfFrame);

    /// <summary>WaitUntil and WaitForSecondsRealtime: checked once a frame, from the next frame on.</summary>
    public static EngineAwaiter GetAwaiter(this CustomYieldInstruction instruction) =>
        new EngineAwaiter(null, then => Engine.AddWait(instruction, then));
}

public readonly struct EngineAwaiter : INotifyCompletion
{
    private readonly Func<bool> _isCompleted;
    private readonly Action<Action> _register;

    internal EngineAwaiter(Func<bool> isCompleted, Action<Action> register)
    {
        _isCompleted = isCompleted;
        _register = register;
    }

    public bool IsCompleted => _isCompleted != null && _isCompleted();

    public void OnCompleted(Action continuation)
    {
        if (_register == null)
        {
            continuation();
        }
        else
        {
            _register(continuation);
        }
    }

    public void GetResult()
    {
    }
}
