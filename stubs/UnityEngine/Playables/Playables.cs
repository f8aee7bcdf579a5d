// Stand-in for UnityEngine.Playables: a small playable graph (nodes with inputs and a time) running
// script behaviours, enough to drive timeline tracks from a test. No animation, audio or director.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A graph is a list of nodes linked through their Inputs; Play and Evaluate walk that list,
    /// and only nodes without an output carry time.
    /// </summary>
    public interface IExposedPropertyTable
    {
        void SetReferenceValue(string id, Object value);
        Object GetReferenceValue(string id, out bool idValid);
    }

    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public Object defaultValue;

        /// <summary>The table's binding for the name, else the default value.</summary>
        public T Resolve(IExposedPropertyTable resolver)
        {
            var value = resolver?.GetReferenceValue(exposedName ?? "", out _);
            return (value ?? defaultValue) as T;
        }
    }
}

namespace UnityEngine.Playables
{
    internal sealed class GraphData : IExposedPropertyTable
    {
        public readonly List<PlayableData> Playables = new List<PlayableData>();
        private readonly Dictionary<string, Object> _bindings = new Dictionary<string, Object>();

        public void SetReferenceValue(string id, Object value) => _bindings[id] = value;

        public Object GetReferenceValue(string id, out bool idValid) => (idValid = _bindings.TryGetValue(id, out var value)) ? value : null;
    }

    internal sealed class PlayableData
    {
        public GraphData Graph;
        public PlayableBehaviour Behaviour;
        public List<PlayableData> Inputs = new List<PlayableData>();
        public bool HasOutput;
        public double Time;
    }

    public struct FrameData
    {
    }

    public struct PlayableGraph
    {
        internal GraphData _data;

        public static PlayableGraph Create() => new PlayableGraph { _data = new GraphData() };

        /// <summary>The index-th playable without a connected output, in creation order.</summary>
        public Playable GetRootPlayable(int index) => new Playable(_data.Playables.FindAll(p => !p.HasOutput)[index]);

        public IExposedPropertyTable GetResolver() => _data;

        public bool Connect(Playable source, int sourceOutputPort, Playable destination, int destinationInputPort)
        {
            var inputs = destination._data.Inputs;
            // Missing ports are added as nulls; Unity needs the port to exist on the destination.
            while (inputs.Count <= destinationInputPort)
            {
                inputs.Add(null);
            }

            inputs[destinationInputPort] = source._data;
            source._data.HasOutput = true;
            return true;
        }

        /// <summary>Calls OnGraphStart on every behaviour of the graph.</summary>
        public void Play()
        {
            // Only OnGraphStart runs; Unity also calls OnBehaviourPlay when a graph plays.
            foreach (var playable in _data.Playables.ToArray())
            {
                playable.Behaviour?.OnGraphStart(new Playable(playable));
            }
        }

        /// <summary>Moves each root's time on, then calls ProcessFrame on it and, below it, its inputs.</summary>
        public void Evaluate(float deltaTime = 0f)
        {
            // Only roots gain time, so inputs keep 0, and no PrepareFrame runs; Unity advances
            // connected playables and prepares them first.
            foreach (var playable in _data.Playables.FindAll(p => !p.HasOutput))
            {
                playable.Time += deltaTime;
                Process(playable);
            }
        }

        private static void Process(PlayableData playable)
        {
            if (playable != null)
            {
                // FrameData is empty and playerData null, where Unity passes delta time, weight
                // and the bound object.
                playable.Behaviour?.ProcessFrame(new Playable(playable), new FrameData(), null);
                playable.Inputs.ForEach(Process);
            }
        }

        internal PlayableData Add(PlayableBehaviour behaviour, int inputCount)
        {
            var playable = new PlayableData { Graph = _data, Behaviour = behaviour };
            playable.Inputs.AddRange(new PlayableData[inputCount]);
            _data.Playables.Add(playable);
            return playable;
        }
    }

    public struct Playable
    {
        internal readonly PlayableData _data;

        internal Playable(PlayableData data)
        {
            _data = data;
        }

        public static Playable Null => default;

        public static Playable Create(PlayableGraph graph, int inputCount = 0) => new Playable(graph.Add(null, inputCount));

        public int GetInputCount() => _data.Inputs.Count;

        public Playable GetInput(int inputPort) => new Playable(_data.Inputs[inputPort]);

        public PlayableGraph GetGraph() => new PlayableGraph { _data = _data.Graph };

        public double GetTime() => _data.Time;

    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        private readonly PlayableData _data;

        private ScriptPlayable(PlayableData data)
        {
            _data = data;
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Create(graph, null, inputCount);

        /// <summary>The behaviour is a field-by-field copy of the template (a new T without one).</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) =>
            new ScriptPlayable<T>(graph.Add(template == null ? new T() : (T)template.Copy(), inputCount));

        public T GetBehaviour() => (T)_data.Behaviour;

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable._data);

        public static explicit operator ScriptPlayable<T>(Playable playable) => new ScriptPlayable<T>(playable._data);
    }

    public class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }

        internal PlayableBehaviour Copy() => (PlayableBehaviour)MemberwiseClone();
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}
