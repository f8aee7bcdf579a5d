// Stand-in for UnityEngine.Playables: a small playable graph (nodes with inputs and a time) with
// script behaviours, enough to drive timeline tracks from a test. No animation or audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct PropertyName : IEquatable<PropertyName>
    {
        private readonly string _name;

        public PropertyName(string name)
        {
            _name = name ?? "";
        }

        public static implicit operator PropertyName(string name) => new PropertyName(name);
        public static bool operator ==(PropertyName a, PropertyName b) => a.Equals(b);
        public static bool operator !=(PropertyName a, PropertyName b) => !a.Equals(b);
        public bool Equals(PropertyName other) => (_name ?? "") == (other._name ?? "");
        public override bool Equals(object other) => other is PropertyName p && Equals(p);
        public override int GetHashCode() => (_name ?? "").GetHashCode();
        public override string ToString() => _name ?? "";
    }

    public interface IExposedPropertyTable
    {
        void SetReferenceValue(PropertyName id, Object value);
        Object GetReferenceValue(PropertyName id, out bool idValid);
        void ClearReferenceValue(PropertyName id);
    }

    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;

        /// <summary>The table's binding for the name, else the default value.</summary>
        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                var value = resolver.GetReferenceValue(exposedName, out var valid);
                if (valid)
                {
                    return value as T;
                }
            }

            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    internal sealed class GraphData : IExposedPropertyTable
    {
        public readonly List<PlayableData> Playables = new List<PlayableData>();
        public readonly Dictionary<PropertyName, Object> Bindings = new Dictionary<PropertyName, Object>();
        public IExposedPropertyTable Resolver;

        public void SetReferenceValue(PropertyName id, Object value) => Bindings[id] = value;

        public Object GetReferenceValue(PropertyName id, out bool idValid) => (idValid = Bindings.TryGetValue(id, out var value)) ? value : null;

        public void ClearReferenceValue(PropertyName id) => Bindings.Remove(id);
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
        public float deltaTime { get; internal set; }
    }

    public struct PlayableGraph
    {
        internal GraphData _data;

        public static PlayableGraph Create() => new PlayableGraph { _data = new GraphData() };

        public static PlayableGraph Create(string name) => Create();

        public bool IsValid() => _data != null;

        /// <summary>The index-th playable without a connected output, in creation order.</summary>
        public Playable GetRootPlayable(int index)
        {
            foreach (var playable in _data.Playables)
            {
                if (!playable.HasOutput && index-- == 0)
                {
                    return new Playable(playable);
                }
            }

            return Playable.Null;
        }

        public int GetRootPlayableCount() => _data.Playables.FindAll(p => !p.HasOutput).Count;

        /// <summary>The graph's own table unless SetResolver gave another.</summary>
        public IExposedPropertyTable GetResolver() => _data.Resolver ?? _data;

        public void SetResolver(IExposedPropertyTable resolver) => _data.Resolver = resolver;

        public bool Connect(Playable source, int sourceOutputPort, Playable destination, int destinationInputPort)
        {
            if (source.IsNull() || destination.IsNull())
            {
                return false;
            }

            var inputs = destination._data.Inputs;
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
            foreach (var playable in _data.Playables.ToArray())
            {
                playable.Behaviour?.OnGraphStart(new Playable(playable));
            }
        }

        /// <summary>Moves each root's time on and calls ProcessFrame from the roots down.</summary>
        public void Evaluate(float deltaTime = 0f)
        {
            var visited = new HashSet<PlayableData>();
            foreach (var playable in _data.Playables.ToArray())
            {
                if (!playable.HasOutput)
                {
                    playable.Time += deltaTime;
                    Process(playable, deltaTime, visited);
                }
            }
        }

        private static void Process(PlayableData playable, float deltaTime, HashSet<PlayableData> visited)
        {
            if (playable == null || !visited.Add(playable))
            {
                return;
            }

            playable.Behaviour?.ProcessFrame(new Playable(playable), new FrameData { deltaTime = deltaTime }, null);
            foreach (var input in playable.Inputs)
            {
                Process(input, deltaTime, visited);
            }
        }

        public void Destroy()
        {
            _data?.Playables.Clear();
        }

        internal PlayableData Add(PlayableBehaviour behaviour, int inputCount)
        {
            var playable = new PlayableData { Graph = _data, Behaviour = behaviour };
            for (var i = 0; i < inputCount; i++)
            {
                playable.Inputs.Add(null);
            }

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

        public bool IsNull() => _data == null;

        public bool IsValid() => _data != null;

        public int GetInputCount() => _data.Inputs.Count;

        public Playable GetInput(int inputPort) => inputPort < _data.Inputs.Count ? new Playable(_data.Inputs[inputPort]) : Null;

        public PlayableGraph GetGraph() => new PlayableGraph { _data = _data.Graph };

        public double GetTime() => _data.Time;

        public void SetTime(double value) => _data.Time = value;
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
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            var behaviour = template == null ? new T() : (T)template.Copy();
            return new ScriptPlayable<T>(graph.Add(behaviour, inputCount));
        }

        public T GetBehaviour() => (T)_data?.Behaviour;

        public int GetInputCount() => ((Playable)this).GetInputCount();

        public Playable GetInput(int inputPort) => ((Playable)this).GetInput(inputPort);

        public PlayableGraph GetGraph() => ((Playable)this).GetGraph();

        public double GetTime() => ((Playable)this).GetTime();

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable._data);

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (playable._data != null && !(playable._data.Behaviour is T))
            {
                throw new InvalidCastException($"Can't cast the playable to ScriptPlayable<{typeof(T).Name}>.");
            }

            return new ScriptPlayable<T>(playable._data);
        }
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
