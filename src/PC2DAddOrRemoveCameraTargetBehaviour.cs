/*
 * Per-clip data for a timeline clip that adds or removes a camera target, with the clip itself
 * kept so its start time can be read.
 */
using System;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

[Serializable]
public class PC2DAddOrRemoveCameraTargetBehaviour : PlayableBehaviour {
	public Transform cameraTarget;
	public PC2DAddOrRemoveCameraTarget action;

	public TimelineClip ClipReference {
		get;
		set;
	}

	public float ClipStartTime {
		get { return (float)ClipReference.start; }
	}

	public override void OnGraphStart(Playable playable) {
		// ClipReference must already be set when the graph starts, or this throws; the clip asset
		// copies it in when it builds the playable.
		ClipReference.displayName = action == PC2DAddOrRemoveCameraTarget.Add ? "Add Camera Target" : "Remove Camera Target";
		base.OnGraphStart(playable);
	}
}
