/*
 * Ball behaviour for the state in which a character holds the ball. OnEnable runs on each pickup:
 * it restores fever from the previous pass, records assist and receive times, parents the ball to
 * the holder's ball bone and fires pickup events. It then stops the ball effect for holders other
 * than the user or observed character and plays the announcer voice, vibration and grab sound.
 * OnDisable re-parents the ball to the game manager, and GetPosition predicts the ball from the
 * holder. Lua hooks or fixes are checked in every method except InitializeFever, SetReceiveTime,
 * RestoreFever and Viberate.
 */
using UnityEngine;
using System;

using LuaInterface;

namespace FB {
	public class CharacterBallControl : BallBehaviour {

		#region Field
		float nicePassStartTime;

		static LuaFunction m_Hook_OnEnable;
		static LuaFunction m_Fix_OnEnable;
		static LuaFunction m_Hook_Update;
		static LuaFunction m_Fix_Update;
		static LuaFunction m_Hook_PlayMCVoice;
		static LuaFunction m_Fix_PlayMCVoice;
		static LuaFunction m_Hook_OnDisable;
		static LuaFunction m_Fix_OnDisable;
		static LuaFunction m_Hook_GetPosition;
		static LuaFunction m_Fix_GetPosition;
		#endregion

		#region Property
		public override BallBehaviour.ID ballBehavID { get { return BallBehaviour.ID.OWNED; } }
		#endregion

		#region Method

		/// <summary>
		/// Only the first value per behaviour is stored, and isFeverInitialized becomes true after
		/// a successful add, which RestoreFever requires.
		/// </summary>
		public override void InitializeFever(CharacterBehaviour.ID characterBehaviourID, float value) {
			if(feverDictionary != null && feverDictionary.ContainsKey(characterBehaviourID) == false) {
				feverDictionary.Add(characterBehaviourID,value);
				isFeverInitialized = true;
			}
		}

		void OnEnable() {
			if(m_Hook_OnEnable != null) { m_Hook_OnEnable.Call(new object[]{this}); return; }
			if(m_Fix_OnEnable != null) m_Fix_OnEnable.Call(new object[]{this});
			
			#region Fever

			RestoreFever();

			#endregion
			
			// Picking the ball up clears the recorded last pass.
			if(state.charBehaviour == CharacterBehaviour.ID.Pickup) {
				ball.SetLastPass(null);
			}

			ball.SetAssistDuration(state.charBehaviour, ballBehavID, Time.realtimeSinceStartup);
			
			Character character = Character.GetByID(state.charID);
			// If the holder cannot be resolved, only fever, the last pass and the assist time are
			// updated; the ball is not attached and no feedback plays.
			if(character == null) {
				return;
			}

			ball.InterceptCooldownTime();
			
			// bind the ball bone
			transform.SetParent(character.ballBone);
			
			// Zeroing the local position and rotation puts the ball exactly on the bone.
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			
			if(GameModeHelper.isBasicTraining) {
				BasicTrainingManager.Invoke(BasicTrainingBehaviour.BasicTrainingEvents.OnPickup);
			} else if(gameManager.tutorialManager != null) {
				TutorialManager.Invoke(TutorialBehaviour.TutorialEvent.OnPickup);
			}

			ball.predictOwner = null; // predict owner is only for passing
			
			#region temp for fever

			if(character.state.behaviour == CharacterBehaviour.ID.Steal)
				character.effect.Play("uiState_still");
				
			// A holder who is already shooting skips the effect stop, voice, vibration, sound and
			// receive time.
			if(character.state.behaviour == CharacterBehaviour.ID.Shoot)
				return;

			// In observer mode, the effect stops only if the observed character resolves and
			// differs from the holder; otherwise, it stops for any holder other than the user.
			if (Singleton<GameManager>.Instance.m_bMyObserverMode)
			{
				Character _character = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
				if (_character != null && character!=_character)
					ball.ballEffectController.Stop();
			}
			else if (character != Character.user)
				ball.ballEffectController.Stop();
			#endregion
			
			PlayMCVoice(character);
			
			Viberate();
			
			Sound.Play("grab", ball.audioSource); // get the ball: grab
			
			// 패스 타이밍 Report용
			SetReceiveTime();
		}
		
		void SetReceiveTime() {
			// Reads the ball's current state rather than this behaviour's state, and records a
			// time only when that state is a Receive.
			Character shootUser = Character.GetByID(ball.state.charID);
			if(shootUser != null && ball.state.charBehaviour == CharacterBehaviour.ID.Receive)
				shootUser.skill.lastTimeBallReceived = Time.realtimeSinceStartup;
		}

