// Stand-in for UnityEngine.Timeline: tracks that hold clips and build a mixer playable with one
// input per clip. No editor and no director.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        None = 0,
        Looping = 1,
        Extrapolation = 2,
        ClipIn = 4,
        SpeedMultiplier = 8,
        Blending = 16,
        All = ~None
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public class TimelineClip
    {
        public Object asset { get; set; }
        public double start { get; set; }
        public double duration { get; set; } = 5d;
        public double end => start + duration;
        public string displayName { get; set; }
    }

    public abstract class TrackAsset : PlayableAsset
    {
        private readonly List<TimelineClip> _clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() => _clips;

        /// <summary>A clip holding a new T, placed after the track's last clip.</summary>
        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            var clip = new TimelineClip
            {
                asset = CreateInstance<T>(),
                start = _clips.Count > 0 ? _clips[_clips.Count - 1].end : 0d,
                displayName = typeof(T).Name
            };
            _clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return Playable.Create(graph, inputCount);
        }

        /// <summary>The mixer first, then each clip's playable connected to its input.</summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var mixer = CreateTrackMixer(graph, owner, _clips.Count);
            for (var i = 0; i < _clips.Count; i++)
            {
                if (_clips[i].asset is PlayableAsset asset)
                {
                    graph.Connect(asset.CreatePlayable(graph, owner), 0, mixer, i);
                }
            }

            return mixer;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
            color = new Color(r, g, b);
        }

        public Color color { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
            inspectedType = clipClass;
        }

        public Type inspectedType { get; }
    }
}
