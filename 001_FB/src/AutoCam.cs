/*
 * Moves and turns a camera rig toward a target transform on each follow step, and lets callers
 * switch the camera object on or off with an animator trigger. FollowTarget eases the rig position
 * toward the target and chooses forward and up directions from either the target's rigidbody
 * velocity or its own axes. It scales turn speed by how fast the target is spinning, then blends
 * the rotation using an up vector that rolls slowly toward the target's up. Awake and FollowTarget
 * each check a static Lua function first: a m_Hook_ function replaces the C# body, while a m_Fix_
 * function runs before it.
 */
using UnityEngine;
using LuaInterface;

[ExecuteInEditMode]
public class AutoCam : PivotBasedCameraRig {
    // This is a modified class of AutoCam, used for the time being for switching cameras, ex: main - free - follow behind etc.

    [SerializeField]
    private bool m_FollowVelocity;

    /// <summary>
    /// Yaw of the target in degrees from the previous follow step; comparing it with the current
    /// yaw gives the spin speed.
    /// </summary>
    private float m_LastFlatAngle;

    /// <summary>
    /// Factor, normally between 0 and 1, that scales the rotation blend in FollowTarget. At 0 the
    /// rig stops turning, and at 1 it turns at full m_TurnSpeed.
    /// </summary>
    private float m_CurrentTurnAmount;

    /// <summary>
    /// Velocity state that SmoothDamp carries between calls. Both follow branches share it.
    /// </summary>
    private float m_TurnSpeedVelocityChange;

    [SerializeField]
    private float m_MoveSpeed = 3f;
    [SerializeField]
    private float m_TurnSpeed = 1f;
    [SerializeField]
    private float m_RollSpeed = 0.2f;
    [SerializeField]
    private bool m_FollowTilt = true;
    [SerializeField]
    private float m_SpinTurnLimit = 90f;
    [SerializeField]
    private float m_TargetVelocityLowerLimit = 4f;
    [SerializeField]
    private float m_SmoothTurnTime = 0.2f;

    private UnityEngine.Animator m_animator;

    private static LuaInterface.LuaFunction m_Hook_Awake = null;
    private static LuaInterface.LuaFunction m_Fix_Awake;

    /// <summary>
    /// When m_Hook_Awake is set it runs instead of everything below. m_Fix_Awake runs first, and
    /// the normal setup still follows.
    /// </summary>
    protected override void Awake() {
        if (m_Hook_Awake != null) {
            m_Hook_Awake.Call(this);
            return;
        }

        if (m_Fix_Awake != null) {
            m_Fix_Awake.Call(this);
        }

        base.Awake();
        // The Animator is read from m_Cam after base.Awake has run. SetActive skips triggers while
        // this stays null.
        m_animator = m_Cam.GetComponent<UnityEngine.Animator>();
    }

    /// <summary>
    /// Retargets only when activating and a transform is given. An empty trigger becomes "None", so
    /// SetTrigger always gets a name. The camera object is toggled only when its active state
    /// differs, and the trigger fires only on an initialized animator.
    /// </summary>
    public void SetActive(bool value, string trigger, Transform newTransform = null) {
        if (value && newTransform != null)
            SetTarget(newTransform);

        if (string.IsNullOrEmpty(trigger))
            trigger = "None";

        if (m_Cam != null && m_Cam.gameObject.activeSelf != value)
            m_Cam.gameObject.SetActive(value);

        if (m_animator != null && m_animator.isInitialized)
            m_animator.SetTrigger(trigger);
    }

    /// <summary>
    /// Up vector used for the look rotation. It trails the target's up at a rate set by
    /// m_RollSpeed.
    /// </summary>
    private Vector3 m_RollUp = Vector3.up;

    private static LuaInterface.LuaFunction m_Hook_FollowTarget;
    private static LuaInterface.LuaFunction m_Fix_FollowTarget;

