/*
 * Runs a character's intercept attempt on a ball in flight. There are two start paths. In
 * multiplayer, StartIntercept stands the character in a waiting pose facing the ball's predicted
 * landing point. Update then moves through Wait, Intecept and End on the time since the component
 * was enabled, and on the server hands control to CharacterMove at the end. In single play,
 * SingleStartIntercept rolls the catch at once and sends a ball physics request on success. Every
 * method first defers to an optional static Lua hook, which replaces the C# body entirely; a Fix
 * function, if present, runs before the C# body instead.
 */
using System;
using UnityEngine;
using LuaInterface;


namespace FB
{
	public class Intercept : CharacterBehaviour
	{
		/// <summary>
		/// The catch range used by SingleStartIntercept, in world units. The predicted ball point
		/// must lie within this distance of the character's reach point to be rolled at all.
		/// </summary>
		public static float interceptRadius
		{
			get
			{
				return Intercept._interceptRadius;
			}
		}

		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return CharacterBehaviour.ID.Intercept;
			}
		}

		/// <summary>
		/// The hook pattern shown here recurs in every method. A non-null Hook result is taken as
		/// the answer and the C# body is skipped. Otherwise a non-null Fix function runs first, for
		/// its side effects only, and then the C# body runs.
		/// </summary>
		public override bool Initialize()
		{
			bool result;
			LuaFunction luaFunction = Intercept.m_Hook_Initialize;
			if (luaFunction != null)
			{
				result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_Initialize;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// Prepares the skill cooldown table with 8 entries before the base initialisation
				// runs.
				this.character.skill.cooldownTime.InitializeStructs(8);
				result = base.Initialize();
			}
			return result;
		}

		private void OnEnable()
		{
			LuaFunction luaFunction = Intercept.m_Hook_OnEnable;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_OnEnable;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// Update measures interceptStartTime and interceptEndTime against this counter, so
				// both times count from the moment the component is enabled.
				this.elapsedTime = 0f;
			}
		}

		private void Update()
		{
			LuaFunction luaFunction = Intercept.m_Hook_Update;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_Update;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// Mode only moves forward: Wait, then Intecept, then End, then None. In None,
				// Update does nothing further. End lasts exactly one frame, and the CharacterMove
				// transition happens on the frame after the end time is passed.
				this.elapsedTime += Time.deltaTime;
				Intercept.Mode mode = this.mode;
				if (mode != Intercept.Mode.Wait)
				{
					if (mode != Intercept.Mode.Intecept)
					{
						if (mode == Intercept.Mode.End)
						{
							// Only the server issues the transition. Clients just drop to None and
							// wait for the resulting state change.
							if (base.server)
							{
								base.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
							}
							this.mode = Intercept.Mode.None;
						}
					}
					else if (this.elapsedTime > this.interceptEndTime)
					{
						this.mode = Intercept.Mode.End;
					}
				}
				else if (this.elapsedTime > this.interceptStartTime)
				{
					// Swaps the "receive_wait" pose set by StartIntercept for the intercept clip.
					// The clip's ball_in frame then lands at the ball's arrival time.
					this.state.mecanim = this.selectedAnim;
					this.state.charanim = this.selectedAnim;
					this.character.animator.OnCharacterStateChanged(this.state);
					this.mode = Intercept.Mode.Intecept;
				}
			}
		}

		public override bool CanBehaviour()
		{
			bool result;
			LuaFunction luaFunction = Intercept.m_Hook_CanBehaviour;
			if (luaFunction != null)
			{
				result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_CanBehaviour;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// Without a hook, intercept is always allowed.
				result = true;
			}
			return result;
		}

		public override void ProcessMultiBehaviour()
		{
			LuaFunction luaFunction = Intercept.m_Hook_ProcessMultiBehaviour;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_ProcessMultiBehaviour;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// The multiplayer path uses the timed Wait/Intecept sequence driven by Update.
				this.StartIntercept();
			}
		}

		public override void ProcessSingleBehaviour()
		{
			LuaFunction luaFunction = Intercept.m_Hook_ProcessSingleBehaviour;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_ProcessSingleBehaviour;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// The single-play path resolves the intercept immediately, without the Update
				// timers.
				this.SingleStartIntercept();
			}
		}

		private void StartIntercept()
		{
			LuaFunction luaFunction = Intercept.m_Hook_StartIntercept;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_StartIntercept;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// The ball_in event is looked up once and cached. GetBallInPosition reuses the
				// same cache.
				if (this.selectedEvent == null)
				{
					this.selectedEvent = base.AnimEvent(this.selectedAnim, "ball_in");
				}
				this.mode = Intercept.Mode.Wait;
				this.interceptStartPosition = this.position;
				// Starts the clip early enough that its ball_in frame meets the ball. For example,
				// 1.5 s of flight left with ball_in at 0.4 s into the clip gives a start of 1.1 s.
				// With a 1.0 s clip, the end becomes 1.1 + 1.0 = 2.1 s.
				this.interceptStartTime = this.ball.state.duration - this.selectedEvent.time;
				this.interceptEndTime = this.ball.state.duration;
				// The end time defaults to the ball's remaining flight time. When a clip exists
				// for this body shape, the start delay plus its length is used instead.
				CharacterAnimation characterAnimation = CharacterAnimation.Find(this.table.bodyShape, this.selectedAnim);
				if (characterAnimation != null)
				{
					this.interceptEndTime = this.interceptStartTime + characterAnimation.clip.length;
				}
				// The ball's position when its remaining flight ends. The facing yaw and
				// GetBallInPosition are both taken toward this point.
				this.interceptBallPos = this.ball.PredictPosition(GameTime.local + this.ball.state.duration, false);
				float targetYaw = VectorEx.Yaw(this.interceptBallPos - this.interceptStartPosition);
				this.state.behaviour = this.charBehavID;
				this.state.turn = Singleton<GameManager>.Instance.state.turn;
				this.state.time = GameTime.local;
				this.state.position = this.position.YZero();
				this.state.yaw = targetYaw;
				this.state.velocity = Vector3.zero;
				this.state.targetVelocity = Vector3.zero;
				// charanim stays null until Update switches to the intercept clip once
				// interceptStartTime passes.
				this.state.mecanim = "receive_wait";
				this.state.charanim = null;
				this.state.rootAnimScale = null;
				this.state.lookTarget = 0u;
				this.state.targetPosition = (Vector3.zero + this.character.transform.position).YZero();
				this.character.CharacterStop(this.character.transform.position);
				this.NotifyStateChanged(true);
				// In networked play, the server also broadcasts that the character has stopped.
				if (!GameModeHelper.singlePlay)
				{
					if (this.character.server)
					{
						this.character.SendStopPacket();
					}
				}
			}
		}

		private void SingleStartIntercept()
		{
			LuaFunction luaFunction = Intercept.m_Hook_SingleStartIntercept;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_SingleStartIntercept;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// The reach point is the character's ground position raised to the ball height
				// stored on the clip's ball_in event. The ball is predicted at that event's offset
				// from now.
				CharacterAnimation.Event @event = base.AnimEvent("intercept", "ball_in");
				BallState ballState = null;
				Vector3 vector = this.ball.PredictPosition(GameTime.local + @event.time, ref ballState);
				Vector3 a = this.position.YZero();
				a.y = @event.ballPosition.y;
				// Starts facing the ball's current position. The predicted point is then expressed
				// in that local frame.
				float d = VectorEx.Yaw(this.ball.position - this.position);
				Vector3 localTarget = VectorEx.WorldToLocalPoint(a, d, vector);
				// A predicted point behind the character is brought to the side edge by turning.
				// For example, an angle of -120 adds -30 to the yaw, leaving the point at -90.
				// Angles within ±90 keep the yaw unchanged.
				float angle = VectorEx.SignedAngle(Vector3.forward, localTarget.YZero());
				if (angle < -90f)
				{
					d += angle + 90f;
				}
				else if (angle > 90f)
				{
					d += angle - 90f;
				}
				// This is the distance from the reach point to the predicted ball, so it does not
				// depend on the yaw chosen above.
				float magnitude = localTarget.magnitude;
				bool succeeded = false;
				if (magnitude <= Intercept.interceptRadius)
				{
					// For example, an ignore value of 30 gives a 70% chance, and anything of 100
					// or more gives 0. The cheat setting overrides the chance with 0 or 100.
					float chance = Mathf.Max(0f, 100f - this.stat.GetIgnoreIntercept(this.ball));
					switch (this.cheat)
					{
					case Intercept.Cheat.Fail:
						chance = 0f;
						break;
					case Intercept.Cheat.Success:
						chance = 100f;
						break;
					}
					// A ball outside interceptRadius is never rolled and always fails.
					succeeded = RandomEx.Percent(chance);
				}
				if (succeeded)
				{
					// On success, asks for the ball to be placed at the predicted point at the
					// ball_in time with zero velocity.
					this.ball.SendPhysicsBallRequest(this.charID, GameTime.local + @event.time, this.charBehavID, vector, Vector3.zero);
				}
				this.state.behaviour = this.charBehavID;
				this.state.turn = Singleton<GameManager>.Instance.state.turn;
				this.state.time = GameTime.local;
				this.state.position = this.position.YZero();
				this.state.yaw = d;
				this.state.velocity = Vector3.zero;
				this.state.targetVelocity = Vector3.zero;
				this.state.mecanim = "intercept";
				this.state.charanim = null;
				this.state.rootAnimScale = null;
				this.state.lookTarget = 0u;
				this.state.lookTargetPos = vector;
				this.state.feverStyle = 0u;
				// The intercept animation and state are sent whether or not the roll succeeded.
				this.NotifyStateChanged(false);
			}
		}

		public Vector3 GetBallInPosition()
		{
			LuaFunction luaFunction = Intercept.m_Hook_GetBallInPosition;
			Vector3 result;
			if (luaFunction != null)
			{
				result = (Vector3)luaFunction.Call(new object[]
				{
					this
				})[0];
			}
			else
			{
				LuaFunction luaFunction2 = Intercept.m_Fix_GetBallInPosition;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				if (this.selectedEvent == null)
				{
					this.selectedEvent = base.AnimEvent(this.selectedAnim, "ball_in");
				}
				// Maps the event's local ball offset into world space. It uses the start position
				// and the same yaw toward interceptBallPos that StartIntercept set, so it reflects
				// the values left by the last StartIntercept call.
				result = VectorEx.LocalToWorldPoint(this.interceptStartPosition, VectorEx.Yaw(this.interceptBallPos - this.interceptStartPosition), this.selectedEvent.ballPosition);
			}
			return result;
		}

		/// <summary>
		/// The animation name both start paths work with, and the source of the cached ball_in
		/// event.
		/// </summary>
		private string selectedAnim = "intercept";

		private Intercept.Mode mode;

		private CharacterAnimation.Event selectedEvent;

		private Vector3 interceptStartPosition = Vector3.zero;

		private Vector3 interceptBallPos = Vector3.zero;

		private float interceptStartTime;

		private float interceptEndTime;

		private float elapsedTime;

		/// <summary>
		/// The Hook and Fix functions are static, so a Lua function assigned to one affects every
		/// Intercept instance.
		/// </summary>
		private static LuaFunction m_Hook_Initialize = null;

		/// <summary>
		/// When set to Fail or Success, forces the single-play success chance to 0 or 100.
		/// </summary>
		public Intercept.Cheat cheat;

		private const float _interceptRadius = 1f;

		protected const float RADIUS = 1.2f;

		private static LuaFunction m_Fix_Initialize;

		private static LuaFunction m_Hook_OnEnable;

		private static LuaFunction m_Fix_OnEnable;

		private static LuaFunction m_Hook_Update;

		private static LuaFunction m_Fix_Update;

		private static LuaFunction m_Hook_CanBehaviour;

		private static LuaFunction m_Fix_CanBehaviour;

		private static LuaFunction m_Hook_ProcessMultiBehaviour;

		private static LuaFunction m_Fix_ProcessMultiBehaviour;

		private static LuaFunction m_Hook_ProcessSingleBehaviour;

		private static LuaFunction m_Fix_ProcessSingleBehaviour;

		private static LuaFunction m_Hook_StartIntercept;

		private static LuaFunction m_Fix_StartIntercept;

		private static LuaFunction m_Hook_SingleStartIntercept;

		private static LuaFunction m_Fix_SingleStartIntercept;

		private static LuaFunction m_Hook_GetBallInPosition;

		private static LuaFunction m_Fix_GetBallInPosition;

		public enum Cheat
		{
			None,
			Fail,
			Success
		}

		/// <summary>
		/// The stages driven by Update. None is both the initial stage and the final idle stage.
		/// </summary>
		public enum Mode
		{
			None,
			Wait,
			Intecept,
			End
		}
	}
}
