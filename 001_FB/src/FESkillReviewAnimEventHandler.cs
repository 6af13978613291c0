/*
 * Receives animation events by method name; sound events go to the sound manager, and the other
 * handlers do nothing.
 */
using UnityEngine;

public class FESkillReviewAnimEventHandler : MonoBehaviour
{
    public FESkillReviewSoundManager skillReviewSoundManager;

    void OnAnimEvent(string evt)
    {

    }

    void OnAnimEffect(string evt)
    {

    }

    void OnAnimSound(string clip)
    {
        // No sound plays when no manager is assigned.
        if(skillReviewSoundManager!=null){
            skillReviewSoundManager.Play(clip, true);
        }
    }

    void OnBallAnimSound(string clip)
    {
        skillReviewSoundManager.Play(clip, true);
    }

    void OnCameraEvent(string evt)
    {
        
    }
}
