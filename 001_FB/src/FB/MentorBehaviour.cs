/*
 * A timed modifier component. SetData stores an ID, value, percent and duration, SetEnable
 * switches it on and off, and ApplyValue adds the value to whatever figure a caller passes in. It
 * starts disabled in Awake. Enabling with a positive duration runs a coroutine that disables it
 * again after that many seconds, replacing any earlier timer. remainTime reports how long is left
 * from the real-time start stamp, and IsStatID classifies IDs by their numeric block.
 */
using UnityEngine;

namespace FB
{
    public class MentorBehaviour : MonoBehaviour
    {
        private MentorBehaviour.ID _id;

        private float _value;

        private int _percent;

        private int _duration;

        public MentorBehaviour.ID id
        {
            get
            {
                return this._id;
            }
        }

        public float value
        {
            get
            {
                return this._value;
            }
        }

        public int percent
        {
            get
            {
                return this._percent;
            }
        }

        public int duration
        {
            get
            {
                return this._duration;
            }
        }

        /// <summary>
        /// Starts disabled, so remainTime reports 0 until SetEnable(true) is called.
        /// </summary>
        private void Awake()
        {
            base.enabled = false;
        }

        /// <summary>
        /// Returns 0 while disabled or before a start stamp exists. For a positive duration it
        /// returns the seconds left, clamped at 0: duration 5 enabled at realtime 100 gives 2.5 at
        /// 102.5 and 0 at 106. It returns -1 when duration is zero or negative.
        /// </summary>
        public float remainTime
        {
            get
            {
                if (!base.enabled)
                {
                    return 0.0f;
                }
                if (this.duration > 0.0f)
                {
                    if (this.startTime > 0.0)
                        return Mathf.Max(0.0f, this.duration - (Time.realtimeSinceStartup - this.startTime));
                    return 0.0f;
                }
                return -1f;
            }
        }

        /// <summary>
        /// Unscaled real-time stamp of the last enable. It is reset to 0 on disable, which
        /// remainTime treats as not started.
        /// </summary>
        private float startTime;

        private Coroutine durationRoutine;

        public void SetData(MentorBehaviour.ID id, float value, int percent, int duration)
        {
            this._id = id;
            this._value = value;
            this._percent = percent;
            this._duration = duration;
        }

        /// <summary>
        /// Enabling always re-stamps startTime, so a second call restarts the countdown. Any
        /// running timer coroutine is stopped before a new one starts, so at most one runs.
        /// Disabling stops the timer and clears the stamp.
        /// </summary>
        public void SetEnable(bool bEnable)
        {
            if (bEnable)
            {
                this.startTime = Time.realtimeSinceStartup;
                if (this.duration > 0)
                {
                    if (this.durationRoutine != null)
                        this.StopCoroutine(this.durationRoutine);
                    this.durationRoutine = this.StartCoroutine(this.EnableForDuration());
                }
            }
            else
            {
                if (this.durationRoutine != null)
                    this.StopCoroutine(this.durationRoutine);
                this.durationRoutine = null;
                this.startTime = 0.0f;
            }
            base.enabled = bEnable;
        }

        /// <summary>
        /// WaitForSeconds follows scaled game time, while remainTime measures unscaled
        /// realtimeSinceStartup. The final SetEnable(false) stops this coroutine's own handle and
        /// clears it.
        /// </summary>
        private System.Collections.IEnumerator EnableForDuration()
        {
            this.startTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(this.duration);
            this.SetEnable(false);
        }

        /// <summary>
        /// Purely additive: it ignores percent and the enabled flag. It is virtual for subclasses
        /// that combine values differently.
        /// </summary>
        public virtual float ApplyValue(float inValue)
        {
            return inValue + this.value;
        }

        /// <summary>
        /// True only for the contiguous block DunknLayupStat (201) through FeverRecoveryStat (214),
        /// so any new stat ID must stay inside that range to be recognised.
        /// </summary>
        public static bool IsStatID(MentorBehaviour.ID id)
        {
            if (id >= MentorBehaviour.ID.DunknLayupStat)
            {
                return id <= MentorBehaviour.ID.FeverRecoveryStat;
            }
            return false;
        }

