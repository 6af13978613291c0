/*
 * Test harness that plays a named clip on the Animator and a particle system at a chosen bone.
 * Awake builds a Bone-indexed lookup of transforms. PlayCharacterAnimation plays the clip and
 * starts a coroutine that waits the clip's length, then cross-fades back to the "Move" state and
 * detaches the particle system.
 */
using System.Collections;
using UnityEngine;

namespace FB
{
    public class EffectTester : MonoBehaviour
    {
        public enum Bone { None, Hand, Head }
        public enum Layer { None, Parent }

        [Header("Character Animation Clip Name")]
        public string							clip;

        [Header("Particle System Option")]
        public	ParticleSystem					particleSystem;
        public	Bone							bone;
        public	Layer							layer;

        private Coroutine						coroutine;
        private Animator						animator;
        /// <summary>
        /// Indexed by (int)Bone, so the enum order and the array slots must stay in step.
        /// </summary>
        private Transform[]						transforms;
        private RuntimeAnimatorController		runtimeAnimatorController;

        private void Awake()
        {
            animator                            = GetComponent<Animator>();
            runtimeAnimatorController           = animator.runtimeAnimatorController;
            transforms                          = new Transform[3];
            transforms[(int)Bone.None]          = transform;
            transforms[(int)Bone.Hand]          = transform.FindChild("Ball_Point");
            transforms[(int)Bone.Head]          = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head/Bip01 HeadNub");
        }

        public void PlayCharacterAnimation()
        {
            // Restarting stops any pending return to Move; Reset then sets coroutine to null, so
            // the check below always starts a new one.
            if (null != coroutine)
            {
                StopCoroutine(coroutine);
            }
            particleSystem.Stop();
            Reset();
            animator.Play(clip, 0);
            if (null == coroutine)
            {
                coroutine                       = StartCoroutine(PlayCoroutine(GetLength()));
            }
        }

        private float GetLength()
        {
            for (var i = 0; i < runtimeAnimatorController.animationClips.Length; i++)
            {
                if (runtimeAnimatorController.animationClips[i].name == clip)
                {
                    return runtimeAnimatorController.animationClips[i].length;
                }
            }
            // A clip name not found in the controller gives 0, so the coroutine returns to Move
            // almost at once.
            return 0;
        }

        private IEnumerator PlayCoroutine(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            yield return new WaitForEndOfFrame();
            Reset();
        }

        private void Reset()
        {
            animator.CrossFadeInFixedTime("Move", 0.1f, 0);
            coroutine                           = null;
            // Detaching leaves the particle system where it is instead of following the character.
            particleSystem.transform.parent     = null;
        }

        public void PlayParticleSystem()
        {
            // With Layer.Parent the system is parented first, so it moves with the character from
            // the bone position set next.
            if (Layer.Parent == layer)
            {
                particleSystem.transform.SetParent(transform);
            }
            particleSystem.transform.position   = transforms[(int)bone].position;
            if (null != particleSystem)
            {
                particleSystem.Play();
            }
        }

        /// <summary>
        /// These empty methods give the clips' animation events a method to call on this object.
        /// </summary>
        private void OnAnimEvent()
        {
        }

        private void OnAnimEffect()
        {
        }

        private void OnAnimSound()
        {
        }

        private void OnBallAnimSound()
        {
        }

        private void OnCameraEvent()
        {
        }
    }
}
