/*
 * Drives a Character with moves and button presses chosen by reinforcement-learning action
 * objects. Each frame Update builds the action character once (plus the strategy state manager and
 * action character when StrategyMode is 1) from a config picked by game mode, AI hardness and
 * whether the character shares the local user's team. It then ticks the drive-in cooldown, updates
 * the state managers, takes the next key set and turns it into move and button input. The
 * Update*Input methods call their Feed*Input only when the wanted value differs from the current
 * input flag, so events fire on press and release edges. Timestamps from triangle, circle and
 * cross edges let later presses detect combos within DOUBLE_PRESS_TIME.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Reflection;
using FB.RLFeature;
using LitJson;

namespace FB
{
    public class DeepLearningAIController : MonoBehaviour
    {
        public Character user;
        /// <summary>
        /// Passed to VectorEx.ToXZDir as the direction count when the camera-relative move vector
        /// is converted.
        /// </summary>
        public uint directions = 16;
        /// <summary>
        /// Key for the modified penetration cool time; set from the current behaviour in
        /// UpdateDriveinCool and left unchanged when the behaviour matches none of its cases.
        /// </summary>
        MentorBehaviour.ID mentor_id = MentorBehaviour.ID.DriveinCoolTime;

        /// <summary>
        /// Set on every triangle edge, press or release; a circle press within DOUBLE_PRESS_TIME of
        /// it raises a postup shoot.
        /// </summary>
        float lastPostupUpdatedTime;
        /// <summary>
        /// Set when circle is released, not pressed, so double-shoot and shoot-pass checks measure
        /// from the last circle release.
        /// </summary>
        float lastShootPressedTime;
        float lastPassPressedTime;

        const float INPUTQUEUE_LIFETIME = 0.5f;
        const float SHOOT_CANCEL_TIME = 0.15f;
        const float PASS_CANCEL_TIME = 0.15f;
        /// <summary>
        /// Window in seconds for combo presses; 0.15 means a second press 0.1 s after the first
        /// counts, one at 0.2 s does not.
        /// </summary>
        const float DOUBLE_PRESS_TIME = 0.15f;

        /// <summary>
        /// Seconds accumulated since the frame after the drive-in cooldown flag was first seen.
        /// </summary>
        private float drivein_cool_time;
        private bool first_cooldown;
        /// <summary>
        /// One flag per command index 0 to 4, rebuilt every Update from the key set's CommandIndex.
        /// </summary>
        bool[] cur = new bool[5];
        bool[] buff = new bool[5];
        RLActionCharacter actionCharacter;
        RLStrategyActionCharacter rlStrategyActionCharacter;
        RLPersonStateManager rlStateManager;
        RLStrategyStateManager rlStrategyStateManager;

        void Awake()
        {
            user = GetComponent<Character>();
            // Built on the first Update that gets past the jumpball check.
            rlStateManager = null;
        }
        /// <summary>
        /// While user.m_drivein_coolTime is set, the first frame only zeroes the timer and later
        /// frames add deltaTime until the cool time is reached; with a cool time of 1.0 and 0.25 s
        /// frames the flag clears on the fourth frame after the first.
        /// </summary>
        void UpdateDriveinCool()
        {
            switch (user.state.behaviour)
            {
                case CharacterBehaviour.ID.Drivein:
                    {
                        mentor_id = MentorBehaviour.ID.DriveinCoolTime;
                        break;
                    }
                case CharacterBehaviour.ID.Crossover:
                    {
                        mentor_id = MentorBehaviour.ID.CrossOverCoolTime;
                        break;
                    }
                case CharacterBehaviour.ID.CrossoverBack:
                    {
                        mentor_id = MentorBehaviour.ID.CrossOverBackCoolTime;
                        break;
                    }
                case CharacterBehaviour.ID.DriveinFakeBack:
                    {
                        mentor_id = MentorBehaviour.ID.DriveinFakeBackCoolTime;
                        break;
                    }
                default:
                    break;
            }

            if (user.m_drivein_coolTime)
            {
                if (!first_cooldown)
                {
                    first_cooldown = true;
                    drivein_cool_time = 0;
                }
                else
                {
                    drivein_cool_time += Time.deltaTime;
                    if (drivein_cool_time >= user.stat.GetModifiedPenetrationCoolTime(mentor_id))
                    {
                        user.m_drivein_coolTime = false;
                    }
                }
            }
            else
                first_cooldown = false;
            // Losing the ball clears both cooldown flags at once, whatever time has passed.
            if (Ball.Instance.owner != user)
            {
                user.m_drivein_coolTime = false;
                user.m_serverDrivein_coolTime = false;
            }
        }

        /// <summary>
        /// Reads x, y and z by reflection, first as public fields and otherwise as properties, and
        /// stores each as a double in a JSON object; a type with neither member for a name throws.
        /// </summary>
        private static JsonData VectorToJson<T>(T vector3)
        {
            var jsonData = new JsonData();
            jsonData.SetJsonType(JsonType.Object);
            foreach (string field in new string[] { "x", "y", "z" })
            {
                float value;
                FieldInfo fieldInfo = vector3.GetType().GetField(field);
                if (fieldInfo != null)
                {
                    value = (float)fieldInfo.GetValue(vector3);
                }
                else
                {
                    PropertyInfo propertyInfo = vector3.GetType().GetProperty(field);
                    value = (float)propertyInfo.GetValue(vector3, null);
                }
                jsonData[field] = (double)value;
            }
            return jsonData;
        }

        /// <summary>
        /// Returns null until this character's controller has run Update with StrategyMode 1; the
        /// character must carry this component.
        /// </summary>
        public static RLStrategyActionCharacter GetRLStrategyActionCharacter(Character user)
        {
            return user.GetComponent<DeepLearningAIController>().rlStrategyActionCharacter;
        }

        void Update()
        {
            if (user==null)
            {
                return;
            }
            if(ReplayManager.isReplayingMode)
            {
                return;
            }
            // Built only once; the config key is the game mode name, the hardness and whether this
            // character is on the local user's team.
            if (actionCharacter == null)
            {
                RLConfigItem config = null;
                if(GameModeHelper.singlePlay)
                {
                    config = RLAIConfig.instance.GetConfig(FBLobby2Game.Instance.gameMode.ToString(), GetSinglePlayerAIHardness(), user.team == Character.user.team);
                }
                else
                {
                    config = RLAIConfig.instance.GetConfig(FBLobby2Game.Instance.gameMode.ToString(), GetMultiplePlayerAIHardness(user), user.team == Character.user.team);
                }
                // The player count given is the number of characters on team 0.
                actionCharacter = new RLInnerActionCharacter(user, Character.GetAllByTeam(0).Count, config);
                if (RLAIConfig.instance.StrategyMode == 1)
                {
                    rlStrategyStateManager = new RLStrategyStateManager(user);
                    rlStrategyActionCharacter = new RLStrategyActionCharacter(this, user.team,config);
                }
            }
    
            RLKeySet vKey = null;
            // Cooldown ticks before the jumpball check, so it keeps running during a jumpball
            // while no input is produced.
            UpdateDriveinCool();
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.Jumpball)
                return;
            if(rlStateManager==null)
            {
                rlStateManager = new RLPersonStateManager(user);
            }
            // The strategy layer updates before the per-person state and only acts when its
            // manager says it should send.
            if (RLAIConfig.instance.StrategyMode == 1)
            {
                rlStrategyStateManager.Update();
                if (rlStrategyStateManager.ShouldSend())
                {
                    rlStrategyActionCharacter.UpdateAction(rlStrategyStateManager.StateName, true);
                }
            }
            rlStateManager.Update();

            bool shouldSend = rlStateManager.ShouldSend() ;
            // A "null" state name still updates the action, but with shouldSend false.
            if(shouldSend || rlStateManager.StateName=="null")
            {
                actionCharacter.UpdateAction(rlStateManager.StateName, shouldSend);
            }


            vKey = actionCharacter.GetNextKeySet(Time.deltaTime);
              
            // Command 3 drives the rectangle input below; during drive-in cooldown it is replaced
            // by a fresh key set.
            if (vKey.CommandIndex == 3 && user.m_drivein_coolTime == true)
            {
                vKey = new RLKeySet();
            }

            // Command 1 drives the circle input; it is dropped while this character holds the ball
            // during BallClear.
            if (vKey.CommandIndex == 1 && Ball.Instance.owner == user && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
            {
                vKey = new RLKeySet();
            }

            // One-hot: an index outside 0 to 4 leaves every button released.
            for (int i = 0; i < 5; i++)
            {
                cur[i] = vKey.CommandIndex == i;
            }

            var dir = actionCharacter.GetDirection(vKey);

            // Every input is refreshed every frame; a button absent from the key set is released
            // on this pass.
            UpdateMoveInput(dir);
            UpdateTriangleInput(cur[0]);
            UpdateCircleInput(cur[1]);
            UpdateCrossInput(cur[2]);
            UpdateRectangleInput(cur[3]);
            UpdateFeverInput(cur[4]);
            buff = cur;

        }

        /// <summary>
        /// Maps stick-style input onto the XZ plane relative to the camera, flattening its forward
        /// vector so pitch does not shrink forward motion; with no main camera (1, 0) maps to
        /// Vector3.right.
        /// </summary>
        Vector3 GetModifiedMoveFromInput(Vector2 value)
        {
            float h = value.x;
            float v = value.y;
            Vector3 targetDirection=Vector3.zero;
            if (Camera.main != null)
            {
                Transform cameraTransform = Camera.main.transform;
                Vector3 forward = Vector3.Scale(cameraTransform.forward, new Vector3(1, 0, 1)).normalized;
                targetDirection = v * forward + h * cameraTransform.right;
            }
            else
            {
                targetDirection = v * Vector3.forward + h * Vector3.right;
            }
            return VectorEx.ToXZDir(targetDirection, directions);
        }

        void FeedMoveInput(Vector3 value)
        {
            user.input.move = value;
            user.m_vInput = value;//水平向量
            // The active behaviour, when present, is told about the new move so it can react the
            // same frame.
            if (user.currentBehaviour)
            {
                user.currentBehaviour.OnMoveInputChanged(user.input.move);
            }

        }

        void UpdateMoveInput(Vector2 value)
        {
            if (!user.input.moveEnable) return;

            Vector3 moveVal = GetModifiedMoveFromInput(value); 
            // Changes of 0.1 or less are ignored, so small direction jitter does not refire move
            // events.
            if (Vector3.Distance(moveVal, user.input.move) > 0.1f && moveVal != user.input.move)
            {
                FeedMoveInput(moveVal);
            }
        }

        void FeedFeverInput(bool value)
        {
            user.input.fever = value;
            user.input.OnFeverInputChanged(value);
            if (value)
            {
                user.input.OnFeverInput();
            }
        }

        void UpdateFeverInput(bool value)
        {
            if (!user.input.feverEnable) return;

            if (user.input.fever != value)
            {
                FeedFeverInput(value);
            }
        }
        void FeedRectangleInput(bool value)
        {
            user.input.rectangle = value;
            user.input.OnRectangleInputChanged(value);
            if (value)
            {
                user.input.OnRectangleInput();
            }
        }

        void UpdateRectangleInput(bool value)
        {
            if (!user.input.rectangleEnable) return;

            if (user.input.rectangle != value)
            {
                FeedRectangleInput(value);
            }
        }

        void FeedTriangleInput(bool value)
        {
            user.input.triangle = value;
            user.input.OnTriangleInputChanged(value);
            lastPostupUpdatedTime = GameTime.local;

            if (value)
            {
                user.input.OnTriangleInput();
            }
        }

        void UpdateTriangleInput(bool value)
        {
            if (!user.input.triangleEnable) return;

            if (user.input.triangle != value)
            {
                FeedTriangleInput(value);
            }
        }

        void FeedCircleInput(bool value)
        {
            float now = GameTime.local;

            user.input.circle = value;
            user.input.OnCircleInputChaged(value);
            if (value)
            {
                user.input.OnCircleInput();
                // Fires when circle is pressed less than 0.15 s after the previous circle release.
                if (now - lastShootPressedTime < DOUBLE_PRESS_TIME)
                    user.input.OnDoubleShootInput();
                if (now - lastPostupUpdatedTime < DOUBLE_PRESS_TIME)
                    user.input.OnPostupShootInput();
            }
            else
            {
                // Measured from the user's shooting start; releasing within 0.2 s while this
                // component is enabled cancels the shot.
                float dur = GameTime.local - user.m_fStartShootingTime;
                lastShootPressedTime = now;
                if (enabled && dur <= 0.2f)
                    user.input.OnShootCancelInput();
            }
        }

        void UpdateCircleInput(bool value)
        {
            if (!user.input.circleEnable) return;

            if (user.input.circle != value)
            {
                FeedCircleInput(value);
            }
        }

        void FeedCrossInput(bool value)
        {
            float now = GameTime.local;

            user.input.cross = value;
            user.input.OnCrossInputChanged(value);

            if (value)
            {
                user.input.OnCrossInput();
                // Double pass compares with the previous cross press; shoot-pass compares with the
                // last circle release.
                if (now - lastPassPressedTime < DOUBLE_PRESS_TIME)
                    user.input.OnDoublePassInput();
                if (now - lastShootPressedTime < DOUBLE_PRESS_TIME)
                    user.input.OnShootPassInput();
                // Stamped after both checks so the press is never compared with itself.
                lastPassPressedTime = now;
            }
            else
            {
                // Releasing cross less than PASS_CANCEL_TIME after pressing it cancels the pass.
                float dur = now - lastPassPressedTime;
                if (enabled && dur < PASS_CANCEL_TIME)
                    user.input.OnPassCancelInput();
            }
        }

        void UpdateCrossInput(bool value)
        {
            if (!user.input.crossEnable) return;

            if (user.input.cross != value)
            {
                FeedCrossInput(value);
                // A cross release also clears the give-me-the-ball pass request.
                if (!value) user.giveMeTheBall_Pass = false;
            }
        }

        /// <summary>
        /// Side block is only consulted when a ShotBlock component exists; with neither component
        /// the answer is false.
        /// </summary>
        public bool CanBlock(Character user)
        {
            ShotBlock shotBlock = user.fsm.GetComponent<ShotBlock>();
            if(shotBlock!=null)
            {
                if (shotBlock.StrongCanShotBlockAI())
                    return true;

                SideBlock sideBlock = user.fsm.GetComponent<SideBlock>();
                if (sideBlock != null)
                    return sideBlock.StrongCanShotBlockAI();
            }
            return false;            
        }

        public bool CanRebound(Character user)
        {
            // Rebound is only possible while the ball is in SHOOT or PHYSICS.
            if (Ball.Instance.state.behaviour != BallBehaviour.ID.SHOOT && Ball.Instance.state.behaviour != BallBehaviour.ID.PHYSICS)
                return false;
            Rebound c = user.fsm.GetComponent<Rebound>();
            return c != null && c.StrongCanReboundAI();
        }

        public bool CanDivingcatch(Character user)
        {
            Ball ball = Ball.Instance;

            //防止無法溶解問題，投出去的球是高球的animation不溶解
            if (ball.state.behaviour == BallBehaviour.ID.SHOOT && ball.state.animation.Contains("jumpball"))
                return false;

            Divingcatch c = user.fsm.GetComponent<Divingcatch>();
            return c != null && c.CanBehaviour() && c.CanDivingCatchAI();
        }

        bool IsInFocusThreeRange(Character user)
        {
            Shoot s = user.fsm.GetComponent<Shoot>();
            return s != null && s.IsInRange();
        }

        public void OnDestroy()
        {
        }

        public static int GetMultiplePlayerAIHardness(Character character)
        {

            // ForceAI 2 makes the local user hardness 0 and every other character 3, skipping the
            // lobby lookup.
            if(RLAIConfig.instance.ForceAI==2)
            {
                if(character == Character.user)
                {
                    return 0;
                }
                else
                {
                    return 3;
                }
            }
            // The lobby entry must match both character id and team; ai_type 0 gives 0 unless
            // ForceAI is 1, and no matching entry gives 0.
            foreach (FBLobby2Game.CharacterInfo res in FBLobby2Game.Instance.characters)
            {
                if (res.characterid == character.characterid && res.team == character.team)
                {
                    if (res.ai_type == 0 && RLAIConfig.instance.ForceAI != 1)
                        return 0;
                    else
                        return 3;
                }
            }

            return 0;
        }

        public static int GetSinglePlayerAIHardness()
        {
            // Difficulty comes from the characters on the local user's opposing team.
            return RLAIConfig.instance.GetDifficulty(Character.GetAllByTeam(Character.user.opponentTeam));
        }
    }
}
