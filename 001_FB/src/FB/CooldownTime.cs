/*
 * Tracks skill cooldowns for one server-side character. It parses table rows into per-index
 * configs, files running timers under a UI button and button state, and uses callbacks to tell
 * listeners when timers start, end or block an action. Initialize must run first; on a server
 * character it subscribes to character, ball and game state events, and InitializeStructs then
 * registers each behaviour's binder and cooldown row. A cooldown starts through Activate, on
 * entering a bound behaviour, or on leaving one, and it ends through a delayed coroutine, a
 * CooldownNotice packet, a reset state event, Deactivate, or the per-frame sweep in single play.
 * Many methods first offer their call to static Lua functions, and while a highlight or replay
 * plays, adding tasks, RemoveSchedule and IsWaitingCooldown are skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class CooldownTime : MonoBehaviour
    {
        /// <summary>
        /// Initialize assigns this only for a server character; CorrectCooldownTime and the state
        /// handlers read it.
        /// </summary>
        [HideInInspector]
        public Character character;

        /// <summary>
        /// Lua entry points, one hook and one fix per method, shared by all instances. A non-null
        /// hook receives this instance and the arguments, and the C# body is skipped; a non-null
        /// fix receives the same and the C# body still runs after it. All start null, so by default
        /// only the C# code runs.
        /// </summary>
        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_InitializeStructs;
        private static LuaFunction m_Fix_InitializeStructs;
        private static LuaFunction m_Hook_InitializeDelegates;
        private static LuaFunction m_Fix_InitializeDelegates;
        private static LuaFunction m_Hook_Activate;
        private static LuaFunction m_Fix_Activate;
        private static LuaFunction m_Hook_Deactivate;
        private static LuaFunction m_Fix_Deactivate;
        private static LuaFunction m_Hook_AddSchedule;
        private static LuaFunction m_Fix_AddSchedule;
        private static LuaFunction m_Hook_RemoveSchedule;
        private static LuaFunction m_Fix_RemoveSchedule;
        private static LuaFunction m_Hook_DealyedRemoveSchedule;
        private static LuaFunction m_Fix_DealyedRemoveSchedule;
        private static LuaFunction m_Hook_OnCharacterStateChanged;
        private static LuaFunction m_Fix_OnCharacterStateChanged;
        private static LuaFunction m_Hook_HandlePacket;
        private static LuaFunction m_Fix_HandlePacket;
        private static LuaFunction m_Hook_OnBallStateChanged;
        private static LuaFunction m_Fix_OnBallStateChanged;
        private static LuaFunction m_Hook_OnGameStateChanged;
        private static LuaFunction m_Fix_OnGameStateChanged;
        private static LuaFunction m_Hook_Update;
        private static LuaFunction m_Fix_Update;

        /// <summary>
        /// Cooldown configs keyed by table row index; InitializeStructs(int) fills each index once
        /// and later code only reads them.
        /// </summary>
        private Dictionary<int, CooldownTimeStruct> cooldownTimeDictionary = new Dictionary<int, CooldownTimeStruct>();
        /// <summary>
        /// Which cooldown index each character behaviour starts, and whether it starts on entering
        /// the behaviour (startFromScratch) or on leaving it.
        /// </summary>
        private Dictionary<CharacterBehaviour.ID, CooldownTimeBinderStruct> cooldownTimeBinderDictionray = new Dictionary<CharacterBehaviour.ID, CooldownTimeBinderStruct>();
        /// <summary>
        /// Running tasks grouped by button, then by button state. InitializeStructs creates empty
        /// buckets for every button and state a config names, and AddSchedule only adds to buckets
        /// that already exist, so an index that was never initialized schedules nothing.
        /// </summary>
        private Dictionary<UIControlButton.ID, Dictionary<UIControlButton.State, List<CooldownTaskStruct>>> cooldownTaskDictionary = new Dictionary<UIControlButton.ID, Dictionary<UIControlButton.State, List<CooldownTaskStruct>>>();
        /// <summary>
        /// Reverse maps from a character, ball or game behaviour to the cooldown indices it resets.
        /// Every index put here is added to cooldownTimeDictionary in the same InitializeStructs
        /// call, so the state handlers index that dictionary directly.
        /// </summary>
        private Dictionary<CharacterBehaviour.ID, List<int>> resetCharacterBehaviourDictionary = new Dictionary<CharacterBehaviour.ID, List<int>>();
        private Dictionary<BallBehaviour.ID, List<int>> resetBallBehaviourDictionary = new Dictionary<BallBehaviour.ID, List<int>>();
        private Dictionary<GameBehaviour.ID, List<int>> resetGameBehaviourDictionary = new Dictionary<GameBehaviour.ID, List<int>>();

        public delegate void OnButtonAdded(UIControlButton.ID id, UIControlButton.State state, CooldownTaskStruct? timeStruct);
        public delegate void OnButtonChanged(bool value, CooldownTimeStruct? timeStruct, CooldownTaskStruct? tastStruct);
        public delegate void OnButtonRemoved(UIControlButton.ID id, UIControlButton.State state, CooldownTaskStruct? timeStruct);
        public delegate void OnScheduleAdded(CooldownTaskStruct? taskStruct);
        public delegate void OnScheduleRemoved(CooldownTaskStruct? taskStruct);
        public delegate void OnWaitingCooldown(CharacterBehaviour.ID characterBehaviourID);
        /// <summary>
        /// onButtonAdded and onButtonRemoved fire only for the local user's character
        /// (Character.user), and except in Update only when the config has disableButton set.
        /// </summary>
        public OnButtonAdded onButtonAdded;
        public OnButtonRemoved onButtonRemoved;
        public OnScheduleRemoved onScheduleRemoved;
        public OnScheduleAdded onScheduleAdded;
        public OnButtonChanged onButtonChanged;
        public OnWaitingCooldown onWaitingCooldown;

        /// <summary>
        /// Read from GameModeHelper on each access; when true, Update also sweeps expired tasks
        /// each frame, alongside the coroutines.
        /// </summary>
        private bool isSinglePlayer { get { return GameModeHelper.singlePlay; } }

        public void Initialize(Character character)
        {
            if (m_Hook_Initialize != null)
            {
                m_Hook_Initialize.Call(new object[] { this, character });
                return;
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this, character });
            }

            // Only the server-side character keeps cooldowns and subscribes to state events. Any
            // other copy switches the component off, which stops Update and turns
            // InitializeStructs(CharacterBehaviour.ID) into a no-op.
            if (character.server)
            {
                this.character = character;
                InitializeDelegates();
            }
            else
            {
                enabled = false;
            }
        }

        /// <summary>
        /// Registers the binder row for a behaviour, then its cooldown row. It does nothing on a
        /// disabled component, when the table has no row for the behaviour, or when the behaviour
        /// is already registered, so a second call adds no second exit subscription.
        /// </summary>
        public void InitializeStructs(CharacterBehaviour.ID characterBehaviourID)
        {
            if (enabled)
            {
                CooldownTimeBinderTable.Row cooldownTimeBinderRow = CooldownTimeBinderTable.Find_characterBehaviourID((int)characterBehaviourID);
                if (cooldownTimeBinderRow != null && !cooldownTimeBinderDictionray.ContainsKey(characterBehaviourID))
                {
                    CooldownTimeBinderStruct cooldownTimeBinderStruct;
                    cooldownTimeBinderStruct = new CooldownTimeBinderStruct();
                    cooldownTimeBinderStruct.index = cooldownTimeBinderRow.index;
                    cooldownTimeBinderStruct.startFromScratch = cooldownTimeBinderRow.startFromScratch;

                    // A binder that does not start from scratch starts its cooldown when the
                    // behaviour ends, so OnCharacterStateExit joins that behaviour's exit
                    // delegate; startFromScratch binders are started on entry by
                    // OnCharacterStateChanged instead.
                    if (!cooldownTimeBinderStruct.startFromScratch && character != null)
                    {
                        CharacterBehaviour characterBehaviour = character.GetFBBehaviour(characterBehaviourID);
                        if (characterBehaviour != null)
                        {
                            characterBehaviour.onExitDelegate += character.skill.cooldownTime.OnCharacterStateExit;
                        }
                    }

                    cooldownTimeBinderDictionray.Add(characterBehaviourID, cooldownTimeBinderStruct);
                    // Several behaviours may bind the same index; the inner call ignores an index
                    // that is already loaded.
                    InitializeStructs(cooldownTimeBinderRow.index);
                }
            }
        }

        /// <summary>
        /// Parses one cooldown row into a CooldownTimeStruct, creates its empty task buckets and
        /// reset entries, and stores it. A missing row or an index already loaded leaves everything
        /// unchanged.
        /// </summary>
        public void InitializeStructs(int index)
        {
            if (m_Hook_InitializeStructs != null)
            {
                m_Hook_InitializeStructs.Call(new object[] { this, index });
                return;
            }
            if (m_Fix_InitializeStructs != null)
            {
                m_Fix_InitializeStructs.Call(new object[] { this, index });
            }

            CooldownTimeTable.Row cooldownTimeRow = CooldownTimeTable.Find_index(index);
            if (cooldownTimeRow != null && !cooldownTimeDictionary.ContainsKey(cooldownTimeRow.index))
            {
                CooldownTimeStruct cooldownTimeStruct;
                cooldownTimeStruct = new CooldownTimeStruct();

                InitializeList<MentorBehaviour.ID>(ref cooldownTimeStruct.mentorBehaviourList, cooldownTimeRow.mentorBehaviourID);
                InitializeList<CharacterBehaviour.ID>(ref cooldownTimeStruct.characterBehaviourList, cooldownTimeRow.characterBehaviourID);

                cooldownTimeStruct.cooldownTime = cooldownTimeRow.cooldownTime;

                cooldownTimeStruct.disableButton = cooldownTimeRow.disableButton;
                InitializeList<UIControlButton.ID>(ref cooldownTimeStruct.buttonTypeList, cooldownTimeRow.buttonType);
                InitializeList<UIControlButton.State>(ref cooldownTimeStruct.buttonConditionList, cooldownTimeRow.buttonCondition);

                // Every button type is paired with every condition: two buttons and three
                // conditions give six buckets, and each is shared with any other config naming the
                // same pair.
                for (int i = 0; i < cooldownTimeStruct.buttonTypeList.Count; i++)
                {
                    for (int j = 0; j < cooldownTimeStruct.buttonConditionList.Count; j++)
                    {
                        if (!cooldownTaskDictionary.ContainsKey(cooldownTimeStruct.buttonTypeList[i]))
                        {
                            cooldownTaskDictionary.Add(cooldownTimeStruct.buttonTypeList[i], new Dictionary<UIControlButton.State, List<CooldownTaskStruct>>());
                        }
                        if (!cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]].ContainsKey(cooldownTimeStruct.buttonConditionList[j]))
                        {
                            cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]].Add(cooldownTimeStruct.buttonConditionList[j], new List<CooldownTaskStruct>());
                        }
                    }
                }

                // Each reset behaviour maps back to this index, so a state event finds the
                // cooldowns it clears without scanning every config.
                InitializeList<CharacterBehaviour.ID>(ref cooldownTimeStruct.resetCharacterBehaviourList, cooldownTimeRow.resetCharacterBehaviourID);
                SetView<CharacterBehaviour.ID>(ref resetCharacterBehaviourDictionary, cooldownTimeStruct.resetCharacterBehaviourList, cooldownTimeRow.index);

                InitializeList<BallBehaviour.ID>(ref cooldownTimeStruct.resetBallBehaviourList, cooldownTimeRow.resetBallBehaviourID);
                SetView<BallBehaviour.ID>(ref resetBallBehaviourDictionary, cooldownTimeStruct.resetBallBehaviourList, cooldownTimeRow.index);

                InitializeList<GameBehaviour.ID>(ref cooldownTimeStruct.resetGameBehaviourList, cooldownTimeRow.resetGameBehaviourID);
                SetView<GameBehaviour.ID>(ref resetGameBehaviourDictionary, cooldownTimeStruct.resetGameBehaviourList, cooldownTimeRow.index);

                // Added after the reset maps; together with the ContainsKey check above, this
                // parses each index only once.
                cooldownTimeDictionary.Add(cooldownTimeRow.index, cooldownTimeStruct);
            }
        }

        /// <summary>
        /// Appends value to the list under each key in list, creating lists as needed. A key
        /// repeated in list gets value appended once per repeat.
        /// </summary>
        private void SetView<T>(ref Dictionary<T, List<int>> dictionary, List<T> list, int value)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (!dictionary.ContainsKey(list[i]))
                {
                    dictionary.Add(list[i], new List<int>());
                }
                dictionary[list[i]].Add(value);
            }
        }

        /// <summary>
        /// Subscribes the state handlers of character.skill.cooldownTime to the character, the ball
        /// and the game manager. The ball and game subscriptions are made only if those instances
        /// exist when this runs.
        /// </summary>
        private void InitializeDelegates()
        {
            if (m_Hook_InitializeDelegates != null)
            {
                m_Hook_InitializeDelegates.Call(new object[] { this });
                return;
            }
            if (m_Fix_InitializeDelegates != null)
            {
                m_Fix_InitializeDelegates.Call(new object[] { this });
            }

            if (character != null)
            {
                character.stateChangedDelegate += character.skill.cooldownTime.OnCharacterStateChanged;

                if (Ball.Instance != null)
                {
                    Ball.Instance.stateChangedDelegate += character.skill.cooldownTime.OnBallStateChanged;
                }
                if (GameManager.Instance != null)
                {
                    GameManager.Instance.stateChangedDelegate += character.skill.cooldownTime.OnGameStateChanged;
                }
            }
        }

        /// <summary>
        /// Replaces list with a new list holding the values Split&lt;T&gt; returns from the table
        /// text split on braces and commas. The parameter is ref because the target is a field of a
        /// local struct, and the new list must land in that struct.
        /// </summary>
        private void InitializeList<T>(ref List<T> list, string stringToSplit)
        {
            list = new List<T>();
            var temp = stringToSplit.Split<T>('{', ',', '}');
            for (int i = 0; i < temp.Length; i++)
            {
                list.Add(temp[i]);
            }
        }

        /// <summary>
        /// Applies each mentor stat change to the base time in list order and clamps at zero after
        /// every step, so order matters: a base of 10 with changes -12 then +5 gives 0, then 5, not
        /// 3. It reads character, which only a server instance has.
        /// </summary>
        private float CorrectCooldownTime(List<MentorBehaviour.ID> mentorBehaviourList, float cooldownTime)
        {
            float pass = cooldownTime;
            for (int i = 0; i < mentorBehaviourList.Count; i++)
            {
                float timeChange = character.GetApplySpecificStat(mentorBehaviourList[i], 0f);
                pass = Mathf.Max(0f, pass + timeChange);
            }
            return pass;
        }

        /// <summary>
        /// Settings of one cooldown index. Although it is a struct, its lists are references, so
        /// the copies passed to AddSchedule and the coroutines share the same lists.
        /// </summary>
        public struct CooldownTimeStruct
        {
            public float cooldownTime;
            public List<MentorBehaviour.ID> mentorBehaviourList;
            public List<CharacterBehaviour.ID> characterBehaviourList;
            public List<CharacterBehaviour.ID> resetCharacterBehaviourList;
            public List<BallBehaviour.ID> resetBallBehaviourList;
            public List<GameBehaviour.ID> resetGameBehaviourList;
            public bool disableButton;
            public List<UIControlButton.ID> buttonTypeList;
            public List<UIControlButton.State> buttonConditionList;
        }

        private struct CooldownTimeBinderStruct
        {
            public int index;
            public bool startFromScratch;
        }

        /// <summary>
        /// One running timer for one character behaviour. The duration is fixed when the task is
        /// made, so later mentor stat changes do not move endTime; all times are
        /// Time.realtimeSinceStartup seconds.
        /// </summary>
        public struct CooldownTaskStruct
        {
            public int index;
            public CharacterBehaviour.ID characterBehaviourID;
            public float startTime;
            private float cooldownTime;
            public CooldownTaskStruct(int index, CharacterBehaviour.ID characterBehaviourID, float startTime, float cooldownTime)
            {
                this.index = index;
                this.characterBehaviourID = characterBehaviourID;
                this.startTime = startTime;
                this.cooldownTime = cooldownTime;
            }
            /// <summary>
            /// For example, a start of 3.0 with a duration of 2.5 ends at 5.5.
            /// </summary>
            public float endTime
            {
                get { return startTime + cooldownTime; }
            }
        }

        /// <summary>
        /// Starts the cooldown for index now and launches the coroutine that clears it once its
        /// tasks end; an index not loaded by InitializeStructs is ignored. A second call before the
        /// end adds a second set of tasks and a second coroutine.
        /// </summary>
        public void Activate(int index)
        {
            if (m_Hook_Activate != null)
            {
                m_Hook_Activate.Call(new object[] { this, index });
                return;
            }
            if (m_Fix_Activate != null)
            {
                m_Fix_Activate.Call(new object[] { this, index });
            }

            if (cooldownTimeDictionary.ContainsKey(index))
            {
                CooldownTimeStruct cooldownTimeStruct = cooldownTimeDictionary[index];
                AddSchedule(index, cooldownTimeStruct);
                StartCoroutine(DealyedRemoveSchedule(index, cooldownTimeStruct));
            }
        }

        /// <summary>
        /// Ends every running task early through RemoveSchedule, which fires the removal callbacks.
        /// </summary>
        public void Deactivate()
        {
            if (m_Hook_Deactivate != null)
            {
                m_Hook_Deactivate.Call(new object[] { this });
                return;
            }
            if (m_Fix_Deactivate != null)
            {
                m_Fix_Deactivate.Call(new object[] { this });
            }

            foreach(Dictionary<UIControlButton.State, List<CooldownTaskStruct>> dictionary in cooldownTaskDictionary.Values)
            {
                foreach(List<CooldownTaskStruct> list in dictionary.Values)
                {
                    // RemoveSchedule can remove several entries from this same list, so the index
                    // is clamped to the new count before stepping down. With three tasks and i =
                    // 2, if the call removes two, the next i is min(2, 1) - 1 = 0; if nothing is
                    // removed, as in replay mode, i simply drops by one and the loop still ends.
                    for (int i = list.Count - 1; i >= 0; i = Mathf.Min(i, list.Count) - 1)
                    {
                        int index = list[i].index;
                        if (cooldownTimeDictionary.ContainsKey(index))
                        {
                            RemoveSchedule(index, cooldownTimeDictionary[index]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates one task per existing bucket and per listed character behaviour, all starting
        /// now: two buttons, one condition and three behaviours make six tasks.
        /// </summary>
        private void AddSchedule(int index, CooldownTimeStruct cooldownTimeStruct)
        {
            if (m_Hook_AddSchedule != null)
            {
                m_Hook_AddSchedule.Call(new object[] { this, index, cooldownTimeStruct });
                return;
            }
            if (m_Fix_AddSchedule != null)
            {
                m_Fix_AddSchedule.Call(new object[] { this, index, cooldownTimeStruct });
            }

            if (ReplayManager.isHighlightMode || ReplayManager.isReplayingMode) { return; }

            for (int i = 0; i < cooldownTimeStruct.buttonTypeList.Count; i++)
            {
                for (int j = 0; j < cooldownTimeStruct.buttonConditionList.Count; j++)
                {
                    if (cooldownTaskDictionary.ContainsKey(cooldownTimeStruct.buttonTypeList[i]) && cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]].ContainsKey(cooldownTimeStruct.buttonConditionList[j]))
                    {
                        for (int k = 0; k < cooldownTimeStruct.characterBehaviourList.Count; k++)
                        {
                            // The corrected duration is recomputed for each task from the
                            // character's current mentor stats.
                            CooldownTaskStruct cooldownTaskStruct = new CooldownTaskStruct(index, cooldownTimeStruct.characterBehaviourList[k], Time.realtimeSinceStartup, CorrectCooldownTime(cooldownTimeStruct.mentorBehaviourList, cooldownTimeStruct.cooldownTime));
                            cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]][cooldownTimeStruct.buttonConditionList[j]].Add(cooldownTaskStruct);
                            if (onScheduleAdded != null) { onScheduleAdded(cooldownTaskStruct); }
                            // Button-added fires only when the config disables its button and this
                            // is the local user's character.
                            if (cooldownTimeStruct.disableButton && character == Character.user && onButtonAdded != null) { onButtonAdded(cooldownTimeStruct.buttonTypeList[i], cooldownTimeStruct.buttonConditionList[j], cooldownTaskStruct); }
                            if (DebugUI.isOn)
                            {
                                DebugUI.Text("CooldownTaskStart", cooldownTaskStruct.characterBehaviourID.ToString() + "\t" + cooldownTaskStruct.startTime + ":" + cooldownTaskStruct.endTime);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends index early: for each bucket and listed behaviour, it notifies listeners and drops
        /// the tasks that match both that behaviour and index.
        /// </summary>
        private void RemoveSchedule(int index, CooldownTimeStruct cooldownTimeStruct)
        {
            if (m_Hook_RemoveSchedule != null)
            {
                m_Hook_RemoveSchedule.Call(new object[] { this, index, cooldownTimeStruct });
                return;
            }
            if (m_Fix_RemoveSchedule != null)
            {
                m_Fix_RemoveSchedule.Call(new object[] { this, index, cooldownTimeStruct });
            }

            if (ReplayManager.isHighlightMode || ReplayManager.isReplayingMode) { return; }

            for (int i = 0; i < cooldownTimeStruct.buttonTypeList.Count; i++)
            {
                for (int j = 0; j < cooldownTimeStruct.buttonConditionList.Count; j++)
                {
                    if (cooldownTaskDictionary.ContainsKey(cooldownTimeStruct.buttonTypeList[i]) && cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]].ContainsKey(cooldownTimeStruct.buttonConditionList[j]))
                    {
                        for (int k = 0; k < cooldownTimeStruct.characterBehaviourList.Count; k++)
                        {
                            // Find takes the first task for the behaviour, whatever its index, and
                            // returns default(CooldownTaskStruct) on a miss, never null. The
                            // nullable therefore always has a value, and the ID.None test is what
                            // screens out a miss.
                            CooldownTaskStruct? cooldownTaskStruct = cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]][cooldownTimeStruct.buttonConditionList[j]].Find(x => x.characterBehaviourID == cooldownTimeStruct.characterBehaviourList[k]);
                            if (cooldownTaskStruct.Value.characterBehaviourID != CharacterBehaviour.ID.None)
                            {
                                // Listeners hear about the task only when that first match belongs
                                // to this index; the RemoveAll below drops every task with this
                                // behaviour and index either way.
                                if (index == cooldownTaskStruct.Value.index)
                                {
                                    if (onScheduleRemoved != null) { onScheduleRemoved(cooldownTaskStruct); }
                                    if (cooldownTimeStruct.disableButton && character == Character.user && onButtonRemoved != null) { onButtonRemoved(cooldownTimeStruct.buttonTypeList[i], cooldownTimeStruct.buttonConditionList[j], cooldownTaskStruct); }
                                }
                                cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]][cooldownTimeStruct.buttonConditionList[j]].RemoveAll(x => x.characterBehaviourID == cooldownTaskStruct.Value.characterBehaviourID && x.index == index);
                                if (DebugUI.isOn)
                                {
                                    DebugUI.Text("CooldownTaskEnd", cooldownTaskStruct.Value.characterBehaviourID + "\t" + Time.realtimeSinceStartup);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Coroutine that waits out the tasks of index and then clears them bucket by bucket, using
        /// the config copy taken when it started. If RemoveSchedule or another coroutine cleared
        /// the index in the meantime, the final RemoveAll in a bucket removes nothing.
        /// </summary>
        private IEnumerator DealyedRemoveSchedule(int index, CooldownTimeStruct cooldownTimeStruct)
        {
            if (m_Hook_DealyedRemoveSchedule != null)
            {
                m_Hook_DealyedRemoveSchedule.Call(new object[] { this, index, cooldownTimeStruct });
                yield break;
            }
            if (m_Fix_DealyedRemoveSchedule != null)
            {
                m_Fix_DealyedRemoveSchedule.Call(new object[] { this, index, cooldownTimeStruct });
            }

            // Waits are measured from the time each task is checked. A task whose end time has
            // already passed is cleared without yielding.
            for (int i = 0; i < cooldownTimeStruct.buttonTypeList.Count; i++)
            {
                for (int j = 0; j < cooldownTimeStruct.buttonConditionList.Count; j++)
                {
                    if (cooldownTaskDictionary.ContainsKey(cooldownTimeStruct.buttonTypeList[i]) && cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]].ContainsKey(cooldownTimeStruct.buttonConditionList[j]))
                    {
                        // The first task of this index in the bucket sets the wait for the whole
                        // bucket.
                        CooldownTaskStruct? structCheck = cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]][cooldownTimeStruct.buttonConditionList[j]].Find(x => x.index == index);
                        if(structCheck.Value.characterBehaviourID != CharacterBehaviour.ID.None)
                        {
                            // For example, an end of 12.0 checked at 10.5 gives a 1.5 s wait.
                            // WaitForSeconds counts scaled game time, while endTime is in real
                            // seconds since startup.
                            float cooldownTime = structCheck.Value.endTime - Time.realtimeSinceStartup;
                            if(cooldownTime > 0f)
                            {
                                yield return new WaitForSeconds(cooldownTime);
                            }

                            for (int k = 0; k < cooldownTimeStruct.characterBehaviourList.Count; k++)
                            {
                                // This lookup matches on behaviour alone, so the callbacks report
                                // the first task of that behaviour in the bucket, which may carry
                                // another index.
                                CooldownTaskStruct? removedStruct = cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]][cooldownTimeStruct.buttonConditionList[j]].Find(x => x.characterBehaviourID == cooldownTimeStruct.characterBehaviourList[k]);
                                if (removedStruct.Value.characterBehaviourID != CharacterBehaviour.ID.None)
                                {
                                    if (onScheduleRemoved != null) { onScheduleRemoved(removedStruct); }
                                    if (cooldownTimeStruct.disableButton && character == Character.user && onButtonRemoved != null) { onButtonRemoved(cooldownTimeStruct.buttonTypeList[i], cooldownTimeStruct.buttonConditionList[j], removedStruct); }
                                    if (DebugUI.isOn)
                                    {
                                        DebugUI.Text("CooldownTaskEnd", removedStruct.Value.characterBehaviourID + "\t" + Time.realtimeSinceStartup);
                                    }
                                }
                            }
                            // Removes every task of this index from the bucket, including those
                            // whose behaviour the loop above did not report.
                            cooldownTaskDictionary[cooldownTimeStruct.buttonTypeList[i]][cooldownTimeStruct.buttonConditionList[j]].RemoveAll(x => x.index == index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the task in the bucket with the most time left, or null when the bucket is
        /// missing, empty, or holds only tasks already past their end. With ends at 12 and 15 and a
        /// current time of 10, the remaining times are 2 and 5, so the task ending at 15 is
        /// returned.
        /// </summary>
        public CooldownTaskStruct? GetStructLongestRemaining(UIControlButton.ID id, UIControlButton.State state)
        {
            CooldownTaskStruct? longest = null;
            if (cooldownTaskDictionary.Count > 0)
            {
                if (cooldownTaskDictionary.ContainsKey(id))
                {
                    if (cooldownTaskDictionary[id].Count > 0 && cooldownTaskDictionary[id].ContainsKey(state))
                    {
                        if (cooldownTaskDictionary[id][state].Count > 0)
                        {
                            float totalTime = 0f;
                            float currentTime = Time.realtimeSinceStartup;
                            for (int i = 0; i < cooldownTaskDictionary[id][state].Count; i++)
                            {
                                float cooldownTime = cooldownTaskDictionary[id][state][i].endTime - currentTime;
                                if (cooldownTime> totalTime)
                                {
                                    totalTime = cooldownTime;
                                    longest = cooldownTaskDictionary[id][state][i];
                                }
                            }
                        }
                    }
                }
            }
            return longest;
        }

        private void OnCharacterStateChanged(CharacterState characterState)
        {
            if (m_Hook_OnCharacterStateChanged != null)
            {
                m_Hook_OnCharacterStateChanged.Call(new object[] { this, characterState });
                return;
            }
            if (m_Fix_OnCharacterStateChanged != null)
            {
                m_Fix_OnCharacterStateChanged.Call(new object[] { this, characterState });
            }

            if (ReplayManager.isHighlightMode || ReplayManager.isReplayingMode) { return; }

            // Entering a behaviour bound with startFromScratch starts its cooldown. The index
            // comes from the binder of character.currentBehaviour rather than
            // characterState.behaviour, and the indexer requires that binder to exist.
            if (cooldownTimeBinderDictionray.ContainsKey(characterState.behaviour))
            {
                if (cooldownTimeBinderDictionray[characterState.behaviour].startFromScratch)
                {
                    int index = cooldownTimeBinderDictionray[character.currentBehaviour.charBehavID].index;
                    AddSchedule(index, cooldownTimeDictionary[index]);
                }
            }

            // Every cooldown the new behaviour resets then ends early. Because this runs after the
            // start above, a behaviour that both starts and resets the same index removes the
            // tasks it just added.
            if (resetCharacterBehaviourDictionary.ContainsKey(characterState.behaviour))
            {
                for (int i = 0; i < resetCharacterBehaviourDictionary[characterState.behaviour].Count; i++)
                {
                    int index = resetCharacterBehaviourDictionary[characterState.behaviour][i];
                    RemoveSchedule(index, cooldownTimeDictionary[index]);
                }
            }
        }

        /// <summary>
        /// For each index in the CooldownNotice that is loaded, starts the delayed removal, which
        /// waits for any time still remaining and then clears the tasks. An empty list or an
        /// unknown index does nothing.
        /// </summary>
        public void HandlePacket(CooldownNotice cooldownNotice)
        {
            if (m_Hook_HandlePacket != null)
            {
                m_Hook_HandlePacket.Call(new object[] { this, cooldownNotice });
                return;
            }
            if (m_Fix_HandlePacket != null)
            {
                m_Fix_HandlePacket.Call(new object[] { this, cooldownNotice });
            }

            if (cooldownNotice.endIndex.Count > 0)
            {
                for (int i = 0; i < cooldownNotice.endIndex.Count; i++)
                {
                    if (cooldownTimeDictionary.ContainsKey(cooldownNotice.endIndex[i]))
                    {
                        if (DebugUI.isOn)
                        {
                            DebugUI.Text("CooldownTaskPacket", cooldownNotice.endIndex[i] + "\t" + Time.realtimeSinceStartup);
                        }

                        StartCoroutine(DealyedRemoveSchedule(cooldownNotice.endIndex[i], cooldownTimeDictionary[cooldownNotice.endIndex[i]]));
                    }
                }
            }
        }

        /// <summary>
        /// Ends early every cooldown that the ball's new behaviour resets; each index found here
        /// was loaded together with its reset entry, so the dictionary lookup finds it.
        /// </summary>
        private void OnBallStateChanged(BallState ballState)
        {
            if (m_Hook_OnBallStateChanged != null)
            {
                m_Hook_OnBallStateChanged.Call(new object[] { this, ballState });
                return;
            }
            if (m_Fix_OnBallStateChanged != null)
            {
                m_Fix_OnBallStateChanged.Call(new object[] { this, ballState });
            }

            if (ReplayManager.isHighlightMode || ReplayManager.isReplayingMode) { return; }

            if (resetBallBehaviourDictionary.ContainsKey(ballState.behaviour))
            {
                for (int i = 0; i < resetBallBehaviourDictionary[ballState.behaviour].Count; i++)
                {
                    int index = resetBallBehaviourDictionary[ballState.behaviour][i];
                    RemoveSchedule(index, cooldownTimeDictionary[index]);
                }
            }
        }

        /// <summary>
        /// Same as the ball handler, driven by the game's new behaviour.
        /// </summary>
        private void OnGameStateChanged(GameState gameState)
        {
            if (m_Hook_OnGameStateChanged != null)
            {
                m_Hook_OnGameStateChanged.Call(new object[] { this, gameState });
                return;
            }
            if (m_Fix_OnGameStateChanged != null)
            {
                m_Fix_OnGameStateChanged.Call(new object[] { this, gameState });
            }

            if (ReplayManager.isHighlightMode || ReplayManager.isReplayingMode) { return; }

            if (resetGameBehaviourDictionary.ContainsKey(gameState.behaviour))
            {
                for (int i = 0; i < resetGameBehaviourDictionary[gameState.behaviour].Count; i++)
                {
                    int index = resetGameBehaviourDictionary[gameState.behaviour][i];
                    RemoveSchedule(index, cooldownTimeDictionary[index]);
                }
            }
        }

        /// <summary>
        /// Runs when a behaviour bound without startFromScratch exits. It reads the binder of
        /// character.currentBehaviour, not the behaviour passed in; if that behaviour has no binder
        /// or starts from scratch, nothing is scheduled.
        /// </summary>
        private void OnCharacterStateExit(CharacterBehaviour.ID nextCharacterBehaviourID)
        {
            if (ReplayManager.isHighlightMode || ReplayManager.isReplayingMode) { return; }

            if (cooldownTimeBinderDictionray.ContainsKey(character.currentBehaviour.charBehavID))
            {
                if (!cooldownTimeBinderDictionray[character.currentBehaviour.charBehavID].startFromScratch)
                {
                    int index = cooldownTimeBinderDictionray[character.currentBehaviour.charBehavID].index;
                    AddSchedule(index, cooldownTimeDictionary[index]);
                }
            }
        }

        /// <summary>
        /// Reports whether a behaviour is blocked by any task still held in a bucket, whatever its
        /// end time, and passes the blocking ID to onWaitingCooldown. It always returns false
        /// during a highlight or replay.
        /// </summary>
        public bool IsWaitingCooldown(CharacterBehaviour.ID characterBehaviourID)
        {
            if (ReplayManager.isHighlightMode || ReplayManager.isReplayingMode) { return false; }

            foreach (Dictionary<UIControlButton.State, List<CooldownTaskStruct>> dictionary in cooldownTaskDictionary.Values)
            {
                foreach (List<CooldownTaskStruct> list in dictionary.Values)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // A pending MoveSteal task also blocks Steal, but only when the character
                        // has a MoveSteal behaviour and its input says it is moving; the listener
                        // is then told MoveSteal, not Steal.
                        if (list[i].characterBehaviourID == CharacterBehaviour.ID.MoveSteal && characterBehaviourID == CharacterBehaviour.ID.Steal)
                        {
                            MoveSteal steal = character.skill.GetFBBehaviour<MoveSteal>();
                            if (steal != null)
                            {
                                bool isMoving = character.input.isMoving;
                                if (isMoving)
                                {
                                    if (onWaitingCooldown != null) { onWaitingCooldown(CharacterBehaviour.ID.MoveSteal); }
                                    return true;
                                }
                            }
                        }

                        if (list[i].characterBehaviourID == characterBehaviourID)
                        {
                            if (onWaitingCooldown != null) { onWaitingCooldown(characterBehaviourID); }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// In single play, tasks are also dropped here every frame once they pass their end time,
        /// each with its removal callbacks.
        /// </summary>
        private void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(new object[] { this });
                return;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(new object[] { this });
            }

            if (isSinglePlayer)
            {
                foreach (KeyValuePair<UIControlButton.ID, Dictionary<UIControlButton.State, List<CooldownTaskStruct>>> buttonPair in cooldownTaskDictionary)
                {
                    foreach (KeyValuePair<UIControlButton.State, List<CooldownTaskStruct>> statePair in buttonPair.Value)
                    {
                        List<CooldownTaskStruct> list = statePair.Value;
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i].endTime < Time.realtimeSinceStartup)
                            {
                                CooldownTaskStruct? structCheck = list[i];
                                if (onScheduleRemoved != null) { onScheduleRemoved(structCheck); }
                                // This button callback checks only for the user's character, not
                                // the config's disableButton flag, which this loop never looks up.
                                if (character == Character.user && onButtonRemoved != null) { onButtonRemoved(buttonPair.Key, statePair.Key, structCheck); }
                                list.RemoveAt(i);
                            }
                        }
                    }
                }
            }
        }
    }
}
