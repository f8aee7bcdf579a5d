/*
 * Timeline clip asset that builds one behaviour per playable by copying a shared template. It then
 * gives the copy this clip's reference and the scene transform resolved through the graph's
 * resolver.
 */
using System;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

[Serializable]
public class PC2DAddOrRemoveCameraTargetClip : PlayableAsset, ITimelineClipAsset {
	public ExposedReference<Transform> cameraTarget;
	public PC2DAddOrRemoveCameraTargetBehaviour template = new PC2DAddOrRemoveCameraTargetBehaviour();
    
	public TimelineClip ClipReference {
		get;
		set;
	}
    
    public ClipCaps clipCaps {
        // None means the clip offers no blending, looping or other clip capabilities.
        get { return ClipCaps.None; }
    }

    public override Playable CreatePlayable (PlayableGraph graph, GameObject owner) {
        var playable = ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>.Create(graph, template);
        PC2DAddOrRemoveCameraTargetBehaviour clone = playable.GetBehaviour();
		clone.ClipReference = this.ClipReference;
		clone.cameraTarget = cameraTarget.Resolve(graph.GetResolver());
        return playable;
    }
}
