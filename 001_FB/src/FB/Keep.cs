/*
 * Controls a character holding the ball in place. It puts the character into a standing "keep"
 * pose, or for a limited time a "keep_high" pose inside the post zone, or a pivot turn. Each frame
 * it polls input, on the server only, and hands off to the first behaviour that accepts a
 * transition: alley-oop pass, steal reaction, fever moves, shots, passes, then dribble or pivot on
 * movement. StartKeep and StartPivot write the shared state and notify it. OnAnimEnd returns a
 * finished pivot to keep, and OnEnableCoroutine ends the high pose once its time runs out. As in
 * the other behaviours, a static Lua Hook function replaces each method's C# body, and a Fix
 * function runs before it.
 */
using System;
using System.Collections;
using UnityEngine;
using LuaInterface;

namespace FB
{
	public class Keep : CharacterBehaviour
	{
		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return CharacterBehaviour.ID.Keep;
			}
		}

		/// <summary>
		/// When a hook is set, the coroutine yields nothing and finishes at once, so the high-pose
		/// timeout below does not run.
		/// </summary>
		public override IEnumerator OnEnableCoroutine()
		{
			LuaFunction luaFunction = Keep.m_Hook_OnEnableCoroutine;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_OnEnableCoroutine;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				if (this.mode == Keep.Mode.High)
				{
					// Waits until the game-time deadline set by StartKeep.
					yield return this.WaitForGameTime(this.keepHighEndTime);
					if (this.state.behaviour == CharacterBehaviour.ID.Keep)
					{
						// Only returns to the plain pose if the character is still in Keep.
						// Because mode is then High rather than None, StartKeep picks Default and
						// "keep" instead of repeating the high pose.
						this.StartKeep(false);
					}
				}
			}
			yield break;
		}

		private void OnDisable()
		{
			LuaFunction luaFunction = Keep.m_Hook_OnDisable;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_OnDisable;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// Resetting mode to None lets the next StartKeep choose the high pose again. The
				// field starts at Default, so the high pose is only possible after at least one
				// disable.
				this.mode = Keep.Mode.None;
				this.elapsedTime = 0f;
				this.firststart = false;
				this.m_receiveAndShootcancel = false;
			}
		}

		/// <summary>
		/// Returns true while the character's current behaviour is a shot or any of the pass kinds
		/// listed. Update uses this to leave move input unhandled rather than starting a dribble or
		/// pivot.
		/// </summary>
		private bool CheckEscapeBehavior()
		{
			bool result;
			LuaFunction luaFunction = Keep.m_Hook_CheckEscapeBehavior;
			if (luaFunction != null)
			{
				result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_CheckEscapeBehavior;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				if (this.character.state.behaviour == CharacterBehaviour.ID.FocusThreepointShot || this.character.state.behaviour == CharacterBehaviour.ID.Shoot)
				{
					result = true;
				}
				else if (this.character.state.behaviour != CharacterBehaviour.ID.Pass && this.character.state.behaviour != CharacterBehaviour.ID.BaseballPass && this.character.state.behaviour != CharacterBehaviour.ID.JumpShotFakePass && this.character.state.behaviour != CharacterBehaviour.ID.LayupFakePass && this.character.state.behaviour != CharacterBehaviour.ID.ReboundPass && this.character.state.behaviour != CharacterBehaviour.ID.DirectPass && this.character.state.behaviour != CharacterBehaviour.ID.KillerPass && this.character.state.behaviour != CharacterBehaviour.ID.ShootFakePass)
				{
					result = false;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}

		private void Update()
		{
			LuaFunction luaFunction = Keep.m_Hook_Update;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_Update;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// While a pass aimed at this character is in flight, Keep does nothing at all, not
				// even the fake-shot timer.
				if (this.ball.state.behaviour != BallBehaviour.ID.PASS || this.ball.state.passReceiver != this.charID)
				{
					// elapsedTime only advances in FakeShoot mode. Once it passes startFakeTime,
					// the character returns to the plain "keep" pose.
					if (this.mode == Keep.Mode.FakeShoot)
					{
						this.elapsedTime += Time.deltaTime;
						if (this.elapsedTime > this.startFakeTime)
						{
							this.mode = Keep.Mode.Default;
							this.state.mecanim = "keep";
							this.character.animator.OnCharacterStateChanged(this.state);
						}
					}
					// The input checks run in a fixed priority order, and the first transition
					// that is accepted ends the frame. Clients never start transitions from here.
					if (base.server)
					{
						// Rectangle input while standing still tries an alley-oop pass first.
						if (this.character.input.rectangle && !this.character.input.isMoving && this.character.skill.ProcessFBTransition(CharacterBehaviour.ID.AlleyoopPass, false))
						{
							return;
						}
						if (Dribble.ReactFromSteal(this.character))
						{
							return;
						}
						// Fever moves are offered in this order, and the first one whose
						// transition succeeds wins.
						if (this.feverInput)
						{
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverPhantomShot, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverClairvoyanceShot, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverPass, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverChargeShot, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.ThreePointFreeThrow, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.KillerPass, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.BackstepFastFadeaway, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverDoubleClutch, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverManualThreepointshot, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverForceAlleyoopDunk, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.FeverNewbieDunk, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.SkyHookShot, false))
							{
								return;
							}
						}
						if (this.circleInput)
						{
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.MikanDrill, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.HookShot, false))
							{
								return;
							}
							// Circle input first tries the two special shots, then a shot chosen
							// according to the cheat setting.
							switch (this.cheat)
							{
							case Keep.Cheat.None:
							{
								float d = Vector3.Distance(this.character.position.YZero(), this.rim.position.YZero());
								// Blocks a new shot while the last one's ball-out window is still
								// open. For example, a shot started at 10.0 with a ball-out time
								// of 0.5 gives an elapsed 0.3 at 10.3, which returns early. That
								// also skips the pass and move checks for this frame. The gate
								// only applies when both times are positive.
								if (this.character.m_fStartShootingTime > 0f && this.character.m_fBallOutTime > 0f)
								{
									if (GameTime.local - this.character.m_fStartShootingTime < this.character.m_fBallOutTime)
									{
										return;
									}
									// Near the rim, the stat picks among dunk, layup and shot, and
									// the pick is passed with true. Farther out, only a plain shot
									// is tried, with false.
									if (Define.IsInNearDunkDist(d))
									{
										if (base.skill.ProcessFBTransition(this.stat.SelectBehaviourByPercent(new CharacterBehaviour.ID[]
										{
											CharacterBehaviour.ID.Dunk,
											CharacterBehaviour.ID.Layup,
											CharacterBehaviour.ID.Shoot
										}), true))
										{
											return;
										}
									}
									else if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot, false))
									{
										return;
									}
								}
								else if (Define.IsInNearDunkDist(d))
								{
									if (base.skill.ProcessFBTransition(this.stat.SelectBehaviourByPercent(new CharacterBehaviour.ID[]
									{
										CharacterBehaviour.ID.Dunk,
										CharacterBehaviour.ID.Layup,
										CharacterBehaviour.ID.Shoot
									}), true))
									{
										return;
									}
								}
								else if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot, false))
								{
									return;
								}
								break;
							}
							case Keep.Cheat.Shoot:
								if (this.character.m_fStartShootingTime > 0f && this.character.m_fBallOutTime > 0f)
								{
									if (GameTime.local - this.character.m_fStartShootingTime < this.character.m_fBallOutTime)
									{
										return;
									}
									if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot, true))
									{
										return;
									}
								}
								else if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot, true))
								{
									return;
								}
								break;
							case Keep.Cheat.Layup:
								if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.Layup, true))
								{
									return;
								}
								break;
							case Keep.Cheat.Dunk:
								if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dunk, true))
								{
									return;
								}
								break;
							// Any other cheat value picks by percent without the rim-distance
							// check, still behind the same shot gate.
							default:
								if (this.character.m_fStartShootingTime > 0f && this.character.m_fBallOutTime > 0f)
								{
									if (GameTime.local - this.character.m_fStartShootingTime < this.character.m_fBallOutTime)
									{
										return;
									}
									if (base.skill.ProcessFBTransition(this.stat.SelectBehaviourByPercent(new CharacterBehaviour.ID[]
									{
										CharacterBehaviour.ID.Dunk,
										CharacterBehaviour.ID.Layup,
										CharacterBehaviour.ID.Shoot
									}), true))
									{
										return;
									}
								}
								else if (base.skill.ProcessFBTransition(this.stat.SelectBehaviourByPercent(new CharacterBehaviour.ID[]
								{
									CharacterBehaviour.ID.Dunk,
									CharacterBehaviour.ID.Layup,
									CharacterBehaviour.ID.Shoot
								}), true))
								{
									return;
								}
								break;
							}
						}
						// Pass input is ignored while the giveMeTheBall_Pass flag is set. It is
						// gated on the last pass's ball-out window in the same way as shots.
						if (this.crossInput && !this.character.giveMeTheBall_Pass)
						{
							if (this.character.m_fStartPassTime > 0f && this.character.m_fBallOutTime > 0f)
							{
								if (GameTime.local - this.character.m_fStartPassTime < this.character.m_fBallOutTime)
								{
									return;
								}
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.DirectPass, false))
							{
								return;
							}
							if (base.skill.ProcessFBTransition(CharacterBehaviour.ID.Pass, false))
							{
								return;
							}
						}
						// Any non-zero move input is treated as movement.
						if (this.moveInput.sqrMagnitude > 0f)
						{
							Receive fbbehaviour = base.skill.GetFBBehaviour<Receive>();
							if (fbbehaviour != null)
							{
								// Consumes a move-receive flag left by Receive and records it in
								// m_receiveAndShootcancel. When Receive exists but the flag is
								// already false, m_receiveAndShootcancel is left as it was.
								if (fbbehaviour.m_bIsMoveReceive)
								{
									this.m_receiveAndShootcancel = true;
									fbbehaviour.m_bIsMoveReceive = false;
								}
							}
							else
							{
								this.m_receiveAndShootcancel = false;
							}
							// If the character's behaviour is a shot or pass, movement does not
							// start a dribble or pivot.
							if (!this.CheckEscapeBehavior())
							{
								// A character that has already dribbled cannot dribble again here.
								// Outside a ball-clear phase in 1on1 or 2on2 it pivots instead.
								// During ball clear in those modes, the ball owner dribbles and
								// anyone else just moves.
								if (base.skill.CanFBBehaviour(CharacterBehaviour.ID.Dribble) && base.skill.GetFBBehaviour<Dribble>().dribbled)
								{
									if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1 && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
									{
										if (this.ball.IsOwner(this.charID))
										{
											base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
										}
										else
										{
											base.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
										}
									}
									else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_2ON2 && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
									{
										if (this.ball.IsOwner(this.charID))
										{
											base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
										}
										else
										{
											base.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
										}
									}
									else
									{
										this.StartPivot();
									}
								}
								else
								{
									// A character that has not yet dribbled, or cannot dribble,
									// tries a Dribble transition. The result of that transition is
									// not checked.
									base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
								}
							}
						}
					}
				}
			}
		}

		public override void OnAnimEvent(string evt)
		{
			LuaFunction luaFunction = Keep.m_Hook_OnAnimEvent;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this,
					evt
				});
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_OnAnimEvent;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this,
						evt
					});
				}
				// Plays the no-dribble indicator on the first pivot event only. firststart is
				// cleared again in OnDisable.
				if (evt == "start_keep_pivot" && !this.firststart)
				{
					this.firststart = true;
					this.character.effect.Play("uiState_notDribble");
				}
			}
		}

		public override void OnRectangleInputChanged(bool _dribbleInput)
		{
			LuaFunction luaFunction = Keep.m_Hook_OnRectangleInputChanged;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this,
					_dribbleInput
				});
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_OnRectangleInputChanged;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this,
						_dribbleInput
					});
				}
				// On the server, a rectangle press with a receive buff active tries ReceiveAndRun.
				// The outcome is not used.
				if (base.server && _dribbleInput && base.skill.hasReceiveBuff && base.skill.ProcessFBTransition(CharacterBehaviour.ID.ReceiveAndRun, false))
				{
				}
			}
		}

		public override void OnAnimEnd(string animEnd)
		{
			// This method has no Lua hook. A finished pivot animation returns the character to
			// keep, and since mode is Pivot, StartKeep picks Default.
			if (this.mode == Keep.Mode.Pivot)
			{
				this.StartKeep(false);
			}
		}

		public void StartKeep(bool isNotify = false)
		{
			this.character.CharacterStop(this.character.position);
			string mecanim = "keep";
			// The high pose is chosen only inside the post zone and only when mode is None. Any
			// other mode gives the plain "keep" pose.
			if (Stage.IsPostzone(this.position) && this.mode == Keep.Mode.None)
			{
				mecanim = "keep_high";
				this.mode = Keep.Mode.High;
				// Sets the deadline that OnEnableCoroutine waits for before dropping back to
				// "keep".
				this.keepHighEndTime = GameTime.local + this.stat.@global.keepHighDuration;
			}
			else
			{
				this.mode = Keep.Mode.Default;
			}
			this.state.behaviour = this.charBehavID;
			this.state.turn = Singleton<GameManager>.Instance.state.turn;
			this.state.time = GameTime.local;
			this.state.yaw = this.character.yaw;
			this.state.position = this.position.YZero();
			this.state.velocity = Vector3.zero;
			this.state.targetVelocity = Vector3.zero;
			this.state.charanim = null;
			this.state.rootAnimScale = null;
			this.state.lookTarget = 0u;
			this.state.forceAnimPlay = false;
			this.state.feverStyle = 0u;
			this.state.mecanim = mecanim;
			this.state.targetPosition = this.position.YZero();
			this.NotifyStateChanged(isNotify);
		}

		public void StartPivot()
		{
			LuaFunction luaFunction = Keep.m_Hook_StartPivot;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_StartPivot;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// A pivot already under way is not restarted. Mode stays Pivot until OnAnimEnd.
				if (this.mode != Keep.Mode.Pivot)
				{
					string animEvent = string.Empty;
					string charanim = string.Empty;
					Vector3 from = this.character.yaw.FromYaw();
					// A negative signed angle from the facing direction to the move input selects
					// the clockwise pivot, and a positive angle selects the counter-clockwise one.
					// An angle of exactly 0 returns with no state change.
					float angle = from.SignedAngle(this.moveInput, Vector3.up);
					if (angle < 0f)
					{
						animEvent = "pivot_clockwise";
						charanim = "pivot_clockwise";
					}
					else
					{
						if (angle <= 0f)
						{
							return;
						}
						animEvent = "pivot_cclockwise";
						charanim = "pivot_cclockwise";
					}
					this.mode = Keep.Mode.Pivot;
					this.state.behaviour = this.charBehavID;
					this.state.turn = Singleton<GameManager>.Instance.state.turn;
					this.state.time = GameTime.local;
					this.state.position = this.position.YZero();
					this.state.velocity = Vector3.zero;
					this.state.targetVelocity = Vector3.zero;
					this.state.forceAnimPlay = true;
					this.state.rootAnimScale = null;
					this.state.feverStyle = 0u;
					this.state.mecanim = animEvent;
					this.state.charanim = charanim;
					this.state.targetPosition = this.position.YZero();
					this.NotifyStateChanged(false);
				}
			}
		}

		public override bool CanBehaviour()
		{
			bool result;
			LuaFunction luaFunction = Keep.m_Hook_CanBehaviour;
			if (luaFunction != null)
			{
				result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_CanBehaviour;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// Checking availability also stops the character's movement, even if the
				// transition is not taken afterwards.
				this.character.CharacterStop(this.character.position);
				result = true;
			}
			return result;
		}

		public override void ProcessMultiBehaviour()
		{
			LuaFunction luaFunction = Keep.m_Hook_ProcessMultiBehaviour;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_ProcessMultiBehaviour;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				this.StartKeep(false);
			}
		}

		public override void ProcessSingleBehaviour()
		{
			LuaFunction luaFunction = Keep.m_Hook_ProcessSingleBehaviour;
			if (luaFunction != null)
			{
				luaFunction.Call(new object[]
				{
					this
				});
			}
			else
			{
				LuaFunction luaFunction2 = Keep.m_Fix_ProcessSingleBehaviour;
				if (luaFunction2 != null)
				{
					luaFunction2.Call(new object[]
					{
						this
					});
				}
				// Single and multiplayer both start the same way, through StartKeep without
				// notifying.
				this.StartKeep(false);
			}
		}

		/// <summary>
		/// Marks that the pivot indicator has already played since the last disable.
		/// </summary>
		public bool firststart;

		/// <summary>
		/// Set when movement consumes a Receive move-receive flag, cleared when no Receive
		/// behaviour exists, and reset on disable.
		/// </summary>
		public bool m_receiveAndShootcancel;

		private static LuaFunction m_Fix_OnEnableCoroutine;

		private static LuaFunction m_Hook_OnEnableCoroutine = null;

		public Keep.Cheat cheat;

		/// <summary>
		/// The game-time deadline of the high pose, set by StartKeep.
		/// </summary>
		private float keepHighEndTime;

		private float elapsedTime;

		private float startFakeTime;

		/// <summary>
		/// Starts at Default, so StartKeep never picks the high pose until OnDisable has reset the
		/// mode to None.
		/// </summary>
		private Keep.Mode mode = Keep.Mode.Default;

		private const float LIMIT_LATENCY = 0.15f;

		private static LuaFunction m_Hook_OnDisable;

		private static LuaFunction m_Fix_OnDisable;

		private static LuaFunction m_Hook_CheckEscapeBehavior;

		private static LuaFunction m_Fix_CheckEscapeBehavior;

		private static LuaFunction m_Hook_Update;

		private static LuaFunction m_Fix_Update;

		private static LuaFunction m_Hook_OnAnimEvent;

		private static LuaFunction m_Fix_OnAnimEvent;

		private static LuaFunction m_Hook_OnRectangleInputChanged;

		private static LuaFunction m_Fix_OnRectangleInputChanged;

		private static LuaFunction m_Hook_StartPivot;

		private static LuaFunction m_Fix_StartPivot;

		private static LuaFunction m_Hook_CanBehaviour;

		private static LuaFunction m_Fix_CanBehaviour;

		private static LuaFunction m_Hook_ProcessMultiBehaviour;

		private static LuaFunction m_Fix_ProcessMultiBehaviour;

		private static LuaFunction m_Hook_ProcessSingleBehaviour;

		private static LuaFunction m_Fix_ProcessSingleBehaviour;

		public enum Cheat
		{
			None,
			Shoot,
			Layup,
			Dunk
		}

		/// <summary>
		/// None is only set by OnDisable and is what allows the high pose. Pivot lasts until the
		/// animation ends.
		/// </summary>
		public enum Mode
		{
			None,
			Default,
			High,
			Pivot,
			FakeShoot
		}
	}
}
