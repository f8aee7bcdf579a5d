using System.Collections.Generic;
using System.Linq;
using BrateLor.ParticleSystems.Demos;
using Com.LuisPedroFonseca.ProCamera2D;
using net.dorrino.stacksmash;
using StackSmash.Example;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Xunit;

namespace StackSmash.Tests
{
    public class EffectsTests : GameTest
    {
        public EffectsTests()
        {
            Engine.Reset();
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

        [Fact]
        public void TheCameraTargetTrackAddsAndRemovesTheTargetWhenTheTimelinePassesEachClip()
        {
            var camera = new GameObject("Camera", typeof(Camera)).AddComponent<ProCamera2D>();
            var target = new GameObject("Target").transform;
            var director = new GameObject("Director");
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
            Assert.Equal(new[] { "Add Camera Target", "Remove Camera Target" }, clips.Select(c => c.displayName));

            var targets = new List<int>();
            for (var step = 0; step < 30; step++)
            {
                graph.Evaluate(0.1f);
                targets.Add(camera.CameraTargets.Count(t => t.TargetTransform == target));
            }

            Assert.All(targets.Take(9), count => Assert.Equal(0, count));
            Assert.All(targets.Skip(10).Take(9), count => Assert.Equal(1, count));
            Assert.All(targets.Skip(20), count => Assert.Equal(0, count));
        }

        [Fact]
        public void TheParticleManagerShowsOneEffectAtATimeAndCountsItsParticles()
        {
            var manager = new GameObject("Manager");
            var effects = Enumerable.Range(0, 3).Select(i =>
            {
                var effect = new GameObject($"Effect{i}", typeof(ParticleSystem));
                new GameObject("Sparks", typeof(ParticleSystem)).transform.SetParent(effect.transform);
                effect.transform.SetParent(manager.transform);
                return effect;
            }).ToArray();
            var looping = manager.AddComponent<LoopingParticleSystemsManager>();
            Engine.Frame();

            bool[] Shown() => effects.Select(effect => effect.activeSelf).ToArray();
            Assert.Equal(new[] { true, false, false }, Shown());
            looping.Next();
            Assert.Equal(new[] { false, true, false }, Shown());
            looping.Previous();
            looping.Previous();
            Assert.Equal(new[] { false, false, true }, Shown());

            var systems = effects[2].GetComponentsInChildren<ParticleSystem>();
            systems[0].Emit(120);
            systems[1].Emit(30);
            Assert.Equal(150, looping.GetParticleCount());
        }

        [Fact]
        public void TheLoaderLabelReadsThePercentageTheBarShowsAndStaysInsideIt()
        {
            var loader = new GameObject("Loader").AddComponent<Loader>();
            loader.Bar = new GameObject("Bar", typeof(Image)).GetComponent<Image>();
            loader.Bar.GetComponent<RectTransform>().sizeDelta = new Vector2(400f, 40f);
            loader.Label = new GameObject("Label", typeof(Text)).GetComponent<Text>();
            loader.Label.GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 40f);
            var spinner = new GameObject("Spinner").AddComponent<Spinner>();

            Host.RunFor(3.5f);
            Assert.Equal($"{loader.Bar.fillAmount * 100:0}%", loader.Label.text);
            Assert.Equal("35%", loader.Label.text);
            Assert.Equal(loader.Bar.fillAmount * 400f, loader.Label.transform.position.x, 3);
            Assert.NotEqual(Quaternion.identity, spinner.transform.rotation);

            Host.RunFor(6.3f);
            Assert.Equal(360f, loader.Label.transform.position.x, 3);
        }

        [Fact]
        public void AFadeJumpsToItsColourIgnoresCallsMeanwhileAndReturnsExactly()
        {
            var cameraUtil = new GameObject("Camera").AddComponent<CameraUtil>();
            var start = new Color(0.2f, 0.3f, 0.4f);
            cameraUtil.GetComponent<Camera>().backgroundColor = start;

            cameraUtil.FadeCamColor(Color.white, 0.8f);
            cameraUtil.FadeCamColor(Color.black, 0.8f);
            Assert.Equal(Color.white, cameraUtil.GetComponent<Camera>().backgroundColor);

            Host.Settle();
            Assert.Equal(start, cameraUtil.GetComponent<Camera>().backgroundColor);
        }
    }
}
