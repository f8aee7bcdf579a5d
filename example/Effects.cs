using System;
using System.Linq;
using System.Text;
using BrateLor.ParticleSystems.Demos;
using net.dorrino.stacksmash;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Example
{
    /// <summary>
    /// Unity's part for the two pieces that a designer puts on a timeline or an object rather than
    /// in a scene: the camera-target track and the looping particle manager.
    /// </summary>
    public static class Effects
    {
        /// <summary>
        /// A camera-target track on the Game scene's camera that adds a new target at 1 s and
        /// removes it at 2 s, played in steps of 0.5 s up to 3 s: a line a step.
        /// </summary>
        public static string Timeline()
        {
            var target = new GameObject("TimelineTarget").transform;
            var director = new GameObject("TimelineDirector");
            var track = ScriptableObject.CreateInstance<PC2DAddOrRemoveCameraTargetTrack>();
            var clips = new[]
            {
                AddClip(track, 1, PC2DAddOrRemoveCameraTarget.Add, target),
                AddClip(track, 2, PC2DAddOrRemoveCameraTarget.Remove, target)
            };
            var graph = PlayableGraph.Create();
            var mixer = track.CreateTrackMixer(graph, director, clips.Length);
            for (var i = 0; i < clips.Length; i++)
            {
                graph.Connect(((PlayableAsset) clips[i].asset).CreatePlayable(graph, director), 0, mixer, i);
            }

            graph.Play();
            var camera = GameSceneController.Get.SceneView.Cam;
            var text = new StringBuilder();
            for (var step = 1; step <= 6; step++)
            {
                graph.Evaluate(0.5f);
                var targets = camera.CameraTargets.Count(t => t.TargetTransform == target);
                text.AppendLine(FormattableString.Invariant($"timeline {step * 0.5f:0.0} s: {targets} targets"));
            }

            return text.ToString();
        }

        private static TimelineClip AddClip(TrackAsset track, double start, PC2DAddOrRemoveCameraTarget action,
            Transform target)
        {
            var clip = track.CreateClip<PC2DAddOrRemoveCameraTargetClip>();
            clip.start = start;
            var asset = (PC2DAddOrRemoveCameraTargetClip) clip.asset;
            asset.template.action = action;
            asset.cameraTarget = new ExposedReference<Transform> { defaultValue = target };
            return clip;
        }

        /// <summary>
        /// Three looping effects under a LoopingParticleSystemsManager: the one shown, after Next,
        /// after Previous twice, and the count once its two systems have 120 and 30 particles.
        /// </summary>
        public static string Particles()
        {
            var manager = new GameObject("Particles");
            for (var i = 0; i < 3; i++)
            {
                var effect = new GameObject($"Effect{i}", typeof(ParticleSystem));
                new GameObject("Sparks", typeof(ParticleSystem)).transform.SetParent(effect.transform);
                effect.transform.SetParent(manager.transform);
            }

            var looping = manager.AddComponent<LoopingParticleSystemsManager>();
            Host.RunFrame();
            string Shown() => string.Join(", ", manager.transform.Cast<Transform>()
                .Where(effect => effect.gameObject.activeSelf)
                .Select(effect => effect.name));

            var text = new StringBuilder();
            text.AppendLine($"particles shown: {Shown()}");
            looping.Next();
            text.AppendLine($"particles after Next: {Shown()}");
            looping.Previous();
            looping.Previous();
            text.AppendLine($"particles after Previous twice: {Shown()}");
            var systems = manager.transform.Cast<Transform>().First(effect => effect.gameObject.activeSelf)
                .GetComponentsInChildren<ParticleSystem>();
            systems[0].Emit(120);
            systems[1].Emit(30);
            text.AppendLine($"particles count: {looping.GetParticleCount()}");
            return text.ToString();
        }
    }
}
