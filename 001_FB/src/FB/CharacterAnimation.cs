/*
 * Holds one character animation asset and answers queries about where the root, its rotation and
 * the ball are at a given time in the clip. Each position query clamps the time to the clip length
 * and evaluates the stored curves with the animation's playback speed. That speed is looked up
 * once, by the part of the asset name after "@", in AnimationSpeedTable. Named events are found
 * through a lazy cache, and their times are rescaled to the current speed before they are
 * returned.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace FB {
    public class CharacterAnimation : ScriptableObject
    {
        [SerializeField]
        private AnimationClip _clip;
        public AnimationClip clip {
            get {
                // Resolves the clip lazily from the asset name; clearing _clipName makes loadName
                // rebuild both cached names from whichever clip is now held.
                if (_clip == null) {
                    _clip = FindAnimationClipFromFBX (this.name);
                    _clipName = null; // reset clip name
                }
                return _clip;
            }
        }

        private string _clipRealName;
        private string _clipName;
        /// <summary>
        /// Both names are filled together on first use. The real name is cut at the first dot, so a
        /// clip named "Run.001" gives "Run", and a name with no dot is kept whole.
        /// </summary>
        void loadName () {
            if (_clipName == null) {
                _clipName = this.clip.name;
                _clipRealName = _clipName.Contains (".") ? _clipName.Remove (_clipName.IndexOf (".")) : _clipName;
            }
        }
        public string clipName {
            get {
                loadName ();
                return _clipName;
            }
        }
        public string clipRealName {
            get {
                loadName ();
                return _clipRealName;
            }
        }

        public Vector3Curve rootPosition = new Vector3Curve ();
        public QuaternionCurve rootRotation = new QuaternionCurve ();
        public Vector3Curve ballPosition = new Vector3Curve ();

        // events
        [SerializeField]
        private List<Event> events = new List<Event>();
        /// <summary>
        /// Not saved with the asset; FindEvent fills it on demand. A miss is stored too, as null,
        /// so a later lookup of the same unknown name skips the list scan.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Event> name2Event = new Dictionary<string, Event> ();

        /// <summary>
        /// -1 marks "not yet looked up". Any value of zero or more is kept and reused, so the table
        /// is read only once.
        /// </summary>
        private float _speed = -1;
        public float speed {
            get {
                if (_speed < 0) {
                    // IndexOf returns -1 when there is no "@", so nothing is removed and the whole
                    // name is used. For "Guard@Dribble" the lookup key is "Dribble".
                    string aniName = this.name.Remove (0, this.name.IndexOf ("@") + 1);
                    AnimationSpeedTable.Row animationSpeed = AnimationSpeedTable.Find_name (aniName);
                    if (animationSpeed != null) {
                        _speed = animationSpeed.speed;
                    } else {
                        _speed = 1;
                    }
                }
                return _speed; 
            }
        }

        public void initialize () 
        {
            if (clip == null) {
                return;
            }
        }
            
        public Vector3 GetRootPositionByRatio (float ratio) {
            // A ratio of 0.5 on a 2-second clip gives time 1. With no clip the time is 0.
            float time = this.clip != null ? ratio * this.clip.length : 0;
            return GetRootPosition (time);
        }

        public Vector3 GetRootPosition (float time) {
            // A missing clip is logged but not fatal. The length falls back to 0, so every time
            // clamps to 0 and the curves are read at their start.
            if (this.clip == null) {
                TypeDebug.err (TypeDebug.LogType.Animation, "CharacterAnimation clip null: " + this.name);
            }
            float length = this.clip != null ? this.clip.length : 0;
            time = Mathf.Clamp (time, 0, length);
            return rootPosition.Evaluate (time, speed);
        }

        public Quaternion GetRootRotation (float time) {
            if (this.clip == null) {
                TypeDebug.err (TypeDebug.LogType.Animation, "CharacterAnimation clip null: " + this.name);
            }
            float length = this.clip != null ? this.clip.length : 0;
            time = Mathf.Clamp (time, 0, length);
            return rootRotation.Evaluate (time, speed);
        }

        public Vector3 GetWorldPositionByAnimEnd (Character character, float yaw) {
            // Reads the root offset at the final frame and maps it into world space from the
            // character's position and the given yaw.
            return VectorEx.LocalToWorldPoint(character.position, yaw, GetRootPosition(clip.length));
        }

        public Vector3 GetBallPosition (float time) {
            if (this.clip == null) {
                TypeDebug.err (TypeDebug.LogType.Animation, "CharacterAnimation clip null: " + this.name);
            }
            float length = this.clip != null ? this.clip.length : 0;
            time = Mathf.Clamp (time, 0, length);
            // The ball offset is turned by the root rotation but not moved by the root position.
            // The result is relative to the root, not to the animation origin.
            Quaternion quat = rootRotation.Evaluate(time,speed);
            return quat * ballPosition.Evaluate (time, speed);
        }

        public Vector3 GetBallPositionAnimSpace (float time) {
            if (this.clip == null) {
                TypeDebug.err (TypeDebug.LogType.Animation, "CharacterAnimation clip null: " + this.name);
            }
            float length = this.clip != null ? this.clip.length : 0;
            time = Mathf.Clamp (time, 0, length);
            Vector3 position = rootPosition.Evaluate (time,speed);
            Vector3 ball = ballPosition.Evaluate (time, speed);
            Quaternion quat = rootRotation.Evaluate(time,speed);
            // Unlike GetBallPosition, this adds the root translation, placing the ball relative to
            // the animation's starting point.
            return position + (quat * ball);
        }

        public Vector3 GetBallPositionAnimSpace (float time, Vector3 rootScale) {
            if (this.clip == null) {
                TypeDebug.err (TypeDebug.LogType.Animation, "CharacterAnimation clip null: " + this.name);
            }
            float length = this.clip != null ? this.clip.length : 0;
            time = Mathf.Clamp (time, 0, length);
            Vector3 position = rootPosition.Evaluate (time,speed);
            Vector3 ball = ballPosition.Evaluate (time, speed);
            Quaternion quat = rootRotation.Evaluate(time,speed);
            // Only the root translation is scaled, component by component, and the rotated ball
            // offset is left as it is. For example, rootScale (1,1,0.5) halves the forward travel
            // only.
            position.Scale (rootScale);
            return position + (quat * ball);
        }

        public Event FindEvent (string evtName) {
            if (this.clip == null) {
                TypeDebug.err (TypeDebug.LogType.Animation, "CharacterAnimation clip null: " + this.name);
                return null;
            }

            Event event_Inst = null;
            if (!name2Event.TryGetValue (evtName, out event_Inst)) {
                for (int i = 0; i < events.Count; ++i) {
                    Event temp = events [i];
                    // If several events share a name, the first one in the list wins.
                    if (temp.name == evtName) {
                        event_Inst = temp;
                        break;
                    }
                }
                name2Event.Add (evtName, event_Inst);
            }

            if (event_Inst == null) {
                return null;
            }
            event_Inst.anim = this;
            // The stored time is converted from the event's old speed to the current speed. An
            // event at 0.6 with speed 1, on an animation of speed 2, becomes 0.3. Its speed is
            // then set to 2, so later calls multiply by 1 and leave the time unchanged.
            event_Inst.time *= event_Inst.speed / speed;
            event_Inst.speed = speed;
            return event_Inst;
        }

        public void ClearEvents () {
            events.Clear ();
        }

        public void AddEvent (string name, float time) {
            // New events start at speed 1, so their given time is treated as unscaled until
            // FindEvent converts it.
            events.Add (new Event (name, time, this));
        }

        public Vector3 [] GetKeyValues () {
            // Both key arrays come from the root position curve only.
            return rootPosition.GetKeyValues ();
        }

        public float [] GetKeyTime () {
            return rootPosition.GetKeyTimes ();
        }

        [Serializable]
        public class Event {
            public Event () {

            }
            public Event (string _name, float _time, CharacterAnimation _anim) {
                name = _name;
                time = _time;
                anim = _anim;
            }
            public string name;
            public float time;
            [NonSerialized]
            public CharacterAnimation anim;
            [NonSerialized]
            public float speed = 1;

            public Vector3 rootPosition
            {
                get
                {
                    return anim.GetRootPosition(time);
                }
            }

            public Quaternion rootRotation
            {
                get
                {
                    return anim.GetRootRotation(time);
                }
            }

            public Vector3 ballPosition
            {
                get
                {
                    return anim.GetBallPosition(time);
                }
            }

            public Vector3 ballPositionAnimSpace
            {
                get
                {
                    return anim.GetBallPositionAnimSpace(time);
                }
            }

            public Vector3 ballPositionAnimSpaceWithScale(Vector3 rootScale)
            {
                return anim.GetBallPositionAnimSpace(time,rootScale);
            }
        }

        public static CharacterAnimation Find (string bodyShape, string name) {
            // Looks the animation up by body shape and name in the game manager's animation
            // container.
            return Singleton<GameManager>.Instance.animationContainer.FindCharAnim (bodyShape, name);
        }
        public static AnimationClip FindAnimationClipFromFBX (string name) {
            return null;
        }
        public void RefreshClip () {
            AnimationClip temp = FindAnimationClipFromFBX (this.name);
            // Unity's object truthiness means a null result leaves the current clip and its cached
            // names untouched.
            if (temp) {
                _clip = temp;
                _clipName = null; // reset clip name
            }
        }
    }
}
