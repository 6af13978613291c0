/*
 * Lets a ball handler's move knock nearby defenders off balance in single play. BreakAnkles or
 * Freeze gathers defenders standing in a sector that faces the rim, and Startle picks defenders in
 * auto defence stance. A coroutine waits a delay in real time. Then, each frame until its window
 * ends, it tests the closest gathered defender and calls StartBreakingAnkle on that defender's own
 * AnkleBreaker, which rewrites the victim's state and plays the reaction animation. The victim
 * list and the two coroutine handles are shared between these methods, and StopBreakingAnkles ends
 * both coroutines and empties the list. Most public methods first check a static Lua hook that
 * replaces the body, or a fix function that runs before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace FB{

    /// <summary>
    /// The same component plays both roles: on the attacker it finds victims, and on each defender
    /// it is fetched through skill.GetFBBehaviour to play the reaction.
    /// </summary>
    public class AnkleBreaker : CharacterBehaviour
    {
        /// <summary>
        /// Only AnkleBreak and Startled are registered as animation categories. Freeze is used as a
        /// mode of the coroutine, in which a still defender receives an AnkleBreak reaction.
        /// </summary>
        public enum Type
        {
            AnkleBreak,
            Startled,
            Hard,
            Freeze,
        }

        /// <summary>
        /// Radius and angle are passed to PointInArc around the attacker's flattened position, with
        /// the arc centred on the yaw toward the rim. SetSector overwrites only this pair, which
        /// both BreakAnkles and Freeze use.
        /// </summary>
        [Header("Ankle Break Sector")]
        public float ankleBreakRadius = 2f;
        public float ankleBreakAngle = 120f;
        /// <summary>
        /// Used by Startle, which gathers defenders in AutoDefstance inside this sector.
        /// </summary>
        [Header("Startled Sector")]
        public float startlingRadius = 2f;
        public float startlingAngle = 120f;
        [Header("Freeze Sector")]
        public float freezingRadius = 2f;
        public float freezingAngle = 120f;

        /// <summary>
        /// Bounds, in degrees, of the sideways window for the signed angle between a victim's path
        /// to the rim and its velocity: from 45 to 135 on either side. Movement roughly toward or
        /// away from the rim does not trigger a break.
        /// </summary>
        private const float MIN_ANGLE = 45f;
        private const float MAX_ANGLE = 135f;

        /// <summary>
        /// Victims gathered by Freeze or BreakAnkles, removed once they react. Each of those calls
        /// replaces this list with a new one, and a running coroutine reads the field every frame,
        /// so it then works on the new list.
        /// </summary>
        private List<Character> ankleBreakerCharacterList;
        /// <summary>
        /// Handles kept so a repeated call or StopBreakingAnkles can stop the earlier coroutine.
        /// </summary>
        private Coroutine breakAnklesCoroutine;
        private Coroutine freezeAnklesCoroutine;

        public override FB.CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.AnkleBreaker;
            }
        }

        #region Execute method

		/// <summary>
		/// Initialize this behaviour.
		/// </summary>
        public override bool Initialize ()
        {
			// A Lua hook replaces the whole method, and its first return value becomes the result.
			// A fix function runs first and the C# body then continues. The other hooked methods
			// follow the same pattern.
			if (m_Hook_Initialize != null) {
				return Convert.ToBoolean (m_Hook_Initialize.Call (new object[] { this })[0]);
			}
			if (m_Fix_Initialize != null) {
				m_Fix_Initialize.Call (new object[] { this });
			}
            // Builds the reaction categories so StartBreakingAnkle can choose from them later.
            SetAnimationInventory();
            return base.Initialize ();
        }

        /// <summary>
		/// Override set animation inventory.
		/// </summary>
		public override void SetAnimationInventory (bool reset = false)
        {
			// Builds the inventory when it is missing. When reset is requested, the existing
			// object is reset and refilled rather than replaced.
			if (animationInventory == null || reset) {
				if (animationInventory == null) {
					animationInventory = new AnimationInventory ();
				} else {
					animationInventory.Reset ();
				}
                // LeftAndRight style matches SetCategory, which later receives a category name
                // together with an isLeft flag.
                animationInventory.Initialize(character, this.charBehavID, AnimationInventory.StyleType.LeftAndRight, new string []
                {
                    AnkleBreaker.Type.AnkleBreak.ToString(),
                    AnkleBreaker.Type.Startled.ToString(),
                });

                // Each category gets one clip name.
                animationInventory.AddItemToInventory (AnkleBreaker.Type.AnkleBreak.ToString (), "ankle_break_short", 0, 1);
                animationInventory.AddItemToInventory (AnkleBreaker.Type.Startled.ToString (), "startled", 0, 1);
			}
        }

        #endregion

        /// <summary>
        /// Changes only the ankle-break sector used by BreakAnkles and Freeze. The startle sector
        /// stays as set.
        /// </summary>
        public void SetSector(float radius, float angle)
        {
			if (m_Hook_SetSector != null) {
				m_Hook_SetSector.Call (new object[] { this, radius, angle });
				return;
			}
			if (m_Fix_SetSector != null) {
				m_Fix_SetSector.Call (new object[] { this, radius, angle });
			}
			ankleBreakRadius = radius;
            ankleBreakAngle = angle;
        }

        /// <summary> 
		/// Freeze action
        /// </summary>
        public void Freeze(float startTime, float endTime, bool isReversed = false)
        {
            // Freeze and the other trigger methods act only in single play.
            if (!GameModeHelper.singlePlay) return;
            // Both times zero means there is no window, so no list or coroutine is created and any
            // earlier list stays.
            if (startTime == 0 && endTime == 0) return;

            ankleBreakerCharacterList = new List<Character>();

            // The sector faces from this character toward the rim, flattened onto the ground plane
            // so that height does not change the yaw.
            Vector3 direction = (rim.position - position).YZero();
            float yawAngle = direction.Yaw();
            List<Character> defenceCharacterList = Character.GetAllByDefenceTeam();

            DebugUI.CircularSector("ankleBreakerSector", character.position.YZero(), ankleBreakRadius, ankleBreakAngle, yawAngle);

            for (int i = 0; i < defenceCharacterList.Count; i++)
            {
                // Positions are flattened, so only ground distance and direction decide
                // membership.
                if (character.position.YZero().PointInArc(ankleBreakRadius, ankleBreakAngle, yawAngle, defenceCharacterList[i].position.YZero()))
                {
                    // Only defenders that are moving, guarding or stealing qualify. Any other
                    // behaviour, such as one already reacting, is skipped.
                    switch (defenceCharacterList[i].state.behaviour)
                    {
                        case CharacterBehaviour.ID.CharacterMove:
                        case CharacterBehaviour.ID.Steal:
                        case CharacterBehaviour.ID.Defstance:
                        case CharacterBehaviour.ID.AutoDefstance:
                        case CharacterBehaviour.ID.MoveSteal:
                            // Sphere names use the list count before adding, giving ankleBreaker0,
                            // ankleBreaker1 and so on, which RemoveDebugUI removes by index.
                            DebugUI.Sphere("ankleBreaker" + ankleBreakerCharacterList.Count, defenceCharacterList[i].position, 0.1f, Color.magenta);
                            ankleBreakerCharacterList.Add(defenceCharacterList[i]);
                            break;
                    }
                }
            }

            if (ankleBreakerCharacterList.Count > 0)
            {
                // Stops an earlier freeze coroutine so two do not run over the same list. A
                // running ankle-break coroutine is left alone.
                if(freezeAnklesCoroutine != null)
                {
                    StopCoroutine(freezeAnklesCoroutine);
                }

                // Freeze runs the same coroutine as BreakAnkles and differs only in the type it
                // passes.
                freezeAnklesCoroutine = StartCoroutine(BreakAnklesCoroutine(Type.Freeze, startTime, endTime, isReversed));
            }
        }

        /// <summary>
        /// Startle action
        /// </summary>
        public void Startle(bool isReversed = false)
        {
            if (!GameModeHelper.singlePlay) return;

            // A local list. Unlike the ankle-break victims, it is not kept after the call.
            List<Character> startledCharacterList = new List<Character>();

            Vector3 direction = (rim.position - position).YZero();
            float yawAngle = direction.Yaw();
            List<Character> defenceCharacterList = Character.GetAllByDefenceTeam();

            DebugUI.CircularSector("startlingSector", character.position.YZero(), startlingRadius, startlingAngle, yawAngle);

            for (int i = 0; i < defenceCharacterList.Count; i++)
            {
                if (character.position.YZero().PointInArc(startlingRadius, startlingAngle, yawAngle, defenceCharacterList[i].position.YZero()))
                {
                    switch (defenceCharacterList[i].state.behaviour)
                    {
                        // Only defenders in auto defence stance can be startled.
                        case CharacterBehaviour.ID.AutoDefstance:
                            DebugUI.Sphere("startling" + startledCharacterList.Count, defenceCharacterList[i].position, 0.1f, Color.magenta);
                            startledCharacterList.Add(defenceCharacterList[i]);
                            break;
                    }
                }
                else
                {
                    continue;
                }
            }

            // The side comes from whether the current animation name contains left. An empty or
            // null name counts as right.
            bool isLeft = !string.IsNullOrEmpty(this.character.state.charanim)? this.character.state.charanim.Contains("left") : false;

            // isReversed mirrors the side: a left move played reversed gives a right reaction.
            if (isReversed)
            {
                isLeft = !isLeft;
            }

            for (int i = 0; i < startledCharacterList.Count; i++)
            {
                // Each victim's own AnkleBreaker plays the reaction, facing this character's
                // position.
                startledCharacterList[i].skill.GetFBBehaviour<AnkleBreaker>().StartBreakingAnkle(this.character.position, Type.Startled, isLeft);
            }

            // Startled defenders are dropped from the ankle-break list so a running coroutine
            // cannot hit them a second time. After a removal, i-- followed by the loop's i++ keeps
            // i on the element that shifted into the removed slot.
            if (ankleBreakerCharacterList != null && ankleBreakerCharacterList.Count > 0)
            {
                for (int i = 0; i < ankleBreakerCharacterList.Count; i++)
                {
                    for(int j = 0; j < startledCharacterList.Count; j++)
                    {
                        if(ankleBreakerCharacterList[i] == startledCharacterList[j])
                        {
                            ankleBreakerCharacterList.Remove(startledCharacterList[j]);
                            i--;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same gathering as Freeze, but the coroutine runs in AnkleBreak mode, where the
        /// victim's movement direction matters. There is no early return when both times are zero.
        /// </summary>
        public void BreakAnkles(float startTime, float endTime, bool isReversed = false)
        {
            if (!GameModeHelper.singlePlay) return;

            ankleBreakerCharacterList = new List<Character>();

            Vector3 direction = (rim.position - position).YZero();
            float yawAngle = direction.Yaw();
            List<Character> defenceCharacterList = Character.GetAllByDefenceTeam();

            DebugUI.CircularSector("ankleBreakerSector", character.position.YZero(), ankleBreakRadius, ankleBreakAngle, yawAngle);

            for (int i = 0; i < defenceCharacterList.Count; i++)
            {
                if (character.position.YZero().PointInArc(ankleBreakRadius, ankleBreakAngle, yawAngle, defenceCharacterList[i].position.YZero()))
                {
                    switch (defenceCharacterList[i].state.behaviour)
                    {
                        case CharacterBehaviour.ID.CharacterMove:
                        case CharacterBehaviour.ID.Steal:
                        case CharacterBehaviour.ID.Defstance:
                        case CharacterBehaviour.ID.AutoDefstance:
                        case CharacterBehaviour.ID.MoveSteal:
                            DebugUI.Sphere("ankleBreaker" + ankleBreakerCharacterList.Count, defenceCharacterList[i].position, 0.1f, Color.magenta);
                            ankleBreakerCharacterList.Add(defenceCharacterList[i]);
                            break;
                    }
                }
            }

            if (ankleBreakerCharacterList.Count > 0)
            {
                // Stops only an earlier ankle-break coroutine. A freeze coroutine keeps running.
                if (breakAnklesCoroutine != null)
                {
                    StopCoroutine(breakAnklesCoroutine);
                }

                breakAnklesCoroutine = StartCoroutine(BreakAnklesCoroutine(Type.AnkleBreak, startTime, endTime, isReversed));
            }
        }

        /// <summary>
        /// Runs the timed window. It waits startTime real seconds, then checks the nearest gathered
        /// defender once per frame for endTime minus startTime more seconds. For example, startTime
        /// 0.2 and endTime 0.6 give a 0.4-second window starting 0.2 seconds after the call. It
        /// uses realtimeSinceStartup, so the time scale does not stretch it.
        /// </summary>
        IEnumerator BreakAnklesCoroutine(Type type, float startTime, float endTime, bool isReversed = false)
        {
			// The window closes as soon as this character's behaviour changes from the one it had
			// when the coroutine started.
			CharacterBehaviour.ID initialCharBehavID = character.state.behaviour;

            // The side is taken once, at the start, from the animation name as in Startle.
            bool isLeft = character.state.charanim.Contains("left");

            if (isReversed)
            {
                isLeft = !isLeft;
            }

            CharacterAnimation characterAnimation = CharacterAnimation.Find(character.table.bodyShape, character.state.charanim);

            // Without an animation matching this body shape and animation name, the coroutine ends
            // at once, before waiting, and StopBreakingAnkles is not called from here.
            if(characterAnimation == null)
            {
                yield break;
            }

            float ankleBreakEnabledTime = startTime;
            float ankleBreakDisabledTime = endTime;

            float waitingTime = Time.realtimeSinceStartup + ankleBreakEnabledTime;

            while (waitingTime > Time.realtimeSinceStartup)
            {
                yield return null;
            }

            // Computed after the wait, so the window length is endTime minus startTime.
            float durationTime = Time.realtimeSinceStartup + ankleBreakDisabledTime - ankleBreakEnabledTime;

            while (durationTime > Time.realtimeSinceStartup)
            {
				if (initialCharBehavID != character.state.behaviour) {
					break;
				}

				// index stays 0 unless a closer victim is found, so the first entry is the default
				// nearest.
				float[] distance = new float[ankleBreakerCharacterList.Count];
				int index = 0;

                for (int i = 0; i < ankleBreakerCharacterList.Count; i++)
                {
                    distance[i] = Vector3.Distance(this.character.position.YZero(), ankleBreakerCharacterList[i].position.YZero());
                    if (DebugUI.isOn) DebugUI.Text("AnkleBreakVictims", string.Format("{0} : {1}m", ankleBreakerCharacterList[i].nickName, distance[i]), false);
                    if (distance[i] < distance[index])
                    {
                        index = i;
                    }
				}

				// Checked after the distance pass, which does nothing on an empty list. An emptied
				// list ends the window early.
				if (ankleBreakerCharacterList.Count <= 0) {
					break;
				}

                // Only the nearest victim is tested each frame, and only within 2 metres on the
                // ground plane. Farther victims wait for later frames.
                if (distance[index] <= 2f)
                {
                    // Freeze mode catches a defender who is standing still: zero velocity in a
                    // qualifying behaviour gives an AnkleBreak reaction. A moving nearest defender
                    // stays in the list.
                    if(type == Type.Freeze)
                    {
                        switch (ankleBreakerCharacterList[index].state.behaviour)
                        {
                            case CharacterBehaviour.ID.CharacterMove:
                            case CharacterBehaviour.ID.Steal:
                            case CharacterBehaviour.ID.Defstance:
                            case CharacterBehaviour.ID.AutoDefstance:
                            case CharacterBehaviour.ID.MoveSteal:
                                if ((Vector3)ankleBreakerCharacterList[index].state.velocity == Vector3.zero)
                                {
                                    ankleBreakerCharacterList[index].skill.GetFBBehaviour<AnkleBreaker>().StartBreakingAnkle(character.position, Type.AnkleBreak, isLeft);
                                    ankleBreakerCharacterList.Remove(ankleBreakerCharacterList[index]);
                                }
                                break;
                        }
                    }

                    else
                    {
                        // Signed angle around the up axis, from the victim's flattened direction
                        // to the rim to its normalised velocity. A defender running sideways gives
                        // about 90 or -90, and one running at the rim gives about 0.
                        Vector3 directionVector = rim.position - ankleBreakerCharacterList[index].position;
                        float directionAngle = (directionVector.YZero()).SignedAngle(Vector3.Normalize(ankleBreakerCharacterList[index].state.velocity), Vector3.up);

                        switch (ankleBreakerCharacterList[index].state.behaviour)
                        {
                            case CharacterBehaviour.ID.CharacterMove:
                            case CharacterBehaviour.ID.Steal:
                            case CharacterBehaviour.ID.Defstance:
                            case CharacterBehaviour.ID.MoveSteal:
                                if ((Vector3)ankleBreakerCharacterList[index].state.velocity != Vector3.zero)
                                {
                                    // A negative angle between -135 and -45 breaks ankles only on
                                    // a right move, and a positive one between 45 and 135 only on
                                    // a left move. For example, -90 with isLeft false triggers,
                                    // while 90 with isLeft false does not and the victim stays in
                                    // the list.
                                    if (directionAngle > -MAX_ANGLE && directionAngle < -MIN_ANGLE)
                                    {
                                        if (!isLeft)
                                        {
                                            ankleBreakerCharacterList[index].skill.GetFBBehaviour<AnkleBreaker>().StartBreakingAnkle(character.position, Type.AnkleBreak, isLeft);
                                            ankleBreakerCharacterList.Remove(ankleBreakerCharacterList[index]);
                                        }
                                    }

                                    else if (directionAngle < MAX_ANGLE && directionAngle > MIN_ANGLE)
                                    {
                                        if (isLeft)
                                        {
                                            ankleBreakerCharacterList[index].skill.GetFBBehaviour<AnkleBreaker>().StartBreakingAnkle(character.position, Type.AnkleBreak, isLeft);
                                            ankleBreakerCharacterList.Remove(ankleBreakerCharacterList[index]);
                                        }
                                    }
                                }
                                break;
                            // A defender in auto defence stance within range is startled
                            // regardless of velocity or angle.
                            case CharacterBehaviour.ID.AutoDefstance:
                                ankleBreakerCharacterList[index].skill.GetFBBehaviour<AnkleBreaker>().StartBreakingAnkle(character.position, Type.Startled, isLeft);
                                ankleBreakerCharacterList.Remove(ankleBreakerCharacterList[index]);
                                break;
                        }
                    }
                }

                // Waits for the end of the frame, so at most one nearest victim is handled per
                // frame.
                yield return new WaitForEndOfFrame();
            }

            // Reached when the window ends or breaks early. It stops both coroutines, including
            // one started by the other trigger method.
            StopBreakingAnkles();
        }

        /// <summary>
        /// Ends both coroutines and empties the shared victim list. When no list was ever built,
        /// the debug cleanup is skipped.
        /// </summary>
        public void StopBreakingAnkles()
        {
			if (m_Hook_StopBreakingAnkles != null) {
				m_Hook_StopBreakingAnkles.Call (new object[] { this });
				return;
			}
			if (m_Fix_StopBreakingAnkles != null) {
				m_Fix_StopBreakingAnkles.Call (new object[] { this });
			}
            if (breakAnklesCoroutine != null)
            {
                StopCoroutine(breakAnklesCoroutine);
            }

            // Handles are cleared so later checks treat the coroutine as finished.
            breakAnklesCoroutine = null;

            if (freezeAnklesCoroutine != null)
            {
                StopCoroutine(freezeAnklesCoroutine);
            }

            freezeAnklesCoroutine = null;

            if (ankleBreakerCharacterList != null)
            {
                ankleBreakerCharacterList.Clear();

                RemoveDebugUI();
            }
        }

        /// <summary>
        /// Removes the sector drawing and one sphere per current list entry, using the same indexed
        /// names they were drawn with.
        /// </summary>
        public void RemoveDebugUI()
        {
			if (m_Hook_RemoveDebugUI != null) {
				m_Hook_RemoveDebugUI.Call (new object[] { this });
				return;
			}
			if (m_Fix_RemoveDebugUI != null) {
				m_Fix_RemoveDebugUI.Call (new object[] { this });
			}
            DebugUI.RemoveCircularSector("ankleBreakerSector");
            for (int i = 0; i < ankleBreakerCharacterList.Count; i++)
            {
                DebugUI.RemoveSphere("ankleBreaker" + i);
            }
        }

        /// <summary>
        /// Without a hook this always returns true.
        /// </summary>
        public override bool CanBehaviour()
        {
			if (m_Hook_CanBehaviour != null) {
				return Convert.ToBoolean (m_Hook_CanBehaviour.Call (new object[] { this })[0]);
			}
			if (m_Fix_CanBehaviour != null) {
				m_Fix_CanBehaviour.Call (new object[] { this });
			}
            return true;
        }

        /// <summary>
        /// Has no C# work of its own; only the Lua functions act here.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
			if (m_Hook_ProcessMultiBehaviour != null) {
				m_Hook_ProcessMultiBehaviour.Call (new object[] { this });
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null) {
				m_Fix_ProcessMultiBehaviour.Call (new object[] { this });
			}
        }

        public override void ProcessSingleBehaviour()
        {
			if (m_Hook_ProcessSingleBehaviour != null) {
				m_Hook_ProcessSingleBehaviour.Call (new object[] { this });
				return;
			}
			if (m_Fix_ProcessSingleBehaviour != null) {
				m_Fix_ProcessSingleBehaviour.Call (new object[] { this });
			}
            // The reaction faces the stage rim and uses the right-side variant.
            StartBreakingAnkle(Singleton<Stage>.Instance.rim.position, Type.AnkleBreak, false);
        }

        /// <summary>
        /// Runs on the victim. It switches the victim's state into this behaviour, facing
        /// targetPosition, with velocities zeroed so it stops where it stands.
        /// </summary>
        public void StartBreakingAnkle(Vector3 targetPosition, Type type, bool isLeft)
        {
			if (m_Hook_StartBreakingAnkle != null) {
				m_Hook_StartBreakingAnkle.Call (new object[] { this, targetPosition, type, isLeft });
				return;
			}
			if (m_Fix_StartBreakingAnkle != null) {
				m_Fix_StartBreakingAnkle.Call (new object[] { this, targetPosition, type, isLeft });
			}
            // Does nothing outside single play or in basic training.
            if (!GameModeHelper.singlePlay) return;
            if (GameModeHelper.isBasicTraining) return;

            // A Freeze type sets no category here.
            switch(type)
            {
                case Type.AnkleBreak:
                case Type.Startled:
                    animationInventory.SetCategory(type.ToString(), isLeft);
                    break;
            }

            gameManager.npcController.mcu.PlaySound(this.charBehavID.ToString(), MCU.Voice.Type.Null);
            Sound.Play("crash", character);

            state.behaviour = this.charBehavID;
            // The turn and local game time stamp the new state.
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.position = position.YZero();
            // Yaw is measured from the victim toward targetPosition, so the victim turns to face
            // the attacker or the rim.
            state.yaw = (targetPosition - position).Yaw();
            state.time = GameTime.local;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;

            if (GameModeHelper.singlePlay)
            {
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                // The target position comes from GetMoveStopPosition after the velocities are
                // zeroed.
                state.targetPosition = GetMoveStopPosition();
                NotifyStateChanged();

                // In skill-play training, a fever-style reaction reports success along with the
                // animation length.
                if (GameModeHelper.isTraining && Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay && state.feverStyle > 0)
                {
                    float animLength = GetAnimLength(state.charanim);
                    Singleton<GameManager>.Instance.trainingManager.FeverStyleSuccess(state.feverStyle, animLength);
                }
            }

            else
            {
                animationInventory.SetStateCategory();
                state.mecanim = null;
                state.charanim = null;
                NotifyStateChanged(true);
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                state.targetPosition = GetMoveStopPosition();
                character.SendCharacterStateImmediately(state);
            }

            // The inventory is reset after its name has been copied into the state, so the next
            // call starts from a fresh selection.
            animationInventory.Reset();
        }

		/// <summary>
		/// Static, so a hook set here applies to every AnkleBreaker. Each stays null unless
		/// assigned from outside this class.
		/// </summary>
		static LuaInterface.LuaFunction m_Hook_Initialize = null;
		static LuaInterface.LuaFunction m_Fix_Initialize = null;
		static LuaInterface.LuaFunction m_Hook_SetSector = null;
		static LuaInterface.LuaFunction m_Fix_SetSector = null;
		static LuaInterface.LuaFunction m_Hook_StopBreakingAnkles = null;
		static LuaInterface.LuaFunction m_Fix_StopBreakingAnkles = null;
		static LuaInterface.LuaFunction m_Hook_RemoveDebugUI = null;
		static LuaInterface.LuaFunction m_Fix_RemoveDebugUI = null;
		static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
		static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;
		static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour = null;
		static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour = null;
		static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour = null;
		static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour = null;
		static LuaInterface.LuaFunction m_Hook_StartBreakingAnkle = null;
		static LuaInterface.LuaFunction m_Fix_StartBreakingAnkle = null;
    }
}
