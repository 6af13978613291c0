/*
 * Drives the training scene: it prepares the user character, its equipped skills and the AI
 * helpers, then moves between the Free, Description, AutoUse and SkillPlay states. Each state
 * change goes through UpdateTrainingState, which loads, plays or clears a recorded demonstration,
 * swaps the active TrainingBehaviour and sets user input. Description and AutoUse replay a stored
 * record, and each call of PlayRecord counts down, so the fourth play hands control to SkillPlay.
 * In SkillPlay, character state callbacks compare the performed behaviour with the current
 * training and start a delayed success animation. Awake must run before Initialize, which needs
 * Character.user and the AI controller to exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Collections;

namespace FB
{
    [ExecuteInEditMode]
    public class TrainingManager : MonoBehaviour
    {
        /// <summary>
        /// Filled in Initialize from UserSkillDataInterface and passed to the UI as the list of
        /// characters the player can choose.
        /// </summary>
        private List<CharacterData> characterList = null;
        [Serializable]
        public enum State
        {
            Free,
            Description,
            AutoUse,
            SkillPlay
        }

        private const string HOME = "HOME";
        private const string AWAY = "AWAY";
        private const string NONE = "NONE";

        /// <summary>
        /// Cache of TrainingBehaviour objects keyed by skill id, so each id is created by
        /// TrainingBehaviourFactory once and reused on later visits; key 0 is the Free state's
        /// behaviour.
        /// </summary>
        private Dictionary<int, TrainingBehaviour> trainingBundle = new Dictionary<int, TrainingBehaviour>();
        private TrainingBehaviour currentTraining = null;
        /// <summary>
        /// Gives None until UpdateSkillBehaviour has set a current training.
        /// </summary>
        public CharacterBehaviour.ID currentBehaviour {
            get {
                if (this.currentTraining != null)
                {
                    return this.currentTraining.ID;
                }
                else
                {
                    return CharacterBehaviour.ID.None;
                }
            }
        }

        private State _trainingState = State.Free;
        public State trainingState
        {
            get
            {
                return this._trainingState;
            }
        }

        /// <summary>
        /// Holds the caller's list itself after UpdateLearnedList, so later Add and Remove calls
        /// change that same list.
        /// </summary>
        private List<int> learnedList = new List<int>();

        private Recorder recorder;
        private CharacterBehaviour.ID RecorderID;

        private UserControl userControl;
        private Vector3 _characterStartPosition = Vector3.zero;
        private Vector3 _ballStartPosition = new Vector3(0, 0.12f, 8.15f);
        public TrainingAIController aiController;

        public Animator animator;

        [SerializeField]
        private UITrainingMenu trainingMenu = null;

        public Recorder.Mode GetRecorderMode()
        {
            if (null == this.recorder)
            {
                return Recorder.Mode.None;
            }

            return this.recorder.mode;
        }

        public CharacterBehaviour.ID GetRecorderID()
        {
            return this.RecorderID;
        }

        public Vector3 characterStartPosition
        {
            get
            {
                return this._characterStartPosition;
            }
            set
            {
                this._characterStartPosition = value;
            }
        }

        public Vector3 ballStartPosition
        {
            get
            {
                return this._ballStartPosition;
            }
            set
            {
                this._ballStartPosition = value;
            }
        }

        private float _characterStartYaw = 0f;
        public float characterStartYaw
        {
            get
            {
                return this._characterStartYaw;
            }
            set
            {
                this._characterStartYaw = value;
            }
        }

        public UITrainingMenu ui
        {
            get
            {
                return this.trainingMenu;
            }
        }

        /// <summary>
        /// True only in training mode with a manager present, while the state is not SkillPlay and
        /// the recorder is not recording; for example, an AutoUse replay yields true, while
        /// SkillPlay yields false.
        /// </summary>
        public static bool forceSkillAutoPlaySuccess
        {
            get
            {
                if (GameModeHelper.isTraining)
                {
                    var instance = Singleton<GameManager>.Instance.trainingManager;
                    if (instance == null)
                    {
                        return false;
                    }
                    if (instance.trainingState != State.SkillPlay && instance.recordMode != Recorder.Mode.Record)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        /// <summary>
        /// Gets Recorder and TrainingAIController from this same GameObject and hides the success
        /// animator until DisplaySuccessCoroutine turns it on.
        /// </summary>
        public void Awake()
        {
            resultCount = 4;
            recorder = GetComponent<Recorder>();
            aiController = GetComponent<TrainingAIController>();

            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            animator.gameObject.SetActive(false);
        }

        /// <summary>
        /// The AI controller is initialized before it and the user control are handed the shared
        /// recorder, so both feed the same record.
        /// </summary>
        public bool Initialize()
        {
            aiController.Initialize();

            userControl = Character.user.GetComponent<UserControl>();
            userControl.AssignRecorder(recorder);
            aiController.AssignRecorder(recorder);

            // PlayRecord is handed to the recorder with the loop flag, and each call of it
            // advances the countdown that ends in SkillPlay.
            recorder.SetLoop(true, PlayRecord);

            characterList = UserSkillDataInterface.GetAllPlayers();

            Character.user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.Winner, 0);

			Character.user.skill.fever.TrainingFeverConsumption();

            ui.Initialize(characterList, CharacterTable.Find_id(Character.user.modelIndex).characterid, (int)Character.user.skill.fever.id);

            UpdateTrainingState(State.Free);

            Character.user.skill.fever.MaximumFever();

            // Appends rather than replaces, so these styles join whatever originFeverStyles
            // already holds; ResetCharacterSkills later clears and refills it.
            if(Character.user.skill.equippedFeverSytles.Count > 0)
            {
                this.originFeverStyles.AddRange(Character.user.skill.equippedFeverSytles);
            }

            Singleton<GameManager>.Instance.manual = true;
            Singleton<GameManager>.Instance.ui.SetLoadingUI(false);
            Singleton<GameManager>.Instance.ui.plays.antenna.SetActive(false);
            Singleton<SoundManager>.Instance.Training_Sound("LivingNoise");
            HostController.UpdateGameBehaviour(GameBehaviour.ID.MatchWaiting);

            return true;
        }

		/// <summary>
		/// Stores the given list reference, not a copy.
		/// </summary>
		public void UpdateLearnedList(List<int> _learnedList)
		{
			this.learnedList = _learnedList;
		}

		/// <summary>
		/// Picks the row whose skin_index is 1 among the character's rows; returns null when the
		/// table has no rows or none with that skin.
		/// </summary>
		public CharacterTable.Row GetCharTable(CharacterData data)
		{
			CharacterTable.Row temp = null;
			var tempTable = CharacterTable.FindAll_characterid(data.characterID);
			if (tempTable != null)
				temp = tempTable.Find(x => x.skin_index == 1);
			return temp;
		}

		public void UpdateCharacterData(CharacterData data)
		{
			Ball.Reset(Define.POS_FREETHROW);
			// Rebuilds animations for three body shapes, the chosen character's and the first two
			// AI helpers', so aiController.helper needs at least two entries.
			Singleton<GameManager>.Instance.animationContainer.ResetCharacterAnimationWithNewBodyShapes(
				new string[] {
					CharacterTable.Find_characterid(data.characterID).bodyShape, 
					this.aiController.helper[0].table.bodyShape, 
					this.aiController.helper[1].table.bodyShape,
				});

			CharacterTable.Row temp = null;
			temp = GetCharTable(data);
			// With no skin-1 row the method stops here, after the ball and animations were already
			// reset but before the model, skills and UI change.
			if (temp == null)
				return;

			Character.ResetModelToCharacter(Character.user, temp.id, 1);
			Character.user.Reset(Define.POS_FREETHROW, 0f);
			Singleton<SoundManager>.Instance.ResetSettingCharacterSounds();
			Character.user.effect.Reset();

			ResetCharacterSkills(data.characterID);

			// The fever skill is generated after ResetCharacterSkills so it reflects the newly
			// equipped styles, and its id is passed on to the UI.
			var feverSkillId = Character.user.skill.GenerateFeverSkill();
			Character.user.skill.fever.TrainingFeverConsumption();

			ui.OnCharacterChanged(data, feverSkillId);
			UpdateTrainingState(State.Free);
			Singleton<CameraManager>.Instance.ResetCameraPosition();
		}

		/// <summary>
		/// Sorts the character's equipped skills into three lists: fever styles, passives, and
		/// everything else including every related skill.
		/// </summary>
		public void ResetCharacterSkills(int characterID)
		{
			var skillList = UserSkillDataInterface.GetEquipedSkills(characterID);
			var FBSkillList = new List<uint>();
			var FeverSkill = new List<uint>();
			var PassiveSkill = new List<uint>();

			foreach (SkillData skill in skillList)
			{
				// Related skills always go to FBSkillList, whatever the type of the parent; for
				// example, a fever style with two related skills adds two ids there and itself to
				// FeverSkill.
				var relSkillInfos = Character.user.skill.GetRelatedSkillInfoList(skill.id);
				for (var relIdx = 0; relIdx < relSkillInfos.Count; relIdx++)
				{
					FBSkillList.Add(relSkillInfos[relIdx].id);
				}
				// Fever style lookup comes first, so a skill found in both tables counts only as a
				// fever style.
				if (SkillFeverStyleTable.Find_id(skill.id) != null)
				{
					FeverSkill.Add((uint)skill.id);
				}
				else if (SkillPassiveTable.Find_id(skill.id) != null)
				{
					PassiveSkill.Add((uint)skill.id);
				}
				else
				{
					FBSkillList.Add((uint)skill.id);
				}
			}

			// The fever styles are kept so UpdateSkillBehaviour can restore them after a single
			// style was equipped for a demonstration.
			originFeverStyles.Clear();
			originFeverStyles.AddRange(FeverSkill);

			Character.user.skill.ResetSkills(FBSkillList, FeverSkill);
			Character.user.stat.statuesEffect.ResetPassiveSkill(PassiveSkill);
		}

		// 멘토화면에서 Free상태로 전환할때 사용하는 함수
        public void UpdateTrainingState(State nextState)
        {
            // Reuses the current training's id so only the state changes; with no current training
            // the id is 0.
            var id = 0;
            if (currentTraining != null)
            {
                id = (int)currentTraining.ID;
            }
            UpdateTrainingState(nextState, id);
        }

		public UnityEngine.UI.Text m_textCount;

        //멘토화면에서 스킬아이콘을 누르거나 Free상태로 전환할때 사용하는 함수
        public void UpdateTrainingState(State nextState, int id)
        {
			// Every state change hides the countdown text and restarts its counter at 4.
			m_textCount.enabled = false;
			resultCount = 4;
			count = 0;

            // The team is read from the training being left, because UpdateSkillBehaviour swaps
            // currentTraining later in this method; an aiTeam of HOME keeps the user's team,
            // anything else moves the user to the opposing team.
            if (currentTraining != null)
            {
                // user와 ai가 팀을 바꿀 수 있도록 지원함.
                if (currentTraining.table != null)
                {
                    CharacterManager.ChangeCharacterTeam(Character.user, currentTraining.table.aiTeam == FB.TrainingManager.HOME ? Character.user.team : Character.OpponentTeam(Character.user.team));
                }
            }

            // Stays false for Free and SkillPlay, and for Description or AutoUse when no record
            // exists for the id.
            bool isPlay = false;
            switch (nextState)
            {
                case State.Description:
                case State.AutoUse:
                    // LoadRecord copies the stored start positions first, so PlayRecord resets the
                    // scene to the record's layout.
                    isPlay = LoadRecord((CharacterBehaviour.ID)id);
                    if (isPlay)
                    {
                        PlayRecord();
                    }
                    else
                    {
                        //Free의 초기화값과 동일하게 해줌.
                        ClearRecord(FB.Define.POS_FREETHROW, FB.Define.POS_FREETHROW, 0, false);                        
                    }
                    break;
                case State.Free:
                    // Free always uses the id-0 behaviour, whatever id was passed.
                    id = 0;
                    ArcadeTargetInfo.cameraMovement.Reset();
                    ClearRecord();
                    break;
                case State.SkillPlay:
                    ArcadeTargetInfo.cameraMovement.Reset();
                    ClearRecord();
                    break;
            }
            // The state is stored before the behaviour, input and UI updates so they see the new
            // value.
            _trainingState = nextState;

            UpdateSkillBehaviour(id);
            UpdateUserInputControl(_trainingState);
            ui.OnTrainingStateChanged(id, _trainingState);

            // A Description or AutoUse request without a record leaves input disabled and shows
            // the work progress panel instead of a replay.
            if (!isPlay)
            {
                if (nextState == State.AutoUse || nextState == State.Description)
                {
                    ui.ActiveWorkProgressPanel(true);
                }
            }

            Singleton<CameraManager>.Instance.ResetCameraPosition();
        }

        public static bool CheckConstrainedSkill(CharacterBehaviour.ID id, FB.Character character)
        {
            if (Singleton<GameManager>.Instance.trainingManager == null) { return false; }
            return Singleton<GameManager>.Instance.trainingManager._CheckConstrainedSkill(id, character);
        }

        // 스킬들 사용가능 조건
        private bool _CheckConstrainedSkill(CharacterBehaviour.ID id, FB.Character character)
        {
            // Always false, so CheckConstrainedSkill never reports a skill as constrained.
            return false;
        }

        /// <summary>
        /// Ends the current training, makes the one for id current, then restores the previous
        /// skill's fever styles and prepares the new skill's behaviours.
        /// </summary>
        public void UpdateSkillBehaviour(int id)
        {
            if (currentTraining != null)
            {
                currentTraining.OnExit();
            }

            // Creates the behaviour only on the first request for this id; later calls reuse the
            // cached object.
            if (!trainingBundle.ContainsKey(id))
            {
                trainingBundle.Add(id, TrainingBehaviourFactory.Create(id));
            }
            // Captured before currentTraining is replaced, so the previous skill can be restored
            // below.
            CharacterBehaviour.ID preID = currentTraining != null ? currentTraining.ID : CharacterBehaviour.ID.None;
            currentTraining = trainingBundle[id];

            currentTraining.SetAI();

            // A previous fever style maps to its connect_skill, since that is the behaviour the
            // character actually runs.
            SkillFeverStyleTable.Row settingData = SkillFeverStyleTable.Find_id((int)preID);
            if (settingData != null)
            {
                preID = (CharacterBehaviour.ID)settingData.connect_skill;
            }

            // When the previous behaviour exists, the equipped fever styles go back to
            // originFeverStyles before anything new is equipped.
            var preBehaviour = Character.user.GetFBBehaviour(preID);
            if (preBehaviour != null)
            {
                Character.user.skill.equippedFeverSytles.Clear();
                Character.user.skill.equippedFeverSytles.AddRange(originFeverStyles);
                Character.user.skill.UpdateEquippedFeverStyle(Character.user.skill.equippedFeverSytles);
                preBehaviour.ResetSetAnimationInventory();
            }

            // A fever style id equips only that style, then id becomes its connect_skill, so the
            // lookup below uses the linked behaviour.
            SkillFeverStyleTable.Row feverRow = SkillFeverStyleTable.Find_id(id);
            if (feverRow != null)
            {
                Character.user.skill.equippedFeverSytles.Clear();
                Character.user.skill.equippedFeverSytles.Add((uint)id);
                Character.user.skill.UpdateEquippedFeverStyle(Character.user.skill.equippedFeverSytles);
                id = feverRow.connect_skill;
            }

            var behaviourList = new List<CharacterBehaviour>(){
                Character.user.GetFBBehaviour((CharacterBehaviour.ID)id),
            };
            // When the character has no such behaviour, it is generated together with all of its
            // related skills, with the requested id first in the list.
            if (behaviourList[0] == null)
            {
                behaviourList.Clear();
                var relSkillInfos = Character.user.skill.GetRelatedSkillInfoList(id);
                var skills = new List<uint>(){
                        (uint)id
                    };
                for (var relIdx = 0; relIdx < relSkillInfos.Count; relIdx++)
                {
                    skills.Add(relSkillInfos[relIdx].id);
                }

                for (var skillIdx = 0; skillIdx < skills.Count; skillIdx++)
                {
                    behaviourList.Add(Character.user.skill.GenerateFBBehaviour(skills[skillIdx], 1));
                }
            }

            // Only the first entry is checked; when it exists, every listed behaviour is reset,
            // initialized and given cooldown structures, then the cooldown UI is rebuilt.
            if (behaviourList[0] != null)
            {
                for (var behaviourID = 0; behaviourID < behaviourList.Count; behaviourID++)
                {
                    behaviourList[behaviourID].ResetSetAnimationInventory();
                    behaviourList[behaviourID].Initialize();
                    Character.user.skill.cooldownTime.InitializeStructs(behaviourList[behaviourID].charBehavID);
                }
                Singleton<GameManager>.Instance.ui.plays.cooldownTime.Initialize(Character.user);
            }

            // Every behaviour in fsmSkillList is initialized again after the skill change.
            if (Character.user != null)
            {
                for (var idx = 0; idx < Character.user.fsmSkillList.Length; idx++)
                {
                    Character.user.GetFBBehaviour(Character.user.fsmSkillList[idx]).Initialize();
                }
            }
        }

        /// <summary>
        /// Counts as success only in SkillPlay and only when the reported behaviour is the current
        /// training's.
        /// </summary>
        public bool OnCharacterStateChanged(CharacterBehaviour.ID ID)
        {
            if (trainingState != State.SkillPlay) { return false; }

            if (ID == currentTraining.ID)
            {
                Success();
                return true;
            }
            return false;
        }

        /// <summary>
        /// In SkillPlay, returns true and starts Success when the new state's behaviour matches the
        /// current training, except for the listed two-step skills.
        /// </summary>
        public bool OnCharacterStateChanged(CharacterState prevState, CharacterState state)
        {
            if (trainingState != State.SkillPlay) { return false; }

            // The listed skills return false here and must report success through another call
            // such as Success or FeverStyleSuccess.
            switch (currentTraining.ID)
            {
                case CharacterBehaviour.ID.StealAndCatch:
                case CharacterBehaviour.ID.DefenseSteal:
                case CharacterBehaviour.ID.MoveSteal:
                case CharacterBehaviour.ID.BlockAndCatch:
                case CharacterBehaviour.ID.SideBlock:
                case CharacterBehaviour.ID.FeverVolleyballBlocking:
                case CharacterBehaviour.ID.Chipout:
                case CharacterBehaviour.ID.PowerRebound:
                case CharacterBehaviour.ID.OnemanAlleyoop:
				case CharacterBehaviour.ID.TipIn:
				case CharacterBehaviour.ID.FeverChargeShot:
				case CharacterBehaviour.ID.Divingcatch:
					{
						//NOTE : 이스틸, 블럭, 사이드블럭, 피버 발리블럭, 칩아웃
						//NOTE : 이 스킬들은 2번동작을 완료후에 성공결과를 보여줘야 함으로,
						//NOTE : 특히 불렛타임등의 특수모드가 실행될때는 조건이 달라진다.
						return false;
					}
				// Any skill not listed succeeds as soon as the character enters a state of that
				// behaviour.
				default:
                    {
                        //NOTE : 나머지 액션은 바로 성공결과를 보여줘도 됨. 이후 State는 Success를 사용한다.
                        if (state.behaviour == currentTraining.ID)
                        {
                            Success();
                            return true;
                        }
                    }break;
            }
            return false;
        }

        // 2번동작 종료
        public void StopSuccess()
        {
            // Stops both stages: the delay started by Success and the display coroutine started by
            // name, which can only be stopped by that same name.
            StopCoroutine(successCoroutine);
            StopCoroutine("DisplaySuccessCoroutine");
        }

		/// <summary>
		/// Only a current training flagged isFeverStyle whose ID equals the given id, during
		/// SkillPlay, counts as success.
		/// </summary>
		public void FeverStyleSuccess(uint id, float delay = 0f)
		{
			if (trainingState != State.SkillPlay) { return; }

			if (id == (uint)currentTraining.ID && currentTraining.isFeverStyle)
			{
				Success(delay);
			}
		}

        /// <summary>
        /// Keeps the last coroutine started by Success so StopSuccess can cancel it.
        /// </summary>
        Coroutine successCoroutine = null;
        // action 종료
        public void Success(float delay = 0f)
        {
            // Success waits delay seconds, then the table's successType seconds, before the
            // animation plays; for example, delay 0.5 and successType 1 trigger it after 1.5
            // seconds.
            successCoroutine = StartCoroutine(DelayedSuccessCoroutine(delay));
        }

        /// <summary>
        /// Starts the display stage by name so StopSuccess can stop it by name.
        /// </summary>
        IEnumerator DelayedSuccessCoroutine(float delay)
        {
            yield return new WaitForSeconds(delay);
            StartCoroutine("DisplaySuccessCoroutine");
        }

        /// <summary>
        /// The animator object is switched on here because Awake deactivated it.
        /// </summary>
        IEnumerator DisplaySuccessCoroutine()
        {
            // successType from the current training's table is used as a wait in seconds.
            float delay = currentTraining.table.successType;
            yield return new WaitForSeconds(delay);
            if (!animator.gameObject.activeInHierarchy)
            {
                animator.gameObject.SetActive(true);
            }
            animator.SetTrigger("Success");
        }

        /// <summary>
        /// Puts the ball, the user and the camera back to the given layout; the nametag flag is
        /// cleared before the team UI refresh.
        /// </summary>
        private static void ResetTraining(Vector3 ballStartPosition, Vector3 characterStartPosition, float characterStartYaw)
        {            
            Ball.Reset(ballStartPosition);
            Character.user.ui.nametag.isInitialized = false;
            Singleton<CharacterManager>.Instance.UpdateTeamUI();
            Character.user.Reset(characterStartPosition, characterStartYaw);
            Singleton<CameraManager>.Instance.ResetCameraPosition();
        }

        /// <summary>
        /// All six input flags are on for states the player controls, and off for the replayed
        /// states.
        /// </summary>
        private static void UpdateUserInputControl(State state)
        {
            switch (state)
            {
                case State.Free:
                case State.SkillPlay:
                    Character.user.input.SetControlEnable(true, true, true, true, true, true);
                    break;
                case State.Description:
                case State.AutoUse:
                    Character.user.input.SetControlEnable(false, false, false, false, false, false);
                    break;
            }
        }

        /// <summary>
        /// Reads the recorder's mode with no null check, unlike GetRecorderMode.
        /// </summary>
        public Recorder.Mode recordMode
        {
            get
            {
                return recorder.mode;
            }
        }

        public float recordTime
        {
            get
            {
                return recorder.time;
            }
        }

        // 러닝리스트.
        public void AddLearnedList(CharacterBehaviour.ID skillID)
        {
            // List.Add allows the same id more than once.
            this.learnedList.Add((int)skillID); 
        }

        /// <summary>
        /// List.Remove takes out only the first matching id.
        /// </summary>
        public void RemoveLearnedList (CharacterBehaviour.ID skillID)
        {
            this.learnedList.Remove((int)skillID);
        }

        /// <summary>
        /// Returns None when the game has no training manager, so callers outside training mode get
        /// a neutral answer.
        /// </summary>
        public static Recorder.Mode GetRecordMode()
        {
            if (Singleton<GameManager>.Instance.trainingManager == null)
            {
                return Recorder.Mode.None;
            }
            return Singleton<GameManager>.Instance.trainingManager.recordMode;
        }

		/// <summary>
		/// count rises by one per PlayRecord call and resultCount minus count is shown, so the text
		/// reads 3, 2, 1, then 0 before SkillPlay begins.
		/// </summary>
		public float count;
		public float resultCount;
		/// <summary>
		/// Resets to the stored start layout, enables input and switches the recorder to Record, so
		/// the player's moves become the new demonstration.
		/// </summary>
		public void StartRecord()
        {
			ResetTraining(ballStartPosition, characterStartPosition, characterStartYaw);
            aiController.ResetDelayTime();
            Character.user.input.SetControlEnable(true, true, true, true, true, true);
            recorder.mode = Recorder.Mode.Record;
            Character.user.ChangeCharacterBehavior(CharacterBehaviour.ID.None);
        }

        public void StopRecord()
        {
            recorder.mode = Recorder.Mode.Stop;
        }

        /// <summary>
        /// Replays the record from the stored start layout with user input off, the user and AI
        /// subscribed to the recorder's feeds and the AI moved to its start.
        /// </summary>
        public void PlayRecord()
        {
			m_textCount.enabled = true;

            Character.user.skill.cooldownTime.Deactivate();
            ResetTraining(ballStartPosition, characterStartPosition, characterStartYaw);
            Character.user.input.SetControlEnable(false, false, false, false, false, false);
            userControl.SubscribeFeeds();
            aiController.SubscribeFeeds();
            aiController.ResetAiPosition();
            recorder.mode = Recorder.Mode.Play;
            Character.user.ChangeCharacterBehavior(CharacterBehaviour.ID.None);

			// Worked case: with resultCount 4, the fourth call makes count 4, which passes 3, so
			// SkillPlay begins.
			count += 1f;
			float result = resultCount - count;
			m_textCount.text = result.ToString();
			// UpdateTrainingState already resets count and resultCount; the lines after it repeat
			// that reset.
			if (count > 3f)
			{
				UpdateTrainingState(State.SkillPlay);

				m_textCount.enabled = false;
				count = 0;
				resultCount = 4;
			}
        }

        /// <summary>
        /// Resets to the free-throw layout with the character at a fixed spot facing yaw 0, turns
        /// input on and puts the recorder in None.
        /// </summary>
        public void ClearRecord()
        {
            ResetTraining(Define.POS_FREETHROW, new Vector3(0, 0.12f, 10f), 0f);
            Character.user.input.SetControlEnable(true, true, true, true, true, true);
            recorder.mode = Recorder.Mode.None;
            Character.user.ChangeCharacterBehavior(CharacterBehaviour.ID.None);
        }

        /// <summary>
        /// Unlike the other overload, input follows controlEnable and the character's behaviour is
        /// left unchanged.
        /// </summary>
        public void ClearRecord(Vector3 ballStartPosition, Vector3 characterStartPosition, float characterStartYaw, bool controlEnable)
        {
            ResetTraining(ballStartPosition, characterStartPosition, characterStartYaw);
            Character.user.input.SetControlEnable(controlEnable, controlEnable, controlEnable, controlEnable, controlEnable, controlEnable);
            recorder.mode = Recorder.Mode.None;
        }

        /// <summary>
        /// Stores the current start position, yaw and ball position with the recording.
        /// </summary>
        public void SaveRecord(string path)
        {
            recorder.Save(path, characterStartPosition, characterStartYaw, ballStartPosition);
        }

        /// <summary>
        /// Returns false and leaves the start positions unchanged when no record exists for the id.
        /// </summary>
        public bool LoadRecord(CharacterBehaviour.ID id)
        {
            var record = recorder.Load(id);
            if (record == null)
            {
                return false;
            }
            // These stored values are what StartRecord, PlayRecord and SaveRecord use when they
            // reset or save the scene.
            RecorderID = id;
            characterStartPosition = record.characterStartPosition;
            characterStartYaw = record.characterStartYaw;
            ballStartPosition = record.ballPosition;
            return true;
        }

        // 피버타임 후 변경된 피버스킬을 되돌리기 위해 보관
        private List<uint> originFeverStyles = new List<uint>();
    }
}
