/*
 * Drives one on-screen action button: the four face buttons plus a control-change button. Each
 * frame it picks the button's sprite, label and touchability from the game phase, the ball's
 * behaviour, the user character's team and skills, and the current input. Awake registers the
 * instance in a static slot for its ID and fills unset state sprites with the own-ball art. It
 * also subscribes to the user's cooldown add/remove events, which start and stop per-task
 * coroutines that fill a shade image. Every method with a static Lua pair checks it first: a hook
 * replaces the C# body, while a fix runs and then the C# body continues.
 */
using UnityEngine;
using LuaInterface;
using System;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 1591

namespace FB
{
	public class UIControlButton : MonoBehaviour
	{
		/// <summary>
		/// Chooses the static slot set in Awake, the joypad button that presses it in Update, and
		/// which cooldown events the start/stop handlers accept.
		/// </summary>
		public ID id;

		/// <summary>
		/// The last State applied by EnableButton, starting at None; a change triggers a fresh
		/// cooldown lookup, and the fill coroutine compares against it.
		/// </summary>
		State state;
		Collider2D touchCollider;
		Image image;
		/// <summary>
		/// The cooldown task with the longest remaining time for this id and state, refreshed on
		/// every state change and on each cooldown start or stop; only the coroutine whose
		/// behaviour ID matches it draws the shade.
		/// </summary>
		CooldownTime.CooldownTaskStruct? currentLongestRemainTask = null;
		/// <summary>
		/// Outer key is the cooldown task index, inner key the behaviour ID, value the running fill
		/// coroutine; an entry's presence blocks a second coroutine for the same task.
		/// </summary>
		Dictionary<int,Dictionary<CharacterBehaviour.ID, Coroutine>> charBehavIDCoroutineDictionary = new Dictionary<int, Dictionary<CharacterBehaviour.ID, Coroutine>>();

		[Header("Components")]
		public Image shadeImage;

		[Header("OwnBall")]
		public Sprite ownBallSprite;
		public Sprite ownBallPressedSprite;
		public string ownBallText;

		[Header("LooseBall")]
		public Sprite looseBallSprite;
		public Sprite looseBallPressedSprite;
		public string looseBallText;

		[Header("Attack")]
		public Sprite attackSprite;
		public Sprite attackPressedSprite;
		public string attackText;

		[Header("Defence")]
		public Sprite defenceSprite;
		public Sprite defencePressedSprite;
		public string defenceText;

		[Header("Disable")]
		public Sprite disableSprite;

		[Header("Description")]
		public Text buttonText;

		/// <summary>
		/// Filled in Awake, one per ID; if two buttons share an ID, the later Awake overwrites the
		/// earlier one. The control-change slot is set only in team-control mode.
		/// </summary>
		public static  UIControlButton circleButton 		= null;
		public static UIControlButton crossButton 		= null;
		public static UIControlButton rectangleButton 	= null;
		public static UIControlButton triangleButton 	= null;
		public static UIControlButton controlChangeButton 	= null;
		public enum ID
		{
			CIRCLE,
			CROSS,
			RECTANGLE,
			TRIANGLE,
			CONTROLCHANGE
		}

		public enum State
		{
			None,
			OwnBall,
			LooseBall,
			Attack,
			Defence
		}
        
        static LuaFunction m_Hook_Awake = null;
        static LuaFunction m_Fix_Awake = null;
		void Awake()
		{
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }
            if (m_Fix_Awake != null)
            {
                m_Fix_Awake.Call(this);
            }

			// Both components are taken from this GameObject and used without null checks by
			// EnableButton, DisableButton and the input tests.
			image = GetComponent<Image>();
			touchCollider = GetComponent<Collider2D>();

			switch (id)
			{
				case ID.CIRCLE:
					circleButton = this;
					break;
				case ID.CROSS:
					crossButton = this;
					break;
				case ID.RECTANGLE:
					rectangleButton = this;
					break;
				case ID.TRIANGLE:
					triangleButton = this;
					break;
			case ID.CONTROLCHANGE:
				// Outside team-control mode the control-change button deactivates and returns
				// here. It therefore skips the sprite fallbacks and never subscribes to cooldown
				// events.
				if(!GameModeHelper.isTeamControl())
                {
					gameObject.SetActive(false);
					return;
                }
					
				controlChangeButton = this;
				break;
			}

