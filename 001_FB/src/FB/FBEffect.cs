/*
 * Per-instance behaviour of a pooled effect prefab, driven mostly by Unity's enable and update
 * callbacks. Awake collects its particle systems and any child Animator. OnEnable runs whenever
 * EffectSystem.Play re-activates the object: it clears the rotation and animation flags, re-places
 * world-space effects at the cached character transform and starts idle particles. Update keeps
 * local-space effects at their offset and copies the rotation of the character the ball state
 * points to. It also deactivates the object once no particle plays or the game enters AttackReady,
 * moves followed UIState effects, and has AnimatorOff time an out animation and hide the
 * animator's parent when it ends.
 */
using UnityEngine;
using System;
using System.Collections;

namespace FB
{
    public class FBEffect : MonoBehaviour
    {
        public enum Space { Local, World }
        public enum Root { Default, Ground, Head, Spine2, LThigh, LCalf, RThigh, RCalf, Ball, RHand, LClavicle, RClavicle, LUpperArm, RUpperArm, Pelvis }
        public enum EffectType { Default, UIState }

        [Header("Rotation")]
        public bool                  isRotate;
        public bool                  isRotateOnce;        
        /// <summary>
        /// Set after the first completed Rotate; with isRotateOnce it blocks later rotations until
        /// OnEnable or OnDisable clears it.
        /// </summary>
        private bool                 isRotated;
        private AnimatorStateInfo    m_ani;
        public bool                  fxrebound;

        [Header("Option")]
        public bool                  isInfinite;
        public bool                  followTarget;

        [Header("Position")]
        public Vector3               offset;

        [Header("Correction Position")]
        public Vector3               correction_offset;

        public Space                 space;
        public Root                  root;
        public EffectType            effectType;

        private ParticleSystem[]     particles;
        /// <summary>
        /// Character transform cached by the first GetPosition(Transform) call; world-space
        /// placement in OnEnable reuses it.
        /// </summary>
        private Transform            characterTransform;

        public Animator              m_animator;
        public float                 aniEndTime;
        public float                 outAniTime;
        public bool                  aniStart;
        public bool                  outaniEnd;
        public float                 aniduration;
        public bool                  isUIStateEffect;

        private string fx_catch = "fx_catch(Clone)";
        private string fx_rebound = "fx_rebound(Clone)";

        private void Awake()
        {
            // Particle systems on this object take priority; children are searched only when there
            // are none here.
            particles                               = GetComponents<ParticleSystem>();
            if (null == particles || particles.Length == 0)
            {
                particles                           = GetComponentsInChildren<ParticleSystem>();
            }
            m_animator = gameObject.GetComponentInChildren<Animator>();
        }

        private void OnEnable()
        {
            isRotated                               = false;
            aniStart = false;
            // Until GetPosition(Transform) has cached a character transform, world-space effects
            // keep their current position.
            if ( null != characterTransform && FBEffect.Space.World == space)
            {
                var position                        = GetPosition(characterTransform);
                switch (root)
                {
                    case Root.Ground:
                        position                    = position.YZero();
                        break;
                }
                transform.position                  = position;
            }

            if (null != particles)
            {
                for (var i = 0; i < particles.Length; i++)
                {
                    var particle                    = particles[i];
                    // Only stopped systems are started, so a system that is already playing is not
                    // restarted.
                    if (!particle.isPlaying)
                    {
                        particle.Play();
                    }
                }
            }
        }

        private void Update()
        {

            var isPlaying                           = false;
            if (null != particles && particles.Length > 0)
            {
                for (var i = 0; i < particles.Length; i++)
                {
                    var particle                    = particles[i];
                    // A local-space effect whose particle system simulates locally is re-placed
                    // each frame, so it follows its parent and the camera position.
                    if (particle.isPlaying && ParticleSystemSimulationSpace.Local == particle.simulationSpace && FBEffect.Space.Local == space)
                    {
                        transform.position          = GetPosition();
                    }
                    if (isRotate)
                    {
                        // Rotate runs once per particle each frame; isRotateOnce limits it to the
                        // first call that completes.
                        Rotate();
                    }
                    isPlaying                       = isPlaying || particle.isPlaying;
                }
                // Once no particle is playing the object deactivates itself, which is what makes
                // EffectSystem.IsPlaying report false.
                gameObject.SetActive(isPlaying);
            }

            // While the game state is AttackReady, every non-infinite effect hides itself each
            // frame.
            if (GameBehaviour.ID.AttackReady == Singleton<GameManager>.Instance.state.behaviour && !isInfinite)
            {
                transform.gameObject.SetActive(false);
            }

            if (followTarget)
            {
                switch (effectType)
                {
                    case EffectType.UIState:
                        // Follows the cached character transform; the argument only matters if
                        // none is cached yet.
                        transform.position = GetPosition(characterTransform);
                        break;
                }
            }

            AnimatorOff();
        }

