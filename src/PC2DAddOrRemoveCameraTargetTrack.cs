/*
 * Timeline track holding camera-target clips. Before building its mixer, it stores each clip on
 * its asset so behaviours can read the start time and rename the clip.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

[TrackColor(1f, 0f, 0.3403339f)]
[TrackClipType(typeof(PC2DAddOrRemoveCameraTargetClip))]
public class PC2DAddOrRemoveCameraTargetTrack : TrackAsset {
    public override Playable CreateTrackMixer (PlayableGraph graph, GameObject go, int inputCount) {
		foreach (TimelineClip clip in GetClips()) {
			PC2DAddOrRemoveCameraTargetClip asset = clip.asset as PC2DAddOrRemoveCameraTargetClip;
			if (asset != null) {
				asset.ClipReference = clip;
			}
		}
        return ScriptPlayable<PC2DAddOrRemoveCameraTargetMixerBehaviour>.Create (graph, inputCount);
    }
}