			// Each state's art left empty in the inspector falls back to the own-ball art, so all
			// states show the own-ball look unless given their own. The disable sprite has no
			// fallback.
			if (looseBallSprite == null)
				looseBallSprite = ownBallSprite;

			if (attackSprite == null)
				attackSprite = ownBallSprite;

			if (defenceSprite == null)
				defenceSprite = ownBallSprite;

			if (looseBallPressedSprite == null)
				looseBallPressedSprite = ownBallPressedSprite;

			if (attackPressedSprite == null)
				attackPressedSprite = ownBallPressedSprite;

			if (defencePressedSprite == null)
				defencePressedSprite = ownBallPressedSprite;

			// The subscription happens only if a user character exists when Awake runs; a button
			// created before that never receives cooldown events.
			if(Character.user != null)
            {
				Character.user.skill.cooldownTime.onButtonAdded += StartFillAmountCoroutine;
				Character.user.skill.cooldownTime.onButtonRemoved+=StopFillAmountCoroutine;
            }
        }


        static LuaFunction m_Hook_Update = null;
        static LuaFunction m_Fix_Update = null;
        // Update is called once per frame
        void Update()
		{
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(this);
            }

            // With no user character or an active popup, the frame is skipped and the button keeps
            // whatever look it had.
            if (!Character.user) return;

			if (Singleton<GameManager>.Instance.ui.popUp.isPopUpActive)
				return;

			// forceTouch lets other code press the button as if touched, but it only counts on the
			// touch path below.
			bool isTouched = InputEx.IsTouched(touchCollider) || forceTouch;
			bool isX = JoypadManager.X;
			bool isY = JoypadManager.Y;
			bool isA = JoypadManager.A;
			bool isB = JoypadManager.B;
			bool isL2 = JoypadManager.L2;

			// While any key or joypad button is held and the button is not touched, the joypad
			// mapping alone decides the pressed look, and the return keeps the touch result from
			// overriding it. Example: on CROSS with A held, isPress is false, so CROSS shows
			// unpressed even if forceTouch is set. IsPressed here also has a side effect that can
			// hand the user back from AI.
			if (Input.anyKey || isA || isB || isX || isY || isL2)
                {
                    if (!IsPressed())
                    {
	                    bool isPress =
		                    ( id == ID.RECTANGLE 		&& isY ) ||
		                    ( id == ID.CIRCLE 	&& isA ) ||
		                    ( id == ID.CROSS 	&& isX ) ||
		                    ( id == ID.TRIANGLE 	&& isB ) ||
		                    ( id == ID.CONTROLCHANGE && isL2);
                        ChangeButtonSprite(isPress);
                        return;
					}
                }

