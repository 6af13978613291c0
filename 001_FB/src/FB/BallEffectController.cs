/*
 * Plays the effects attached to the ball singleton and drives the ball's smooth trail emission,
 * lifetime and material. OnBallStateChanged and OnCharacterStateChanged are the entry points: they
 * reset ball following and trail emission, then pick an effect name either from fever table rows
 * (FindRow, FindFeverFX) or from the inspector fields (PlayCommonFX) and pass it to Play. Shot
 * effects can fade out through a coroutine that lowers particle alpha after an animation event and
 * then stops the effect. fadeOutCoroutine is the shared handle that Play, Stop and FadeOut cancel
 * before starting anything new.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using LuaInterface;

namespace FB {
	/// <summary>
	/// Effect names below are handed unchanged to base.Play; a null or empty name makes Play do
	/// nothing.
	/// </summary>
	public class BallEffectController : EffectSystem {
		
		#region Inspector
		[Header("Skill")]
		public string blockGoodEffect;
		public string blockBadEffect;
		public string stealEffect;
		public string interceptEffect;
		public string reboundEffect;
		
		/// <summary>
		/// Default used for the ChipOut action in PlayCommonFX; the other skill fields start empty,
		/// and an empty name plays nothing.
		/// </summary>
		public string chipOutEffect = "fx_spark";
		
		[Header("Shoot")]
		public string twopointEffect;
		public string threepointEffect;
		
		[Header("Fever")]
		public string defaultEffect;

		[Header("Option")]
		public float rimhitDisableTime = 1.0f;
		public float goalinDisableTime = 3.0f;

		#endregion
		
		#region Field
		/// <summary>
		/// Handle of the running fade; set to null when the fade ends or is cancelled, so a
		/// non-null value means a fade is in progress.
		/// </summary>
		Coroutine fadeOutCoroutine;
		const string EVENT_TRIGGER_CHARACTER = "Character"; 
		const string EVENT_TRIGGER_BALL = "Ball";
		
		const string MATERIAL_PATH = "Assets/FBGame/Effects/Texture/"; 
		/// <summary>
		/// Last character that owned the ball, compared by StopIfBallOwnerChanged to detect a new
		/// owner.
		/// </summary>
		Character lastCharacterWithBall;
		/// <summary>
		/// When true, Update moves the current effect to the ball every frame; set by fever rows
		/// and shots, and cleared on each state change.
		/// </summary>
		bool followBall;
		
		/// <summary>
		/// Trail lifetime captured in Awake so SetLifetimeSmoothTrail can restore it after setting
		/// it to zero.
		/// </summary>
		float smoothTrailLifetime;
		/// <summary>
		/// Fever trail materials per character behaviour, filled by InitializeMaterials; the first
		/// material loaded for a behaviour is kept.
		/// </summary>
		public Dictionary<CharacterBehaviour.ID,Material> materialDictionary = new Dictionary<CharacterBehaviour.ID,Material>();
		/// <summary>
		/// Trail material in use before any fever material is applied; it is restored on every ball
		/// state change that has an owner behaviour.
		/// </summary>
		Material defaultMaterial;
		#endregion

		#region Hotfix
		/// <summary>
		/// Optional Lua functions, one pair per method: a non-null hook replaces the method body,
		/// while a non-null fix is called first and the C# body still runs.
		/// </summary>
		static LuaFunction m_Hook_Update;
		static LuaFunction m_Fix_Update;
		static LuaFunction m_Hook_OnBallStateChanged;
		static LuaFunction m_Fix_OnBallStateChanged;
		static LuaFunction m_Hook_Play;
		static LuaFunction m_Fix_Play;
		static LuaFunction m_Hook_OnCharacterStateChanged;
		static LuaFunction m_Fix_OnCharacterStateChanged;
		static LuaFunction m_Hook_FindFeverFX;
		static LuaFunction m_Fix_FindFeverFX;
		static LuaFunction m_Hook_FindFeverFX_1;
		static LuaFunction m_Fix_FindFeverFX_1;
		static LuaFunction m_Hook_PlayCommonFX;
		static LuaFunction m_Fix_PlayCommonFX;
		static LuaFunction m_Hook_Stop;
		static LuaFunction m_Fix_Stop;
		static LuaFunction m_Hook_StopIfBallOwnerChanged;
		static LuaFunction m_Fix_StopIfBallOwnerChanged;
		static LuaFunction m_Hook_FadeOut;
		static LuaFunction m_Fix_FadeOut;
		static LuaFunction m_Hook_FadeOutCoroutine;
		static LuaFunction m_Fix_FadeOutCoroutine;
		static LuaFunction m_Hook_StopFadeOutCoroutine;
		static LuaFunction m_Fix_StopFadeOutCoroutine;
		#endregion
		
		#region Property
		Ball ball { get { return Singleton<Ball>.Instance; } }
		#endregion

		#region Method
		
		protected override void Awake() {
			base.Awake();
			
			// Read only once here; if the ball has no smooth trail, the stored lifetime stays
			// zero.
			if(ball.smoothTrail != null)
				smoothTrailLifetime = ball.smoothTrail.TrailData.Lifetime;
		}

		bool HasFeverEffect (CharacterBehaviour.ID charBehavID) {
			return FeverEffectTable.Find_charBehavID((int)charBehavID) != null;
		}

		// CharacterControl 완료 후 Fever 스킬 사용 시점에 설정되는 경우가 있어서 미리 초기화 할 수 없음.
		public bool InitializeMaterials(CharacterBehaviour.ID charBehavID) {

			bool ret = false;

			// TrailData is dynamically generated from a trail.prefab, 
			// so we can't assign default values. At first time we should assign.
			if(defaultMaterial == null)
				defaultMaterial = ball.smoothTrail.TrailData.TrailMaterial;

			// A bare name such as "x" becomes MATERIAL_PATH + "x.mat"; a name containing a slash
			// is treated as a full path, and ".mat" is added only when it is missing.
			FeverEffectTable.Row feverEffectRow = FeverEffectTable.Find_charBehavID((int)charBehavID);
			if(feverEffectRow != null && !string.IsNullOrEmpty(feverEffectRow.changeMaterial)) {

				string key = feverEffectRow.changeMaterial;
				if(key.Contains("/") == false)
					key = MATERIAL_PATH + key;
				if(key.EndsWith(".mat") == false)
					key = key + ".mat";

				// Returns true only when a new material is added; a failed load or an already
				// registered behaviour returns false.
				Material material = AssetBundleLoader.LoadAsset<Material>(key);
				if(material != null) {
					if(materialDictionary != null && materialDictionary.ContainsKey(charBehavID) == false) {
						materialDictionary.Add(charBehavID, material);
						ret = true;
					}
				}
			}
			return ret;
		}

		#region temp

		void Update() {
			if(m_Hook_Update != null) { m_Hook_Update.Call(new object[]{this}); return; }
			if(m_Fix_Update != null) m_Fix_Update.Call(new object[]{this});

			// The effect is moved only while it is active, so a hidden effect keeps its last
			// position.
			if(followBall && current != null && currentItem != null && currentItem.activeSelf)
				currentItem.transform.position = ball.position;
		}

		#endregion
		
		public void OnBallStateChanged(BallState ballState) {
			if(m_Hook_OnBallStateChanged != null) { m_Hook_OnBallStateChanged.Call(new object[]{this, ballState}); return; }
			if(m_Fix_OnBallStateChanged != null) m_Fix_OnBallStateChanged.Call(new object[]{this, ballState});
			
			// A ball state with no character behaviour stops all effects; any other state picks
			// effects again for the owner.
			if(ballState.charBehaviour != CharacterBehaviour.ID.None) {
				
				followBall = false;
				// Trail emission stays on during a shot so the ball keeps its trail in flight.
				if(ballState.behaviour != BallBehaviour.ID.SHOOT)
					SetActiveSmoothTrailEmit(false);
				
				// The default material goes back first; FindFeverFX may then replace it with the
				// behaviour's fever material.
				ChangeSmoothTrailMaterial(defaultMaterial);
				StopIfBallOwnerChanged(ballState.charID);
				
				Character character = Character.GetByID(ballState.charID);
				if(character != null) {
					bool fadeOut = false;

					CharacterBehaviour.ID charBehavID = character.state.behaviour;
					// A behaviour with any fever row uses fever effects only; common effects are
					// skipped even when no row matches this ball state, because FindFeverFX then
					// returns null and Play ignores it.
					if(HasFeverEffect(charBehavID)) {
						string effectName = FindFeverFX(ballState, out fadeOut);
						Play(effectName);
						
					} else {
						PlayCommonFX(ballState, out fadeOut);
					}
					
					// Either path can set fadeOut; for example, any shot whose two- or three-point
					// effect name is set.
					if(fadeOut)
						FadeOut(ballState);
				}
					
			} else
				Stop();
		}
		
		// only called for fever and common fx
		public override GameObject Play(string name) {
			if(m_Hook_Play != null) return m_Hook_Play.Call(new object[]{this, name})[0] as GameObject;
			if(m_Fix_Play != null) m_Fix_Play.Call(new object[]{this, name});
			
			GameObject go = null;
			// A null or empty name leaves the current effect and any running fade alone and
			// returns null.
			if(!string.IsNullOrEmpty(name)) {
				// The running fade is cancelled so it cannot dim or stop the new effect, and the
				// previous effect object is hidden before the base class plays the new one.
				StopFadeOutCoroutine();
				if(current != null)
					currentItem.SetActive(false);

				go = base.Play(name);
			}
			return go;
		}
		
		public void OnCharacterStateChanged(Character character, CharacterState characterState) {
			if(m_Hook_OnCharacterStateChanged != null) { m_Hook_OnCharacterStateChanged.Call(new object[]{this, character, characterState}); return; }
			if(m_Fix_OnCharacterStateChanged != null) m_Fix_OnCharacterStateChanged.Call(new object[]{this, character, characterState});
			
			// Same reset as OnBallStateChanged, but the effect changes only when the new behaviour
			// has a fever row; otherwise the current effect keeps playing.
			followBall = false;
			if(ball.state.behaviour != BallBehaviour.ID.SHOOT)
				SetActiveSmoothTrailEmit(false);
			
			if(HasFeverEffect(characterState.behaviour)) {
				Play(FindFeverFX(character, characterState));
			}
		}
		
		/// <summary>
		/// Returns the first row for the behaviour. When a behaviour has several rows, it returns
		/// the one whose characterID equals modelIndex and falls back to the first. For example,
		/// rows with characterID 1 and 2 and modelIndex 2 give the second row, while modelIndex 5
		/// gives the first. Returns null when the behaviour has no row.
		/// </summary>
		public FeverEffectTable.Row FindRow(CharacterBehaviour.ID charBehavID, int modelIndex) {

			FeverEffectTable.Row row = null;
			
			List<FeverEffectTable.Row> rowList = FeverEffectTable.FindAll_charBehavID((int)charBehavID);
			if(rowList != null && rowList.Count > 0) {

				row = rowList[0]; // set default
				
				if(rowList.Count > 1) { // search specific for multi model

					FeverEffectTable.Row rowCharId = rowList.Find(x => x.characterID == modelIndex);
					if(rowCharId != null) {
						row = rowCharId;
					}
				}
			}

			return row;
		}

		void ChangeSmoothTrailMaterial(Material material) {
			// A null material is ignored, so an unloaded default leaves the trail unchanged.
			if(ball.smoothTrail != null && material != null)
				ball.smoothTrail.TrailData.TrailMaterial = material;
		}
		
		public void SetActiveSmoothTrailEmit(bool value) {
			if(ball.smoothTrail != null)
				ball.smoothTrail.Emit = value;
		}
		
		/// <summary>
		/// true restores the lifetime captured in Awake; false sets it to zero, which ends the
		/// trail.
		/// </summary>
		public void SetLifetimeSmoothTrail(bool value) {
			if(ball.smoothTrail != null)
				ball.smoothTrail.TrailData.Lifetime = value ? smoothTrailLifetime : 0f;
		}
		
		public string FindFeverFX(Character character, CharacterState characterState) {
			if(m_Hook_FindFeverFX != null) return System.Convert.ToString(m_Hook_FindFeverFX.Call(new object[]{this, character, characterState})[0]);
			if(m_Fix_FindFeverFX != null) m_Fix_FindFeverFX.Call(new object[]{this, character, characterState});
			
			string fileName = null;
			FeverEffectTable.Row row = FindRow(characterState.behaviour, character.modelIndex);

			if(row != null) {
				// Applies only rows triggered by a character event whose behaviour matches. A
				// matching row sets followBall, may turn trail emission on and swaps the trail
				// material; any other row returns null and changes nothing.
				if(row.eventTrigger == EVENT_TRIGGER_CHARACTER && (int)characterState.behaviour == row.charBehavID) {

					fileName = row.ballFxFileName;
					followBall = row.followBall;

					if(row.enableEmit) {
						SetActiveSmoothTrailEmit(row.enableEmit);
					}

					if(materialDictionary.ContainsKey(characterState.behaviour)) {
						ChangeSmoothTrailMaterial(materialDictionary[characterState.behaviour]);
					}

				}
			}
			return fileName;
		}
		
		public string FindFeverFX(BallState ballState, out bool shouldFadeOut) {
			// With a hook, its first result is the effect name and its second is the fade flag.
			if(m_Hook_FindFeverFX_1 != null) {
				object[] result = m_Hook_FindFeverFX_1.Call(new object[]{this, ballState});
				shouldFadeOut = System.Convert.ToBoolean(result[1]);
				return System.Convert.ToString(result[0]);
			}
			if(m_Fix_FindFeverFX_1 != null) m_Fix_FindFeverFX_1.Call(new object[]{this, ballState});
			
			string fileName = null;
			shouldFadeOut = false;
			Character character = Character.GetByID(ballState.charID);
			if(character != null) {
				
				CharacterBehaviour.ID charBehavID = character.state.behaviour;
				
				FeverEffectTable.Row row = FindRow(charBehavID, character.modelIndex);

				if(row != null) {
					// Ball-triggered rows apply only when their ball behaviour ID is below MAX and
					// equals the current ball behaviour.
					if(row.eventTrigger == EVENT_TRIGGER_BALL && row.ballBehavID < (int)BallBehaviour.ID.MAX && row.ballBehavID == (int)ballState.behaviour) {
						
						fileName = row.ballFxFileName;
						followBall = row.followBall;
						
						if(row.enableEmit) {
							SetActiveSmoothTrailEmit(row.enableEmit);
						}
						
						if(materialDictionary.ContainsKey(charBehavID)) {
							ChangeSmoothTrailMaterial(materialDictionary[charBehavID]);
						}
					}
					
					// The fade flag and the percent effect come from the row even when its trigger
					// does not match, so they can apply while no effect name is returned.
					shouldFadeOut = row.shouldFadeOut;
					
					if(row.showPercent && !ReplayManager.skipCharacterEffect)
						character.effect.Play("fx_percent");
				}
			}
			return fileName;
		}
		
		protected override Transform GetTransform(FBEffect.Root root) {
			// Every root value resolves to the ball's transform.
			return ball.transform;
		}
		
		public void PlayCommonFX(BallState ballState, out bool shouldFadeOut) {
			if(m_Hook_PlayCommonFX != null) {
				object[] result = m_Hook_PlayCommonFX.Call(new object[]{this, ballState});
				// With a hook, only its first result is used, as the fade flag.
				shouldFadeOut = System.Convert.ToBoolean(result[0]);
				return;
			}
			if(m_Fix_PlayCommonFX != null) m_Fix_PlayCommonFX.Call(new object[]{this, ballState});
			
			string fileName = null;
			shouldFadeOut = false;
			Character character = Character.GetByID(ballState.charID);
			if(character != null) {
				switch(ballState.behaviour) {
				case BallBehaviour.ID.PHYSICS: // blocked by the other character
					switch(ballState.charBehaviour.GetActionType()) {
					
					case CharacterState.ActionType.Intercept:
						fileName = interceptEffect;
						break;
					
					case CharacterState.ActionType.Block:
					
						// The block result is parsed from the character's state category; a
						// category that is not a ShotBlock.Type name counts as fail, which plays
						// no effect.
						ShotBlock.Type type;
						try {
							type = (ShotBlock.Type)System.Enum.Parse(typeof(ShotBlock.Type), character.state.category);
						} catch {
							type = ShotBlock.Type.fail;
						}
						
						switch(type) {
						case ShotBlock.Type.shootgood :
						case ShotBlock.Type.dunkgood :
							fileName = blockGoodEffect;
							break;
						case ShotBlock.Type.fail :
							break;
						case ShotBlock.Type.dunkbad :
						// dunkbad and any other parsed type use the bad block effect.
						default:
							fileName = blockBadEffect;
							break;
						}
						
						break;
					
					case CharacterState.ActionType.Steal:
						fileName = stealEffect;
						break;
						
					case CharacterState.ActionType.ChipOut:
						fileName = chipOutEffect;
						break;
						
					}
					
					break;
				
				case BallBehaviour.ID.SHOOT:
					
					// The shooter's percent effect plays whether or not a shot effect name is set.
					if(!ReplayManager.skipCharacterEffect)
						character.effect.Play("fx_percent");
					
					if(ballState.threePoint) {
						fileName = threepointEffect;
					} else {
						fileName = twopointEffect;
					}
					
					// Fade-out and ball following are turned on only when a shot effect is set.
					if(!string.IsNullOrEmpty(fileName)) {
						shouldFadeOut = true;
						followBall = true;
					}
					
					break;

				case BallBehaviour.ID.OWNED: // owned
					switch(ballState.charBehaviour.GetActionType()) {
						
					case CharacterState.ActionType.Rebound:
						fileName = reboundEffect;
						break;
					
					case CharacterState.ActionType.Intercept:
						fileName = interceptEffect;
						break;
						
					case CharacterState.ActionType.Steal:
						fileName =stealEffect;
						break;
					}
					break;
				}
			}
			
			// Everything playing, including a running fade, is stopped before the chosen effect
			// starts.
			if(!string.IsNullOrEmpty(fileName)) {
				Stop();
				Play(fileName);
			}
		}
		
		public override void Stop() {
			if(m_Hook_Stop != null) { m_Hook_Stop.Call(new object[]{this}); return; }
			if(m_Fix_Stop != null) m_Fix_Stop.Call(new object[]{this});
			
			// The fade is cancelled first because the coroutine ends with its own stop call, which
			// would otherwise stop an effect started after this call.
			StopFadeOutCoroutine();
			base.Stop();
		}
		
		void StopIfBallOwnerChanged (uint charID) {
			if(m_Hook_StopIfBallOwnerChanged != null) { m_Hook_StopIfBallOwnerChanged.Call(new object[]{this, charID}); return; }
			if(m_Fix_StopIfBallOwnerChanged != null) m_Fix_StopIfBallOwnerChanged.Call(new object[]{this, charID});
			
			Character character = Character.GetByID(charID);
			bool isCharacterChanged = false;
			
			if(character != null) {
				// An owner ID that does not resolve to a character never counts as a change and
				// leaves lastCharacterWithBall as it was.
				if(lastCharacterWithBall != character) isCharacterChanged = true;
				lastCharacterWithBall = character;
			}
			
			// Only the current effect is stopped, by name, and only if it is active.
			if(isCharacterChanged && current != null && current.gameObject.activeSelf)
				Stop(current.name);
		}
		
		void FadeOut(BallState ballState) {
			if(m_Hook_FadeOut != null) { m_Hook_FadeOut.Call(new object[]{this, ballState}); return; }
			if(m_Fix_FadeOut != null) m_Fix_FadeOut.Call(new object[]{this, ballState});
			
			float time = 0f;
			float duration = 0f;
	
			// Only shots compute a wait and a duration; for other behaviours both stay zero, so
			// the coroutine stops the effect after about one frame.
			switch(ballState.behaviour) {
				case BallBehaviour.ID.SHOOT:
					
					BallAnimation sheet = BallAnimation.Find(ballState.animation);
					BallAnimation.Event bae;
					bool mustTurn = false;
					
					// A made shot waits for the GoalIn event time and fades over
					// goalinDisableTime; for example, an event at 1.2 s with 3.0 s fades from 1.2
					// s to 4.2 s. A miss uses RimCollision and rimhitDisableTime, and a missing
					// event starts the fade at once.
					if(ballState.goalIn) {
						bae = sheet.FindEvent("GoalIn");
						duration = goalinDisableTime;
					} else {
						bae = sheet.FindEvent("RimCollision");
						duration = rimhitDisableTime;
					}
				
					if(bae == null)
						mustTurn = true;
				
					if(!mustTurn)
						time = bae.time;
					
				break;

				default:
					break;
			}

			// Any earlier fade is cancelled so only one coroutine writes particle colours.
			StopFadeOutCoroutine();
			fadeOutCoroutine = StartCoroutine(FadeOutCoroutine(time, duration));
		}
		
		/// <summary>
		/// The particle systems are captured when the fade starts, so later effect changes do not
		/// redirect it.
		/// </summary>
		IEnumerator FadeOutCoroutine(float waitingTime, float duration) {
			if(m_Hook_FadeOutCoroutine != null) { m_Hook_FadeOutCoroutine.Call(new object[]{this, waitingTime, duration}); yield break; }
			if(m_Fix_FadeOutCoroutine != null) m_Fix_FadeOutCoroutine.Call(new object[]{this, waitingTime, duration});
			
			if(current == null) {
				fadeOutCoroutine = null;
				yield break;
			}

			var currentParticleSystems = current.GetComponentsInChildren<ParticleSystem>();
			if(currentParticleSystems == null) {
				fadeOutCoroutine = null;
				yield break;
			}

			var currentGameObject = current.gameObject;

			// Alpha is forced to 1 first, so an effect left dim by an interrupted fade starts
			// opaque.
			for(int i = 0; i < currentParticleSystems.Length; i++) {
				Color c = currentParticleSystems[i].startColor;
				c.a = 1.0f;
				currentParticleSystems[i].startColor = c;
			}
			
			yield return new WaitForSeconds(waitingTime);
			
			float timer = 0f;
			
			while(timer < duration) {
				// The fade ends early if the effect object is deactivated, for example when Play
				// hides it.
				if(currentParticleSystems == null || !currentGameObject.activeSelf)
					break;
					
				timer += Time.deltaTime;
				
				for(int i = 0; i < currentParticleSystems.Length; i++) {
					Color c = currentParticleSystems[i].startColor;
					
					// Alpha falls linearly with elapsed time: with duration 3 and 1.5 s elapsed it
					// is 0.5, and Lerp clamps the final step where the timer overshoots.
					float percentage = timer / duration;
					c.a = Mathf.Lerp(1.0f, 0.0f, percentage);
					
					currentParticleSystems[i].startColor = c;
				}

				yield return null;
			}
			
			// Alpha is set back to 1 before stopping so the effect is opaque the next time it
			// plays.
			for(int i = 0; i < currentParticleSystems.Length; i++) {
				Color c = currentParticleSystems[i].startColor;
				c.a = 1.0f;
				currentParticleSystems[i].startColor = c;
			}
			
			// The base stop is called directly because the override would cancel this coroutine.
			base.Stop();

			fadeOutCoroutine = null;
		}
		
		void StopFadeOutCoroutine() {
			if(m_Hook_StopFadeOutCoroutine != null) { m_Hook_StopFadeOutCoroutine.Call(new object[]{this}); return; }
			if(m_Fix_StopFadeOutCoroutine != null) m_Fix_StopFadeOutCoroutine.Call(new object[]{this});
			
			// Does nothing when no fade is running.
			if(fadeOutCoroutine != null) {
				StopCoroutine(fadeOutCoroutine);
				fadeOutCoroutine = null;
			}
		}
		#endregion
	}
}