        /// <summary>
        /// Values fall in three numeric blocks: 1–37, 101–143 and 201–214. Only the last block is
        /// checked by IsStatID. BaseballPass reads BaseballPassRange to widen its upper distance
        /// limit.
        /// </summary>
        public enum ID
        {
            None = 0,
            MarkPrb = 1,
            DunknLayupPrb = 2,
            DunknLayupAbs = 3,
            NearShotPrb = 4,
            NearShotAbs = 5,
            MiddleShotPrb = 6,
            MiddleShotAbs = 7,
            ThreepointShotPrb = 8,
            ThreepointShotAbs = 9,
            DunknLayupBlockPrb = 10,
            DunknLayupBlockAbs = 11,
            NearShotBlockPrb = 12,
            NearShotBlockAbs = 13,
            MiddleShotBlockPrb = 14,
            MiddleShotBlockAbs = 15,
            ThreepointShotBlockPrb = 16,
            ThreepointShotBlockAbs = 17,
            DunknLayupBlockResistPrb = 18,
            DunknLayupBlockResistAbs = 19,
            NearShotBlockResistPrb = 20,
            NearShotBlockResistAbs = 21,
            MiddleShotBlockResistPrb = 22,
            MiddleShotBlockResistAbs = 23,
            ThreepointShotBlockResistPrb = 24,
            ThreepointShotBlockResistAbs = 25,
            StealPrb = 26,
            StealAbs = 27,
            StealDefencePrb = 28,
            StealDefenceAbs = 29,
            InterceptPrb = 30,
            InterceptAbs = 31,
            InterceptDefencePrb = 32,
            InterceptDefenceAbs = 33,
            NicePassPrb = 34,
            NicePassAbs = 35,
            NicePassDuration = 36,
            DriveinCoolTime = 37,
            TabdunkPrb = 101,
            TabdunkAbs = 102,
            NearDunkPrb = 103,
            NearDunkAbs = 104,
            FloatershotPrb = 105,
            FloatershotAbs = 106,
            TipinshotPrb = 107,
            TipinshotAbs = 108,
            PostupFadeawayshotPrb = 109,
            PostupFadeawayshotAbs = 110,
            HookshotPrb = 111,
            HookshotAbs = 112,
            DoubleclutchshotPrb = 113,
            DoubleclutchshotAbs = 114,
            DriveinJumpshotPrb = 115,
            DriveinJumpshotAbs = 116,
            DriveinLayupPrb = 117,
            DriveinLayupAbs = 118,
            JumpshotQuickPrb = 119,
            JumpshotQuickAbs = 120,
            SideJumpshotPrb = 121,
            SideJumpshotAbs = 122,
            FadeawayshotPrb = 123,
            FadeawayshotAbs = 124,
            FadeawayThreeshotPrb = 125,
            FadeawayThreeshotAbs = 126,
            FocusThreeshotPrb = 127,
            FocusThreeshotAbs = 128,
            ChipoutDistance = 129,
            MoveStealPrb = 130,
            MoveStealAbs = 131,
            SideBlockAbs = 132,
            CrossOverCoolTime = 133,
            CrossOverBackCoolTime = 134,
            DriveinFakeBackCoolTime = 135,
            BaseballPassRange = 136,
            AlleyoopPassCoolTime = 137,
            AllShootProb = 138,
            AllShootAbs = 139,
            ReturnDriveCoolTime = 140,
            DoubleClutchJumpShotPrb = 141,
            DoubleclutchJumpShotAbs = 142,
            TenacityPrb = 143,
            DunknLayupStat = 201,
            NearShotStat = 202,
            MiddleShotStat = 203,
            ThreepointShotStat = 204,
            StealStat = 205,
            BlockStat = 206,
            ReboundStat = 207,
            PowerStat = 208,
            DribbleStat = 209,
            PassStat = 210,
            JumpStat = 211,
            RunStat = 212,
            FeverGaugeStat = 213,
            FeverRecoveryStat = 214,
        }
    }
}