            ChangeButtonSprite(isTouched);
				
		}

        static LuaFunction m_Hook_ApplyCooldownTime = null;
        static LuaFunction m_Fix_ApplyCooldownTime = null;
        /// <summary>
        /// Has no C# body beyond the hook dispatch, so any behaviour comes from the assigned Lua
        /// function.
        /// </summary>
        void ApplyCooldownTime()
		{
            if (m_Hook_ApplyCooldownTime != null)
            {
                m_Hook_ApplyCooldownTime.Call(this);
                return;
            }
            if (m_Fix_ApplyCooldownTime != null)
            {
                m_Fix_ApplyCooldownTime.Call(this);
            }
		}
        static LuaFunction m_Hook_InjectDebugFlag = null;
        static LuaFunction m_Fix_InjectDebugFlag = null;
        /// <summary>
        /// Reports three debug flags per face button to the UIJoystick: a touch flag, a force flag,
        /// and a key flag. The key flag is true only when a key is held, the collider is not
        /// touched, and the named input button is down. The named buttons match the Update mapping
        /// (CIRCLE to A, CROSS to X, RECTANGLE to Y, TRIANGLE to B); CONTROLCHANGE reports nothing.
        /// </summary>
        void InjectDebugFlag()
		{
            if (m_Hook_InjectDebugFlag != null)
            {
                m_Hook_InjectDebugFlag.Call(this);
                return;
            }
            if (m_Fix_InjectDebugFlag != null)
            {
                m_Fix_InjectDebugFlag.Call(this);
            }
			// press flag 
			switch (id)
			{
				case ID.CIRCLE:
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Circle_Touch, InputEx.IsTouched (touchCollider));
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Circle_Key, Input.anyKey && !InputEx.IsTouched (touchCollider) && Input.GetButton ("A Button"));
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Circle_Force, forceTouch);
					break;
				case ID.CROSS:
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Cross_Touch, InputEx.IsTouched (touchCollider));
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Cross_Key, Input.anyKey && !InputEx.IsTouched (touchCollider) && Input.GetButton ("X Button"));
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Cross_Force, forceTouch);
					break;
				case ID.RECTANGLE:
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Rectangle_Touch, InputEx.IsTouched (touchCollider));
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Rectangle_Key, Input.anyKey && !InputEx.IsTouched (touchCollider) && Input.GetButton ("Y Button"));
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Rectangle_Force, forceTouch);
					break;
				case ID.TRIANGLE:
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Triangle_Touch, InputEx.IsTouched (touchCollider));
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Triangle_Key, Input.anyKey && !InputEx.IsTouched (touchCollider) && Input.GetButton ("B Button"));
					Singleton<UIJoystick>.Instance.UpdateDebugButtonFlag (DebugButtonFlag.Triangle_Force, forceTouch);
					break;
				case ID.CONTROLCHANGE:
					break;
			}
		}

        static LuaFunction m_Hook_ChangeButtonSprite = null;
        static LuaFunction m_Fix_ChangeButtonSprite = null;
        /// <summary>
        /// A decision table nested by game phase, then ball behaviour, then the user's team and
        /// ball ownership, then button id. Unlisted phases and PASS leave the button untouched, as
        /// does SHOOT during BallClear. No inner switch lists CONTROLCHANGE, so this method never
        /// changes the control-change button.
        /// </summary>
        void ChangeButtonSprite(bool isPressed)
		{
            if (m_Hook_ChangeButtonSprite != null)
            {
                m_Hook_ChangeButtonSprite.Call(this, isPressed);
                return;
            }
            if (m_Fix_ChangeButtonSprite != null)
            {
                m_Fix_ChangeButtonSprite.Call(this, isPressed);
            }

			Ball ball = Singleton<Ball>.Instance;

			switch(Singleton<GameManager>.Instance.state.behaviour)
			{
				case GameBehaviour.ID.MatchWaiting:
				case GameBehaviour.ID.Playing:

					// While the game is waiting or playing, the ball's behaviour picks the layout
					// below.
					switch (ball.state.behaviour)
					{
						// For a free ball, CROSS becomes a loose-ball button labelled with the
						// "SKILLNAME304" localization key when the user has the Divingcatch
						// behaviour. The other face buttons show attack or defence by team.
						case BallBehaviour.ID.PHYSICS:

							if (Character.user.IsAttackTeam ())
							{
								switch (id)
								{
								case ID.CROSS:
									if (Character.user.skill.GetFBBehaviour(CharacterBehaviour.ID.Divingcatch)){
										EnableButton(isPressed, "SKILLNAME304", looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                    }
									else{
										EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
                                    }
									break;
								case ID.CIRCLE:
								case ID.RECTANGLE:
								case ID.TRIANGLE:
									EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
									break;
								}

							}
                            else
                            {
								
								switch (id)
								{
								case ID.CROSS:
									if (Character.user.skill.GetFBBehaviour(CharacterBehaviour.ID.Divingcatch)){
										EnableButton(isPressed, "SKILLNAME304", looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                    }
									else{
										EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
                                    }
									break;
								case ID.CIRCLE:
								case ID.RECTANGLE:
								case ID.TRIANGLE:
									EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
									break;
								}	
							}
							break;
						// During a shot, TRIANGLE switches to loose-ball when Boxout can currently
						// be used. If the ball is also loose, CROSS follows the Divingcatch rule.
						case BallBehaviour.ID.SHOOT:

							if (!ball.IsLooseBall())
                            {
								if (Character.user.IsAttackTeam())
								{
									switch (id)
									{
									case ID.CIRCLE:
									case ID.CROSS:
									case ID.RECTANGLE:
										EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
										break;
									case ID.TRIANGLE:
										if(Character.user.skill.CanFBBehaviour(CharacterBehaviour.ID.Boxout)){
											EnableButton(isPressed, looseBallText, looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                        }
										else{
										EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
                                        }
										break;
									}

								}
								else
								{
									switch (id)
									{
									case ID.CIRCLE:
									case ID.CROSS:
									case ID.RECTANGLE:
										EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
										break;
									case ID.TRIANGLE:
										if(Character.user.skill.CanFBBehaviour(CharacterBehaviour.ID.Boxout)){
											EnableButton(isPressed, looseBallText, looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                        }
										else{
										EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
                                        }
										break;
									}
								}

							}
                            else
                            {

								if (Character.user.IsAttackTeam())
                                {

									switch (id)
									{
								case ID.CIRCLE:
								case ID.RECTANGLE:	
										EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
										break;
									case ID.CROSS:
										if (Character.user.skill.GetFBBehaviour(CharacterBehaviour.ID.Divingcatch)){
											EnableButton(isPressed, "SKILLNAME304", looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                        }
										else{
										EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
                                        }
										break;
									case ID.TRIANGLE:
										if(Character.user.skill.CanFBBehaviour(CharacterBehaviour.ID.Boxout)){
											EnableButton(isPressed, looseBallText, looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                        }
										else{
										EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
                                        }
										break;
									}

								}
                                else
                                {
									// On the defending side with a loose shot, CIRCLE still shows
									// attack while RECTANGLE shows defence.
									switch (id)
									{
									case ID.CIRCLE:
										EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
										break;
									case ID.RECTANGLE:
										EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
										break;
									case ID.CROSS:
										if (Character.user.skill.GetFBBehaviour(CharacterBehaviour.ID.Divingcatch)){
											EnableButton(isPressed, "SKILLNAME304", looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                        }
										else{
										EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
                                        }
										break;
									case ID.TRIANGLE:
										if(Character.user.skill.CanFBBehaviour(CharacterBehaviour.ID.Boxout)){
											EnableButton(isPressed, looseBallText, looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                        }
										else{
										EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
                                        }
										break;
									}
								}
							}

							break;
						// With the ball held, the attacking owner sees own-ball on all four
						// buttons, attacking teammates see attack, and defenders see defence.
						case BallBehaviour.ID.OWNED:

							if (Character.user.IsAttackTeam())
							{
								if (ball.owner == Character.user)
                                {
									switch (id)
									{
									case ID.CIRCLE:
									case ID.CROSS:
									case ID.RECTANGLE:
									case ID.TRIANGLE:
										EnableButton(isPressed, ownBallText, ownBallPressedSprite, ownBallSprite, State.OwnBall);
										break;
									}
                                }
                                else
                                {
									switch (id)
									{
									case ID.CIRCLE:
									case ID.CROSS:
									case ID.RECTANGLE:
									case ID.TRIANGLE:
										EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
										break;
									}
                                }
							}
                            else
                            {
								switch (id)
								{
								case ID.CIRCLE:
								case ID.CROSS:
								case ID.RECTANGLE:
								case ID.TRIANGLE:
									EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
									break;
								}
							}

							break;
						case BallBehaviour.ID.PASS:
							break;
						}

					break;
				case GameBehaviour.ID.BallClear:

					// In BallClear, a free ball follows the same Divingcatch rule on CROSS as
					// during play, and SHOOT and PASS leave the buttons as they were.
					switch (ball.state.behaviour)
					{
					case BallBehaviour.ID.PHYSICS:

						if (Character.user.IsAttackTeam())
						{
								

							switch (id)
							{
							case ID.CROSS:
								if( Character.user.skill.GetFBBehaviour(CharacterBehaviour.ID.Divingcatch) != null ){
									EnableButton(isPressed, "SKILLNAME304", looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                }
								else{
								EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
                                }
								break;
								
							case ID.CIRCLE:
							case ID.RECTANGLE:
							case ID.TRIANGLE:
								EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
								break;
							}

						}
						else
						{
							switch (id)
							{
							case ID.CROSS:
								if(Character.user.skill.GetFBBehaviour(CharacterBehaviour.ID.Divingcatch) != null){
									EnableButton(isPressed, "SKILLNAME304", looseBallPressedSprite, looseBallSprite, State.LooseBall);
                                }
								else{
								EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
                                }
								break;
									
							case ID.CIRCLE:
							case ID.RECTANGLE:
							case ID.TRIANGLE:
								EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
								break;
							}
						}
						break;
					case BallBehaviour.ID.SHOOT:
						break;
					case BallBehaviour.ID.OWNED:

						if (Character.user.IsAttackTeam())
						{
							// The attacking ball owner has CIRCLE disabled while the other three
							// show own-ball.
							if (ball.owner == Character.user)
							{
								switch (id)
								{
								case ID.CROSS:
								case ID.RECTANGLE:
								case ID.TRIANGLE:
									EnableButton(isPressed, ownBallText, ownBallPressedSprite, ownBallSprite, State.OwnBall);
									break;
								case ID.CIRCLE:
									DisableButton();
									break;
								}
							}
							else
							{
								switch (id)
								{
								case ID.CIRCLE:
								case ID.CROSS:
								case ID.RECTANGLE:
								case ID.TRIANGLE:
									EnableButton(isPressed, attackText, attackPressedSprite, attackSprite, State.Attack);
									break;
								}
							}
						}
						else
						{
							switch (id)
							{
							case ID.CIRCLE:
								// Defending CIRCLE here takes the attack label and State.Attack
								// but the defence sprites.
								EnableButton(isPressed, attackText, defencePressedSprite, defenceSprite, State.Attack);
								break;
							case ID.CROSS:
							case ID.RECTANGLE:
							case ID.TRIANGLE:
								EnableButton(isPressed, defenceText, defencePressedSprite, defenceSprite, State.Defence);
								break;
							}
						}

						break;
					case BallBehaviour.ID.PASS:
						break;
					}

						break;

				// In these three phases every branch disables all four face buttons, whatever the
				// team or owner.
				case GameBehaviour.ID.Jumpball:
				case GameBehaviour.ID.GoalIn:
				case GameBehaviour.ID.AttackReady:
					if (Character.user.IsAttackTeam())
					{
						if (ball.owner == Character.user)
						{
							switch (id)
							{
							case ID.CIRCLE:
							case ID.CROSS:
							case ID.RECTANGLE:
							case ID.TRIANGLE:
								DisableButton();
								break;
							}
						}
						else
						{
							switch (id)
							{
							case ID.CIRCLE:
							case ID.CROSS:
							case ID.RECTANGLE:
							case ID.TRIANGLE:
								DisableButton();
								break;
							}
						}
                    }
                    else
                    {
						switch (id)
						{
						case ID.CIRCLE:
						case ID.CROSS:
						case ID.RECTANGLE:
						case ID.TRIANGLE:
							DisableButton();
							break;
						}
					}
					break;

			}
		}

        static LuaFunction m_Hook_EnableButton = null;
        static LuaFunction m_Fix_EnableButton = null;
        /// <summary>
        /// Turns the collider on, shows the pressed or normal sprite, and sets the localized label.
        /// Only when the state differs from the stored one does it refresh the longest cooldown
        /// task, zero the shade and store the new state. Example: moving from Attack to Defence
        /// looks up (id, Defence) and clears any attack cooldown fill.
        /// </summary>
        public void EnableButton(bool isPressed, string localizingKey, Sprite buttonPressedSprite, Sprite buttonSprite, State state)
        {
            if (m_Hook_EnableButton != null)
            {
                m_Hook_EnableButton.Call(this, isPressed, localizingKey, buttonPressedSprite, buttonSprite, state);
                return;
            }
            if (m_Fix_EnableButton != null)
            {
                m_Fix_EnableButton.Call(this, isPressed, localizingKey, buttonPressedSprite, buttonSprite, state);
            }

			// Keeps the control-change button inert outside team-control mode, even if Lua or
			// other code calls this.
			if (id == ID.CONTROLCHANGE && !GameModeHelper.isTeamControl ())
				return;

			{
				touchCollider.enabled = true;
                image.sprite = isPressed ? buttonPressedSprite : buttonSprite;
                buttonText.text = Localization.Localize(localizingKey);

				if (this.state != state)
				{
					currentLongestRemainTask = Character.user.skill.cooldownTime.GetStructLongestRemaining(id, state);

					if (shadeImage != null && shadeImage.fillAmount > 0)
						shadeImage.fillAmount = 0;

					this.state = state;
				}
			}
        }

        static LuaFunction m_Hook_DisableButton = null;
        static LuaFunction m_Fix_DisableButton = null;
        /// <summary>
        /// Turns off the collider, shows the disable sprite and clears the label. The stored state
        /// is left as is, so a later EnableButton with the same state skips the cooldown refresh
        /// and shade reset.
        /// </summary>
        void DisableButton()
        {
            if (m_Hook_DisableButton != null)
            {
                m_Hook_DisableButton.Call(this);
                return;
            }
            if (m_Fix_DisableButton != null)
            {
                m_Fix_DisableButton.Call(this);
            }
			{
				touchCollider.enabled = false;
                image.sprite = disableSprite;
                buttonText.text = string.Empty;
            }
        }

        static LuaFunction m_Hook_IsPressed = null;
        static LuaFunction m_Fix_IsPressed = null;

        /// <summary>
        /// Returns whether the collider is touched, or the hook's first result converted to bool.
        /// It also hands control back from AI as a side effect: if the user is AI-driven and more
        /// than 0.5 of GameTime.local has passed since the AI popup closed, the user becomes
        /// USER_ORIGINAL. Example: popup closed at 10.0, now 10.3 gives no switch; at 10.6 the
        /// switch happens.
        /// </summary>
        public bool IsPressed()
        {
            if (m_Hook_IsPressed != null)
            {
                return Convert.ToBoolean(m_Hook_IsPressed.Call(this)[0]);
            }
            if (m_Fix_IsPressed != null)
            {
                m_Fix_IsPressed.Call(this);
            }
			if(Character.user && Character.user.isAI)
            {
				if(GameTime.local - 
					Singleton<CharacterManager>.Instance.lastTimeCloseSwitchAIPopup > 0.5f)
                {
					// The switch renames the object, enables UserControl, disables both AI
					// components, tells the CharacterManager, and broadcasts the type change
					// through Messenger.
					Character.user.charType = CharacterType.USER_ORIGINAL;
					var userObj = Character.user.gameObject;
					userObj.name = "User_" + Character.user.charID;
					userObj.GetComponent<UserControl>().enabled = true;
					userObj.GetComponent<AIControl>().enabled = false;
					userObj.GetComponent<AIBehaviourControl>().enabled = false;
					if(Singleton<CharacterManager>.Instance != null)
					{
						Singleton<CharacterManager>.Instance.SetAIControl(Character.user.charID, false);
                    }
					ChangeCharacterType changeCharacterType = new ChangeCharacterType();
					changeCharacterType.charID = Character.user.charID;
					changeCharacterType.type = CharacterType.USER_ORIGINAL;
					Messenger.Send(10100u, changeCharacterType);
                }
            }
            return InputEx.IsTouched(touchCollider);
        }

		/// <summary>
		/// Handles onButtonAdded and ignores events for other ids, events on an inactive object
		/// (which cannot start coroutines), and events without a task. A null placeholder is stored
		/// before starting. If an entry for that index and behaviour already exists, the method
		/// returns, so a task never gets two coroutines.
		/// </summary>
		public void StartFillAmountCoroutine(ID id, State state, CooldownTime.CooldownTaskStruct? nullableTaskStruct)
        {
			if (this.gameObject.activeInHierarchy && id == this.id)
			{
				if (nullableTaskStruct.HasValue)
                {
					CooldownTime.CooldownTaskStruct taskStruct = nullableTaskStruct.Value;

					if (!charBehavIDCoroutineDictionary.ContainsKey(taskStruct.index))
						charBehavIDCoroutineDictionary.Add(taskStruct.index, new Dictionary<CharacterBehaviour.ID, Coroutine>());

                    if (!charBehavIDCoroutineDictionary[taskStruct.index].ContainsKey(taskStruct.characterBehaviourID))
                        charBehavIDCoroutineDictionary[taskStruct.index].Add(taskStruct.characterBehaviourID, null);
                    else
						return;
					
					currentLongestRemainTask = Character.user.skill.cooldownTime.GetStructLongestRemaining(id, state);
					charBehavIDCoroutineDictionary[taskStruct.index][taskStruct.characterBehaviourID] = StartCoroutine(FillAmountcoroutine(id, state, nullableTaskStruct.Value)); 
				}
			}
		}

		/// <summary>
		/// Runs each frame until the task's end time passes. It draws only while this task is the
		/// current longest one and the button still has the state it started with. As Unity resumes
		/// yield-null coroutines after Update, the DisableButton here overrides the look
		/// EnableButton set that frame. The fill is InverseLerp(end, start, now), falling from 1 to
		/// 0. Example: start 100, end 110, now 104 gives 0.6.
		/// </summary>
		IEnumerator FillAmountcoroutine(ID id, State state, CooldownTime.CooldownTaskStruct? nullableTaskStruct)
        {
			if(Character.user != null && nullableTaskStruct.HasValue)
            {
				CooldownTime.CooldownTaskStruct taskStruct = nullableTaskStruct.Value;

				while(taskStruct.endTime > Time.realtimeSinceStartup)
                {
					if (currentLongestRemainTask.HasValue) 
					{
						if (currentLongestRemainTask.Value.characterBehaviourID == taskStruct.characterBehaviourID && state == this.state)
						{
						DisableButton();
						var temp = Mathf.InverseLerp(taskStruct.endTime, taskStruct.startTime, Time.realtimeSinceStartup);
						if(shadeImage != null)
							shadeImage.fillAmount = temp;
						}
					}
					else if (shadeImage != null && shadeImage.fillAmount > 0)
						shadeImage.fillAmount = 0;

					
					
					yield return null;
				}
            }
        }

		/// <summary>
		/// Handles onButtonRemoved for this id. If the task is tracked, it clears the shade, then
		/// stops and removes the coroutine when a handle was stored. The entry stays while its
		/// handle is null. The longest-task lookup is refreshed in every case, tracked or not.
		/// </summary>
		public void StopFillAmountCoroutine(ID id, State state, CooldownTime.CooldownTaskStruct? nullableTaskStruct)
        {
			if (id == this.id && nullableTaskStruct.HasValue)
			{
				CooldownTime.CooldownTaskStruct taskStruct = nullableTaskStruct.Value;

				if (charBehavIDCoroutineDictionary.ContainsKey(taskStruct.index) &&
					charBehavIDCoroutineDictionary[taskStruct.index].ContainsKey(taskStruct.characterBehaviourID))
				{
					if (shadeImage != null && shadeImage.fillAmount > 0)
						shadeImage.fillAmount = 0;
					if (charBehavIDCoroutineDictionary[taskStruct.index][taskStruct.characterBehaviourID] != null)
					{
						StopCoroutine(charBehavIDCoroutineDictionary[taskStruct.index][taskStruct.characterBehaviourID]);
						charBehavIDCoroutineDictionary[taskStruct.index].Remove(taskStruct.characterBehaviourID);
					}
				}

				currentLongestRemainTask = Character.user.skill.cooldownTime.GetStructLongestRemaining(id, state);
				
			}
		}
        /// <summary>
        /// Hidden from the inspector and set by other code; Update ORs it into the touch test, and
        /// InjectDebugFlag reports it.
        /// </summary>
        [HideInInspector]
		public bool forceTouch;
	}
}