        /// <summary>
        /// Needs a parent: the offset is converted through the Yaw of the parent-to-camera vector
        /// and added to the parent position.
        /// </summary>
        public Vector3 GetPosition()
        {
            return transform.parent.position + (Singleton<CameraManager>.Instance.current.transform.position - transform.parent.position).Yaw().LocalToWorldVector(offset);
        }

        public void Rotate()
        {
            if (isRotateOnce)
            {
                if (isRotated)
                {
                    return;
                }
            }

            // UIState effects keep their current rotation.
            if (effectType == EffectType.UIState)
            {
                return;
            }


            // Rotation is copied from the character whose ID the ball state holds; if none is
            // found nothing changes and isRotated stays false, so the next call tries again.
            var ch = Character.GetByID(Singleton<Ball>.Instance.state.charID);
            if (null == ch)
            {
                return;
            }

            if (CharacterBehaviourEx.GetActionType(Singleton<Ball>.Instance.state.charBehaviour) == CharacterState.ActionType.Block || CharacterBehaviourEx.GetActionType(Singleton<Ball>.Instance.state.charBehaviour) == CharacterState.ActionType.Steal)
            {
                transform.rotation = ch.transform.rotation;
            }
            else if (ch.state.behaviour == CharacterBehaviour.ID.Drivein)
            {
                // A Drivein copies the rotation after a 0.15 s delay instead of at once.
                StartCoroutine(StartDrivein_FX(ch));
            }
            else
            {
                transform.rotation = ch.transform.rotation;
            }



            // The "(Clone)" suffix added by Instantiate is removed so prefab names match; these
            // effects copy the rotation immediately even after the Drivein branch, and fx_rebound
            // does so only when fxrebound is set.
            switch (gameObject.name.Replace("(Clone)", string.Empty))
            {
                case "fx_fever_burst_R18":
                case "fx_catch":
                    transform.rotation = ch.transform.rotation;
                    break;

                case "fx_rebound":
                    if (fxrebound)
                        transform.rotation = ch.transform.rotation;
                    break;

            }

            isRotated = true;
        }

        IEnumerator StartDrivein_FX(Character ch)
        {
            yield return new WaitForSeconds(0.15f);
            transform.rotation = ch.transform.rotation;

        }

        /// <summary>
        /// The argument is used only on the first call; afterwards the cached characterTransform is
        /// used, so any different transform passed later is ignored.
        /// </summary>
        public Vector3 GetPosition(Transform transform)
        {
            if (null == characterTransform)
            {
                characterTransform = transform;
            }
            return characterTransform.position + (Singleton<CameraManager>.Instance.current.transform.position - characterTransform.position).Yaw().LocalToWorldVector(offset);
        }

        private void OnDisable()
        {
            isRotated = false;
        }

        public void AnimatorOff()
        {
            // The whole animator branch is skipped when the animator's parent is named
            // uiState_nicePass(Clone).
            if (m_animator != null && m_animator.gameObject.transform.parent.name != "uiState_nicePass(Clone)")
            {
                if (!aniStart)
                {
                    aniStart = true;
                    // Example: aniduration 0, a state length of 1.2 and GameTime.local 10 set
                    // aniEndTime to 11.2; a nonzero aniduration replaces the state length.
                    if (aniduration == 0)
                    {
                        aniEndTime = GameTime.local + m_animator.GetCurrentAnimatorStateInfo(0).length;
                    }
                    else
                    {
                        aniEndTime = GameTime.local + aniduration;
                    }
                }
                if (GameTime.local >= aniEndTime)
                {
                    // Resetting aniStart makes the next frame start a new wait, so the out state
                    // is checked again only after that wait has passed.
                    aniStart = false;
                    m_animator.SetBool("outani", true);
                    if (EndAnimationDone())
                    {
                        // Hides the object that holds the animator, which ends the visible
                        // animation.
                        m_animator.gameObject.transform.parent.gameObject.SetActive(false);
                    }
                }
            }
        }

        private bool EndAnimationDone()
        {
            // The shock-out state counts as done as soon as it is current; the plain out state
            // counts only once its normalized time reaches 0.99.
            if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("ui_state_shock_out_Ani_00") || (m_animator.GetCurrentAnimatorStateInfo(0).IsName("ui_state_out_Ani_00") && m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f))
            {
                return true;
            }
            return false;
        }
    }
}
