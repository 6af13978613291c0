/*
 * Sits on a child of a Character and receives that model's animation events. Gameplay events,
 * effects and sounds are forwarded to the parent character, the effect player and Sound. Camera
 * events are not used as animation events. PendingCameraEvents reads their times from a
 * CharacterAnimation and schedules one delayed coroutine per camera event, which later runs
 * OnCameraEventInternal. Camera work happens only while this character is the camera's view
 * target. StopAllPendingCameraEvents cancels whatever is still waiting.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using FB;

namespace FB
{
	public class AnimEventHandler : MonoBehaviour
	{
		private Character character;

		void Awake()
		{
			// Requires the parent object to carry a Character; every handler below uses this
			// reference.
			character = transform.parent.GetComponent<Character>();
		}

		private static Dictionary<string,int> bey;

		void NewEvent()
		{
		}

		void OnAnimEvent(string evt)
		{
			character.OnAnimEvent(evt);
		}

		public bool IsCamViewTarget(Character _character)
		{
			return Singleton<CameraManager>.Instance.ViewTarget == _character;
		}

		void OnAnimEffect(string evt)
		{
	        switch (evt)
	        {
	            case "dunk" :
	                if (IsCamViewTarget(character))
	                {
	                    Singleton<CameraManager>.Instance.ShakeCamera();
	                }
	                break;
	            case "dunkTwohand" :
	                if (IsCamViewTarget(character))
	                {
	                    Singleton<CameraManager>.Instance.ShakeCamera();
	                }
	                break;
	        }

	        character.effect.Play(evt);
		}

	    public void PendingCameraEvents(CharacterAnimation currentAnimation)
	    {
	        // using coroutine to execute this.OnCameraEventInternal instead of AnimationEvent.
	        // the method this.OnCameraEventInternal is called by Coroutine: this.DelayedCameraEvent,
	        // the coroutine: this.DelayedCameraEvent is called by this method.

	        if (currentAnimation == null) return;

	        // Characters the camera is not following schedule nothing at all.
	        if (!IsCamViewTarget(character))
	        {
	            return;
	        }

	        const string moveEvtName = "move";
	        const string zoomInName = "zoomIn";
	        const string zoomInThreePointName = "zoomInThreePoint";
	        const string zoomOutName = "zoomOut";
	        const string zoomOutNogoalName = "zoomOutNoGoal";
	        const string elevateDownName = "elevateDown";
	        const string elevateUpName = "elevateUp";

	        const string fadeInName = "fadeIn";
	        const string fadeOutName = "fadeOut";

	        // Only names in this list are ever scheduled, so a new camera event must be added both
	        // here and to the switch in OnCameraEventInternal.
	        string[] arr = new string[]
	        {
	            moveEvtName,
	            zoomInName,
	            zoomInThreePointName,

	            // fade, zoom out, elevate up.
	            zoomOutName,
	            zoomOutNogoalName,
	            elevateDownName,
	            elevateUpName,

	            // brightness
	            fadeInName,
	            fadeOutName
	        };

	        foreach (string enventName in arr)
	        {
	            // Each name is looked up once per call, so at most one coroutine is started per
	            // name.
	            CharacterAnimation.Event evt = currentAnimation.FindEvent(enventName);

	            if (evt != null)
	            {
	                // The event's time is used as the delay from this call, so it lines up with
	                // the animation only if this is called when the animation starts.
	                StartCoroutine(DelayedCameraEvent(evt.name, evt.time));
	            }
	        }
	    }

	    public void StopAllPendingCameraEvents()
	    {
	        // Stops every coroutine on this component; in the code here, those are only the
	        // delayed camera events.
	        StopAllCoroutines();
	    }

	    IEnumerator DelayedCameraEvent(string eventName, float delay)
	    {
	        yield return new WaitForSeconds(delay);

	        OnCameraEventInternal(eventName);
	    }

	    void OnCameraEventInternal(string eventName)
	    {
	        // Checked again because the view target may have changed while the event was waiting.
	        if (!IsCamViewTarget(character))
	        {
	            return;
	        }

	        switch (eventName)
	        {
	            case "move":
	                
	                // "move" sets focus and then starts zoom-in, elevate-down and tracking
	                // together.
	                ArcadeTargetInfo.cameraMovement.hasFocus = true;
	                ArcadeTargetInfo.cameraMovement.StartZoomIn();
	                ArcadeTargetInfo.cameraMovement.StartElevateDown();
	                ArcadeTargetInfo.cameraMovement.StartTracking();
	                break;

	            case "zoomIn":
	                ArcadeTargetInfo.cameraMovement.StartZoomFocus();
	                ArcadeTargetInfo.cameraMovement.StartZoomIn();
	                break;

	            case "zoomInThreePoint":
	        
	                // Zooms in only when the character is outside the three-point line.
	                if (!Singleton<Stage>.Instance.IsInsideThreePointLine(character.position))
	                {
	                    ArcadeTargetInfo.cameraMovement.StartZoomIn();
	                }
	                break;

	            case "zoomOut":
	                ArcadeTargetInfo.cameraMovement.StartZoomOut();
	                break;

	            case "zoomOutNoGoal":
	                // The zoom-out is skipped only when all three hold: main mode, the ball has
	                // gone in, and the game is in its GoalIn behaviour.
	                if(GameModeHelper.isNotMainMode || !Singleton<Ball>.Instance.state.goalIn || Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.GoalIn){
	                    ArcadeTargetInfo.cameraMovement.StartZoomOut();
	                }
	                break;
	                
	            case "elevateDown":
	                ArcadeTargetInfo.cameraMovement.StartElevateDown();
	                break;

	            case "elevateUp":
	                ArcadeTargetInfo.cameraMovement.StartElevateUp();
	                break;

	            case "fadeIn":
	                ArcadeTargetInfo.cameraMovement.StartFadeIn();
	                break;

	            case "fadeOut":
	                ArcadeTargetInfo.cameraMovement.StartFadeOut();
	                break;
	        }
	    }

	    void OnCameraEvent(string evt)
	    {
	    }

		void OnAnimSound(string clip)
		{
			// The sound plays first, and then the character is told of the clip.
			Sound.Play(clip,character);
	        character.OnAnimSound(clip);
	    }

	    void OnBallAnimSound(string clip)
		{
	        // Ball sounds come only from the ball owner's animation and play through the ball's
	        // own audio source.
	        if (Singleton<Ball>.Instance.IsOwner(character.charID)){
	    		Sound.Play(clip, Singleton<Ball>.Instance.audioSource);
	        }
	    }
	}
}