		void RestoreFever() {
			if(isFeverInitialized) {
				BallState ballState = ball.Find(BallBehaviour.ID.PASS); // 바로 이전의 패스인지 체크
				// Recovery needs a pass state whose real behaviour has a stored value, and a
				// passer and receiver on the same team; the stored value is passed to
				// fever.Recover.
				if(ballState != null && feverDictionary != null && feverDictionary.ContainsKey(ballState.real_charBehaviour)) {
					Character charWhoPassed = Character.GetByID (ballState.charID);
					Character character = Character.GetByID (state.charID);
					
					if(charWhoPassed != null && character != null && charWhoPassed.team == character.team) {
						character.effect.Play("uiState_Fever_Pass");
						character.skill.fever.Recover (feverDictionary[ballState.real_charBehaviour], false);
					}
				}
			}
		}

		void Update()
		{
			if(m_Hook_Update != null) { m_Hook_Update.Call(new object[]{this}); return; }
			if(m_Fix_Update != null) m_Fix_Update.Call(new object[]{this});
		}

		/// <summary>
		/// Vibrates only for the user, or in observer mode for the observed character: intensity 1
		/// for rebounds, 0 for intercepts and steals, and none for blocks or other actions.
		/// </summary>
		override protected void Viberate(int intensity = 0) {
			Character character = Character.GetByID(state.charID);
			if(character != null) {
				bool isObserverVibrate = false;
				
				if (Singleton<GameManager>.Instance.m_bMyObserverMode) 
				{
					Character _character = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
					if (_character != null && character==_character) 
						isObserverVibrate = true;  
				}
				else if (character == Character.user) 
					isObserverVibrate = true;
				
				if (isObserverVibrate) 
				{
					switch(character.state.behaviour.GetActionType()) 
					{
					case CharacterState.ActionType.Block:
						break;
						
					case CharacterState.ActionType.Rebound:
						base.Viberate(1);
						break;
						
					case CharacterState.ActionType.Intercept:
					case CharacterState.ActionType.Steal:
						base.Viberate(0);
						break;
					}
				}
			}
		}
		
		void PlayMCVoice(Character character) {
			if(m_Hook_PlayMCVoice != null) { m_Hook_PlayMCVoice.Call(new object[]{this, character}); return; }
			if(m_Fix_PlayMCVoice != null) m_Fix_PlayMCVoice.Call(new object[]{this, character});
			
			// The voice is skipped only while a jump ball is in progress and the previous ball
			// owner resolves.
			if(!gameManager.GetBehaviour<Jumpball>().isJumpBall || Character.GetByID(ball.prevState.charID) == null) { // 점프볼 성공시 MC가 멘트하고 있으니까 패스
				// Fever skills play the shared Fever clip; other behaviours play a clip named
				// after the behaviour, except OnemanAlleyoop, which plays none.
				if (character.skill.IsFeverSkill(character.state.behaviour)) {
					gameManager.npcController.mcu.PlaySound("Fever", MCU.Voice.Type.Null);
					
				} else {
					if(character.state.behaviour == CharacterBehaviour.ID.OnemanAlleyoop)
						return;
					
					gameManager.npcController.mcu.PlaySound(character.state.behaviour.ToString(), MCU.Voice.Type.Null);
				}
			}
		}
		
		void OnDisable() {
			if(m_Hook_OnDisable != null) { m_Hook_OnDisable.Call(new object[]{this}); return; }
			if(m_Fix_OnDisable != null) m_Fix_OnDisable.Call(new object[]{this});
			
			// When the whole object is inactive, the ball keeps its parent; re-parenting happens
			// only when just this component is disabled.
			if(!gameObject.activeInHierarchy)
				return;
			
			// Moving under the game manager takes the ball off the holder's bone, and its scale is
			// then reset to one.
			transform.SetParent(Singleton<GameManager>.Instance.transform);
			transform.localScale = Vector3.one;
		}

		public override Vector3 GetPosition(BallState _state, float time) {
			if(m_Hook_GetPosition != null) return (Vector3)m_Hook_GetPosition.Call(new object[]{this, _state, time})[0];
			if(m_Fix_GetPosition != null) m_Fix_GetPosition.Call(new object[]{this, _state, time});
			
			Character character = Character.GetByID(_state.charID);
			// Falls back to the ball's current position when the holder cannot be found;
			// otherwise, the holder's positioner predicts the position at the given time.
			if(!character)
				return transform.position;
			
			// Real-time position
			return character.positioner.PredictBallPosition(time);
		}
		
		#endregion
	}
}
