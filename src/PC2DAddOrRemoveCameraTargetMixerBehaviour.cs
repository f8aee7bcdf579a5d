/*
 * Runs each clip's add or remove action once, on the frame where timeline time passes the clip's
 * start, and only in play mode.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

public class PC2DAddOrRemoveCameraTargetMixerBehaviour : PlayableBehaviour {
	/// <summary>
	/// Root time seen on the previous frame; a clip fires when its start lies in the range from
	/// this value up to, but not including, the current time.
	/// </summary>
	float _currentTime = 0;

    public override void ProcessFrame (Playable playable, FrameData info, object playerData) {
        int inputCount = playable.GetInputCount();
		Playable root = playable.GetGraph().GetRootPlayable(0);
		float rootTime = (float)root.GetTime();

        for (int i = 0; i < inputCount; i++) {
            ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour> inputPlayable = (ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>)playable.GetInput(i);
            PC2DAddOrRemoveCameraTargetBehaviour input = inputPlayable.GetBehaviour ();

			// Example: start 2.0, last frame 1.98, this frame 2.01 fires; on the next frame 2.01 >
			// 2.0, so it does not fire again. Scrubbing back before the start and forward again
			// fires it again.
			if(Application.isPlaying && _currentTime <= input.ClipStartTime && rootTime > input.ClipStartTime) {
				if(input.action == PC2DAddOrRemoveCameraTarget.Add) {
					ProCamera2D.Instance.AddCameraTarget(input.cameraTarget);
					
				} else {
					ProCamera2D.Instance.RemoveCameraTarget(input.cameraTarget);
				}
			}

        }

		_currentTime = rootTime;
    }
}