    protected override void FollowTarget(float deltaTime) {
        if (m_Hook_FollowTarget != null) {
            m_Hook_FollowTarget.Call(this, deltaTime);
            return;
        }

        if (m_Fix_FollowTarget != null) {
            m_Fix_FollowTarget.Call(this, deltaTime);
        }

        // A zero or negative step, or a missing target, leaves the rig untouched. The negated
        // comparison also returns for NaN.
        if (!(deltaTime > 0f) || m_Target == null) {
            return;
        }
        Vector3 forward = this.m_Target.forward;
        Vector3 up = this.m_Target.up;
        // Velocity following only happens in play mode. A rigidbody moving faster than the lower
        // limit sets the forward direction. Up becomes world up whenever a rigidbody exists, and
        // the turn amount eases toward full.
        if (this.m_FollowVelocity && Application.isPlaying) {
            if (this.targetRigidbody != null) {
                if (this.targetRigidbody.velocity.magnitude > this.m_TargetVelocityLowerLimit) {
                    forward = this.targetRigidbody.velocity.normalized;
                    up = Vector3.up;
                } else {
                    up = Vector3.up;
                }
            }

            this.m_CurrentTurnAmount = Mathf.SmoothDamp(this.m_CurrentTurnAmount, 1f, ref this.m_TurnSpeedVelocityChange, this.m_SmoothTurnTime);
        } else {
            // 57.29578 converts radians to degrees. The result is the yaw in the xz-plane, with 0
            // along +z.
            float currentFlatAngle = Mathf.Atan2(forward.x, forward.z) * 57.29578f;
            if (this.m_SpinTurnLimit > 0f) {
                float targetSpinSpeed = 0f;
                float angleDelta = Mathf.Abs(Mathf.DeltaAngle(this.m_LastFlatAngle, currentFlatAngle));
                if (angleDelta > 0f && deltaTime > 0f) {
                    targetSpinSpeed = angleDelta / deltaTime;
                } else if (this.m_LastFlatAngle == currentFlatAngle) {
                    targetSpinSpeed = 0f;
                }
                // Turn amount falls as spin speed rises. With m_SpinTurnLimit 90, speeds at or
                // below 67.5 deg/s give 1 and speeds at or above 90 give 0. For 78.75 deg/s,
                // (78.75-90)/(67.5-90) = 0.5.
                float desiredTurnAmount = Mathf.InverseLerp(this.m_SpinTurnLimit, this.m_SpinTurnLimit * 0.75f, targetSpinSpeed);
                // The turn amount rises over about 1 s but falls over about 0.1 s, so a sudden
                // spin cuts turning quickly.
                float turnReactTime = (this.m_CurrentTurnAmount <= desiredTurnAmount) ? 1f : 0.1f;
                if (Application.isPlaying) {
                    this.m_CurrentTurnAmount = Mathf.SmoothDamp(this.m_CurrentTurnAmount, desiredTurnAmount, ref this.m_TurnSpeedVelocityChange, turnReactTime);
                } else {
                    this.m_CurrentTurnAmount = desiredTurnAmount;
                }
            } else {
                // A non-positive spin limit turns off spin damping, and the rig always turns at
                // full rate.
                this.m_CurrentTurnAmount = 1f;
            }
            this.m_LastFlatAngle = currentFlatAngle;
        }

        // Each step covers a fraction deltaTime*m_MoveSpeed of the remaining distance. For
        // example, 0.02 s * 3 = 6% per frame.
        base.transform.position = Vector3.Lerp(base.transform.position, this.m_Target.position, deltaTime * this.m_MoveSpeed);

        if (!this.m_FollowTilt) {
            forward.y = 0f;
            // If the target faces straight up or down, flattening leaves a zero vector. The
            // current forward is used instead, so LookRotation gets a valid direction.
            if (forward.sqrMagnitude < float.Epsilon) {
                forward = base.transform.forward;
            }
        }
        // Builds the rotation with the previous step's roll up, then updates m_RollUp for the next
        // step. A non-positive m_RollSpeed pins it to world up.
        Quaternion rollRotation = Quaternion.LookRotation(forward, this.m_RollUp);

        this.m_RollUp = ((this.m_RollSpeed > 0f) ? Vector3.Slerp(this.m_RollUp, up, this.m_RollSpeed * deltaTime) : Vector3.up);

        // The blend factor is m_TurnSpeed * m_CurrentTurnAmount * deltaTime. For example, 1 * 0.5
        // * 0.02 = 1% per frame.
        base.transform.rotation = Quaternion.Lerp(base.transform.rotation, rollRotation, this.m_TurnSpeed * this.m_CurrentTurnAmount * deltaTime);


    }

}
