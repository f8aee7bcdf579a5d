// Stand-in for UnityEngine.Timeline: a track holds clips and builds a mixer playable with one input
// per clip. No editor and no director.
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
        All = 31
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public class TimelineClip
    {
        public Object asset { get; set; }
        public double start { get; set; }
        public string displayName { get; set; }
    }

    public abstract class TrackAsset : PlayableAsset
    {
        private readonly List<TimelineClip> _clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() => _clips;

        /// <summary>A clip (at 0 s until moved) holding a new T.</summary>
        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            var clip = new TimelineClip { asset = CreateInstance<T>(), displayName = typeof(T).Name };
            _clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => Playable.Create(graph, inputCount);

        /// <summary>The mixer first, then each clip's playable connected to the mixer's inputs in order.</summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var mixer = CreateTrackMixer(graph, owner, _clips.Count);
            for (var i = 0; i < _clips.Count; i++)
            {
                graph.Connect(((PlayableAsset)_clips[i].asset).CreatePlayable(graph, owner), 0, mixer, i);
            }

            return mixer;
        }
    }

    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }
}
