/*
 * Tests the visual helpers one at a time: a timeline track that adds and removes a camera target,
 * the particle manager stepping through effects, a Loader bar and label beside a Spinner, and
 * CameraUtil's colour fade. The constructor adds an Engine.Reset after GameTest's setup, so the
 * tests that build their own objects without Boot start from a reset engine.
 */
using net.dorrino.stacksmash;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EffectsTests : GameTest
    {
        public EffectsTests()
        {
            Engine.Reset();
        }

        [Fact]
        public void TheCameraTargetTrackAddsAndRemovesTheTargetWhenTheTimelinePassesEachClip()
        {
            Boot();

            // Samples come every half second, and the target is expected only in the 1.5 s and 2.0
            // s samples.
            Assert.StartsWith("timeline 0.5 s: 0 targets\ntimeline 1.0 s: 0 targets\ntimeline 1.5 s: 1 targets\n" +
                              "timeline 2.0 s: 1 targets\ntimeline 2.5 s: 0 targets\ntimeline 3.0 s: 0 targets\n",
                Play("timeline").Replace("\r", ""));
        }

        [Fact]
        public void TheParticleManagerShowsOneEffectAtATimeAndCountsItsParticles()
        {
            Assert.StartsWith("particles shown: Effect0\nparticles after Next: Effect1\n" +
                              "particles after Previous twice: Effect2\nparticles count: 150\n",
                Play("particles").Replace("\r", ""));
        }

        [Fact]
        public void TheLoaderLabelReadsThePercentageTheBarShowsAndFollowsItsFillEdgeInsideIt()
        {
            var loader = new GameObject("Loader").AddComponent<Loader>();
            loader.Bar = new GameObject("Bar", typeof(Image)).GetComponent<Image>();
            loader.Bar.GetComponent<RectTransform>().sizeDelta = new Vector2(400f, 40f);
            // The bar spans -100 to 300.
            loader.Bar.transform.position = new Vector3(100f, 0f, 0f);
            loader.Label = new GameObject("Label", typeof(Text)).GetComponent<Text>();
            loader.Label.GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 40f);
            var spinner = new GameObject("Spinner").AddComponent<Spinner>();

            Host.RunFor(3.5f);
            Assert.Equal($"{loader.Bar.fillAmount * 100:0}%", loader.Label.text);
            // The test expects 10% per second: after 3.5 s the fill is 0.35, so the label sits at
            // -100 + 0.35 × 400 = 40.
            Assert.Equal("35%", loader.Label.text);
            Assert.Equal(-100f + loader.Bar.fillAmount * 400f, loader.Label.transform.position.x, 3);
            Assert.NotEqual(Quaternion.identity, spinner.transform.rotation);

            Host.RunFor(6.3f);
            // By 9.8 s the fill edge is past 292, but the 80-wide label stops at 300 - 40 = 260,
            // which keeps it inside the bar.
            Assert.Equal(260f, loader.Label.transform.position.x, 3);
        }

        [Fact]
        public void AFadeJumpsToItsColourIgnoresCallsMeanwhileAndReturnsExactly()
        {
            var cameraUtil = new GameObject("Camera").AddComponent<CameraUtil>();
            var start = new Color(0.2f, 0.3f, 0.4f);
            cameraUtil.GetComponent<Camera>().backgroundColor = start;

            cameraUtil.FadeCamColor(Color.white, 0.8f);
            cameraUtil.FadeCamColor(Color.black, 0.8f);
            // The first call jumps to white at once, and the second, made while the fade runs, is
            // ignored.
            Assert.Equal(Color.white, cameraUtil.GetComponent<Camera>().backgroundColor);

            Host.Settle();
            // Assert.Equal goes through Color.Equals, which compares channels exactly rather than
            // with the tolerance of ==.
            Assert.Equal(start, cameraUtil.GetComponent<Camera>().backgroundColor);
        }
    }
}
