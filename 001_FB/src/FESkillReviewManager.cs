/*
 * Previews one character performing one skill on a separate stage scene. ExibitCharacterSkill
 * parks its arguments in static fields and loads the host scene, and SceneLoadDone passes them to
 * SetData. Start waits for the stage, takes the model root, rim and camera from
 * FESkillReviewStage, then picks the clip and ball curve, places and loads the model, and starts
 * playback. OnReplayAnim calls PlayCharacterSkillAnim again when time runs out, so the skill
 * loops. Update flies the detached ball after the ball-out moment, and LateUpdate plays bounce
 * sounds.
 */
using System;
using System.Collections;
using UnityEngine;
using FB;

public class FESkillReviewManager : MonoBehaviour
{
	/// <summary>
	/// Bundle path of the stage scene; _SetStage loads it additively only when no stage is
	/// registered.
	/// </summary>
	private const string stagePath = "assets/fbgame/scenes/preview000";
	public GameObject charModel;
	public Transform modelRoot;//放置球员模型的锚点
	private string bodyType;
	private GameObject ball;
	public Transform ballTrans;
	private FEBallAnim ballAnim;
	/// <summary>
	/// Ball curve for the current skill type. Update copies it into ballAnim once ballOutTime
	/// passes, so ballAnim stays null while the ball is held.
	/// </summary>
	private FEBallAnim preLoadBallAnim;
	public Transform targetRim;
	private GameObject feverEffect;
	private SkillReviewDatas.AnimationItem skillAnim;
	/// <summary>
	/// Real time at which the ball leaves the hand; Update measures every curve sample and event
	/// from it.
	/// </summary>
	private float ballOutTime;
	private EnumSkillType skillType;
	private int type;
	private StudySkillData data;
	private CharacterData characterData;
	private Vector3 lastBallPos = Vector3.zero;//最后球的位置
	private bool playingBallSound;
	public FESkillReviewSoundManager skillReviewSoundManager;
	private int ballEventIndex;
	private FB.CharacterAnimation charAnim;
	private Vector3 ballStartPosition;
	private bool myCharacter;//是否当前玩家英雄

	private bool test;
	public Camera mainCamera;
	/// <summary>
	/// Camera waypoints; the camera moves from one to the next, wrapping from the last back to the
	/// first.
	/// </summary>
	public Transform[] camTram;
	public FESkillControl skillControl;
	private bool moveCamera;
	private int currentCamera;
	/// <summary>
	/// Camera lerp factor, raised by 0.03 per frame, so a move takes about 34 frames.
	/// </summary>
	private float deltaTime;

	public FEUISkillMgrLoading loading;
	private bool loadingCompleted;

	/// <summary>
	/// If any step of the setup block throws, the warning is logged, the loader is hidden and
	/// loadingCompleted stays false, so Update stays idle.
	/// </summary>
	IEnumerator Start ()
	{
		loading.gameObject.SetActive(true);
		loading.setProgress(80);
		loadingCompleted = false;
		yield return SetStage();
		try
		{
			loading.setProgress(90);
			modelRoot = FESkillReviewStage.instance.modelRoot;
			targetRim = FESkillReviewStage.instance.targetRim;
			mainCamera = FESkillReviewStage.instance.mainCamera;
			//加载音乐及音效
			GameObject go = GameObject.Instantiate(AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/skillreview/SoundManager.prefab")) as GameObject;
			go.transform.SetParent(this.gameObject.transform);
			skillReviewSoundManager = go.GetComponent<FESkillReviewSoundManager>();
			AudioManager.Instance.PlayBGM(skillReviewSoundManager.bgm, true, AudioManager.Instance.IsPlayBGM());
			// Uses characterData and data, which only SetData assigns; if they are still null, the
			// exception lands in the catch below.
			skillAnim = SkillReviewDatas.instance.GetAnimItemClipBySkillID(characterData.characterID, data.id);
			if (skillAnim != null)
			{
				bodyType = SkillReviewDatas.instance.GetCharBodyTypeByID(characterData.characterID);
				preLoadBallAnim = GetBallAnimation(skillAnim.type);
				charAnim = FindCharAnimation(bodyType, skillAnim.clipName);
				if (charAnim == null)
				{
                    charAnim = FindCharAnimation(bodyType, "jumpshot");
				}
				modelRoot.transform.position = GetModelPosition(preLoadBallAnim, charAnim);
			}
			LoadCharacterModel(characterData.characterID);
			loadingCompleted = true;
			loading.setProgress(100);
			loading.gameObject.SetActive(false);
			UpdateUI();	
			StartCoroutine(IniAction());			
		}
		catch (Exception e)
		{
			Debug.LogWarning(e);
			loading.gameObject.SetActive(false);
		}	
	}
	IEnumerator IniAction()
	{
		yield return new WaitForSeconds(1);
	}
	Coroutine SetStage()
	{
		return StartCoroutine(_SetStage());
	}
	/// <summary>
	/// When a stage already exists, async stays null and the first loop is skipped. The second loop
	/// yields each frame until FESkillReviewStage.Awake has set the instance.
	/// </summary>
	IEnumerator _SetStage()
	{
		AsyncOperation async = null;
		if (FESkillReviewStage.instance == null)
		{
			async = UISceneMgr.instance.LoadSceneAsyncWithBundlePath(stagePath, "preview000", UnityEngine.SceneManagement.LoadSceneMode.Additive);
		}
		while (async != null && !async.isDone)
		{
			yield return null;
		}		

		while (!FESkillReviewStage.instance)
		{
			yield return null;	
		}
	}
	void OnDisable()
	{
		if (charModel != null)
		{
			Destroy(charModel);
		}
		if (ball != null)
		{
			Destroy(ball);
		}
	}
	/// <summary>
	/// Does nothing when the body type lookup returns an empty string. Otherwise it replaces the
	/// model and fever effect, sets the controller for the body type and moves the single shared
	/// ball onto the new model.
	/// </summary>
	private void LoadCharacterModel(int id)//加载模型
	{
		bodyType = SkillReviewDatas.instance.GetCharBodyTypeByID(id);
		if (bodyType != string.Empty)
		{
			if (charModel != null)
			{
				Destroy(charModel);
			}
			if (feverEffect != null)
			{
				Destroy(feverEffect);
			}
			CharacterData charData = CharacterDataManager.instance.GetCharacterDataByID(id);
			try {
				charModel = GameObject.Instantiate(LoadModel(charData)) as GameObject;
			} catch {
				return;
			}
			charModel.transform.SetParent(modelRoot);
			charModel.AddComponent<FESkillReviewAnimEventHandler>();
			charModel.GetComponent<FESkillReviewAnimEventHandler>().skillReviewSoundManager = skillReviewSoundManager;
			charModel.GetComponent<Animator>().runtimeAnimatorController = LoadController(bodyType);
			//加载球
			if (ball == null)
			{
				ball = GameObject.Instantiate(AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/ball/ball.prefab")) as GameObject;
			}
			Transform ballPoint = charModel.transform.FindChild("Ball_Point");
			ballTrans = ball.transform;
			// With worldPositionStays false the ball keeps its local offset, so it snaps to
			// Ball_Point.
			ball.transform.SetParent(ballPoint, false);

			// Box-out and close-out play without a ball. Close-out also turns the root 180
			// degrees, which SetData resets before the next skill.
			if (skillAnim != null && (skillAnim.clipName == "boxout_stand" || skillAnim.clipName == "closeout_stand"))
			{
				ball.SetActive(false);
				if (skillAnim.clipName == "closeout_stand")
				{
					modelRoot.transform.rotation = Quaternion.Euler(0, 180, 0);
				}
			}
			else
			{
				ball.SetActive(true);
			}
			// Created hidden; PlayCharacterSkillAnim shows it and OnReplayAnim hides it.
			if (data.isFeverSkill)
			{
				GameObject prefEffect = AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/skillreview/FeverHuo.prefab");
				feverEffect = GameObject.Instantiate(prefEffect) as GameObject;
				feverEffect.transform.SetParent(modelRoot);
				feverEffect.transform.localPosition = Vector3.zero;
				feverEffect.SetActive(false);
			}
		}
	}

	public static bool my_Character__;
	public static int type__;
	public static StudySkillData data__;
	public static CharacterData charData__;

	/// <summary>
	/// Uses whichever active manager FindObjectOfType returns first.
	/// </summary>
	public static void SceneLoadDone()
	{
		FESkillReviewManager skillManager = GameObject.FindObjectOfType<FESkillReviewManager>();
		skillManager.SetData(my_Character__, type__, data__, charData__);
	}

	public static void ExibitCharacterSkill(bool my_Character, int type_, StudySkillData data_, CharacterData charData_)
	{
		my_Character__ = my_Character;
		type__ = type_;
		data__ = data_;
		charData__ = charData_;
		UISceneMgr.instance.LoadSceneAsync("gameSkillManager", SceneLoading.LoadingType.FadeInOut, null, SceneLoadDone);
	}

	/// <summary>
	/// Clears per-skill state so a new skill does not inherit the old curve, timing or event
	/// progress.
	/// </summary>
	void Reset()
	{
		bodyType = string.Empty;
		ballTrans = null;
		preLoadBallAnim = null;
		ballAnim = null;
		skillAnim = null;
		ballOutTime = 0;
		playingBallSound = false;
		lastBallPos = Vector3.zero;
		ballEventIndex = 0;
		ballStartPosition = Vector3.zero;
	}

	public void SetData(bool my_Character, int type_, StudySkillData data_, CharacterData charData_)
	{
		Reset();
		myCharacter = my_Character;
		skillType = EnumSkillType.Skill;
		type = type_;
		data = data_;
		characterData = charData_;
		// Before the stage loads, only the fields above are stored and Start uses them later. Once
		// the stage exists, this call rebuilds the preview for the new skill.
		if (FESkillReviewStage.instance != null && modelRoot != null)
		{
			if (characterData == null)
			{
				characterData = CharacterDataManager.instance.GetCharacterDataByID(FE_GameMyCharacters.charID);
			}
			skillAnim = SkillReviewDatas.instance.GetAnimItemClipBySkillID(characterData.characterID, data.id);
			if (skillAnim != null)
			{
				bodyType = SkillReviewDatas.instance.GetCharBodyTypeByID(characterData.characterID);
				preLoadBallAnim = GetBallAnimation(skillAnim.type);
				charAnim = FindCharAnimation(bodyType, skillAnim.clipName);
				if (charAnim == null)
				{
                    charAnim = FindCharAnimation(bodyType, "jumpshot");
				}
				modelRoot.transform.position = GetModelPosition(preLoadBallAnim, charAnim);
				modelRoot.transform.rotation = Quaternion.identity;
				

			}
			if (characterData == null)
			{
				characterData = CharacterDataManager.instance.GetCharacterDataByID(FE_GameMyCharacters.charID);
			}

			LoadCharacterModel(characterData.characterID);
			UpdateUI();
		}
	}

	public void UpdateUI()
	{
		PlayCharacterSkillAnim();
	}
	/// <summary>
	/// Gives a ground position for the model root so the character stands where the ball curve
	/// begins at the ball_out event. Example: curve start (1,0,5), root moving from (0,0,0) to
	/// (0,0,1.5) by ball_out, gives offset (0,0,-1.5) and a position of (1,0,3.5). It returns the
	/// origin without a clip, and (0,0,8) without a curve or a ball_out event.
	/// </summary>
	public Vector3 GetModelPosition(FEBallAnim anim, FB.CharacterAnimation charAnim)
	{
		if (charAnim == null)
		{
			return Vector3.zero;
		}
		if (anim == null)
		{
			return new Vector3(0f, 0f, 8f);
		}
		Debug.Log("------------- anim name : " + anim.name);
		FB.CharacterAnimation.Event e = charAnim.FindEvent("ball_out");
		if (e == null)
		{
			return new Vector3(0f, 0f, 8f);
		}
		Vector3 charOffset = charAnim.GetRootPosition(0) - charAnim.GetRootPosition(e.time);
		return anim.startPosition.Y_Zero() + charOffset.Y_Zero();
	}
	private static GameObject LoadModel(CharacterData characterData)
	{
		GameObject model = AssetBundleLoader.LoadPrefab(characterData.prefab);
		if(model == null)
		{
			Debug.LogWarning("Character model null: path=" + characterData.prefab);
			return null;
		}
		return model;
	}
	
	/// <summary>
	/// 获取指定的动画
	/// </summary>
	/// <returns>The clip.</returns>
	/// <param name="bodyShape">体型：sm/md/sf/md</param>
	/// <param name="clipName">动画名称</param>
	public static AnimationClip GetClip(string bodyShape, string clipName)
	{
		string path = string.Format("CharacterAnimations/{0}/{0}@{1}", bodyShape, clipName);
		AnimationClip clip = AssetBundleLoader.LoadAsset<AnimationClip>(path);
		return clip;
	}
	
	/// <summary>
	/// MD uses the base controller as is. Other shapes override each base clip with the same-named
	/// clip of that shape, and a clip with no such asset keeps the base animation.
	/// </summary>
	private static RuntimeAnimatorController LoadController(string bodyShape)
	{
		RuntimeAnimatorController c = AssetBundleLoader.LoadAsset<RuntimeAnimatorController>("assets/skillReview/res/skillReview/LobbyAnimController.controller");
		if (bodyShape == "MD")
		{	// OverrideController会影响NGUI方向键的按钮操作
			return c;
		}
		var ovrController = new AnimatorOverrideController {name = bodyShape + "_controller"};
		ovrController.runtimeAnimatorController = c;
		
		foreach (var clip in c.animationClips)
		{
			AnimationClip newClip = GetClip(bodyShape, clip.name);
			if (newClip)
			{
				ovrController[clip.name] = newClip;
			}
		}

		return ovrController;
	}

	/// <summary> 
	/// 动画播放完成回调
	/// </summary>
	/// <returns></returns>
	IEnumerator OnReplayAnim(float cliptime, float delay, float maxTime)
	{
		// Waits for the clip length capped at maxTime, then holds stand for the rest of the time,
		// so a cycle never exceeds maxTime. Example: clip 2, delay 3, max 4 gives 2 then 2; clip
		// 2, delay 1 gives 2 then 1; clip 5 gives 4 and no stand. It then restarts the skill.
		float waiting = cliptime < maxTime ? cliptime : maxTime;
		yield return new WaitForSeconds(waiting);
		waiting = (cliptime + delay < maxTime) ? delay : (cliptime < maxTime ? maxTime - cliptime : 0);
		if (waiting > 0)
		{
			charModel.GetComponent<Animator>().applyRootMotion = true;
			charModel.GetComponent<Animator>().CrossFadeInFixedTime("stand", .2f, 0, 0);
			yield return new WaitForSeconds(waiting);
			playingBallSound = false;
		}
		if (data.isFeverSkill)
		{
			feverEffect.SetActive(false);
		}
		yield return null;
		//动作结束
		test = false;
		PlayCharacterSkillAnim();
	}
	public void PlayCharacterSkillAnim()
	{
		// Cancels a pending OnReplayAnim and any simulated input from the previous play.
		StopAllCoroutines();
		skillControl.StopSimulateCmd();
		// Set to the longer of the clip and the ball curve, or to 2 for boxout_stand, and passed
		// to OnReplayAnim as the stand delay.
		float duration = 0f;// 快速播放模式下，技能总时间（默认为0）
		ballEventIndex = 0;

		if (skillAnim != null && skillAnim.clipName != string.Empty)
		{
			ballAnim = null;
            
			// Update detaches the thrown ball, so each play puts it back on the hand with a reset
			// local transform.
			Transform ballPoint = charModel.transform.FindChild("Ball_Point");
			ballTrans.SetParent(ballPoint, false);
			ballTrans.localPosition = Vector3.zero;
			ballTrans.localRotation = Quaternion.identity;
			ballTrans.localScale = Vector3.one;

			FB.CharacterAnimation.Event e = charAnim.FindEvent("ball_out");
			if (e == null)
			{
				e = charAnim.FindEvent("ball_in");
			}

			if (e != null)
			{
				ballOutTime = Time.realtimeSinceStartup + e.time;
				if (preLoadBallAnim != null)
				{
					duration = charAnim.clip.length > preLoadBallAnim.posCurve.duration ? charAnim.clip.length : preLoadBallAnim.posCurve.duration;
				}
			}

            
			
			if (skillAnim.clipName == "boxout_stand")
			{
				duration = 2;
			}
			
			modelRoot.transform.position = GetModelPosition(preLoadBallAnim, charAnim);
			// The one-man alley-oop places the model from the root offset at a fixed 0.8 s instead
			// of the event time.
			if (charAnim.clip.name == "oneman_alleyoop_dunk" && e != null)
			{
				Vector3 charOffset = charAnim.GetRootPosition(0) - charAnim.GetRootPosition(0.8f);
				modelRoot.transform.position = preLoadBallAnim.startPosition.Y_Zero() + charOffset.Y_Zero();
			}
            
			charModel.gameObject.SetActive(false);
			charModel.gameObject.SetActive(true);
			charModel.GetComponent<Animator>().enabled = true;
			// Root motion stays off so the model keeps the position computed above; OnReplayAnim
			// turns it on for stand.
			charModel.GetComponent<Animator>().applyRootMotion = false;
			charModel.GetComponent<Animator>().CrossFadeInFixedTime(skillAnim.clipName, .1f, 0, 0);
			if (data.isFeverSkill)
			{
				feverEffect.SetActive(true);
			}
			playingBallSound = true;

			skillControl.StartSimulateCmd(skillAnim.cmds);
            
			// Compares names case-insensitively; each matching clip starts its own replay
			// coroutine.
			for (int i = 0; i < charModel.GetComponent<Animator>().runtimeAnimatorController.animationClips.Length; i++)
			{
				AnimationClip currentClip = charModel.GetComponent<Animator>().runtimeAnimatorController.animationClips[i];
				if (currentClip.name.ToLower() == skillAnim.clipName.ToLower())
				{
					StartCoroutine(OnReplayAnim(currentClip.length, duration, skillAnim.animLength));
				}
			}
		}
	}
	void Update()
	{
		if (FESkillReviewStage.instance == null || !loadingCompleted)
		{
			return;
		}
		if (moveCamera)
		{
			int nextCam = currentCamera == camTram.Length - 1 ? 0 : currentCamera + 1;
			mainCamera.gameObject.transform.position = Vector3.Lerp(camTram[currentCamera].position, camTram[nextCam].position, deltaTime);
			mainCamera.gameObject.transform.rotation = Quaternion.Lerp(camTram[currentCamera].rotation, camTram[nextCam].rotation , deltaTime);
			deltaTime += 0.03f;
			if (deltaTime >= 1)
			{
				moveCamera = false;
				currentCamera = nextCam;
			}
		}
        

		float realTime = Time.realtimeSinceStartup;
		// At release, records the ball's world position as the curve origin and detaches the ball
		// so the curve can set world positions.
		if (ballAnim == null)
		{
			if (realTime >= ballOutTime && skillAnim != null)
			{
				ballAnim = preLoadBallAnim;
			}

			if (ballAnim == null)
			{
				return;
			}
			ballStartPosition = ballTrans.position;
			ballTrans.parent = null;
		}
		if (ballAnim.duration < realTime - ballOutTime)
		{//进球特效播放完毕，归位
			return;
		}
		if (!test)
		{
			test = true;
			Debug.Log("------------- : ball out : " + (realTime - ballOutTime) + "  : ------- : " + ballStartPosition);
		}
		if (ballAnim.FindEvent("GoalIn") == null)
		{
			ballTrans.position = ballAnim.GetShootBallPosition(realTime - ballOutTime, ballStartPosition);
		}
		else
		{
			ballTrans.position = ballAnim.GetShootBallPosition(realTime - ballOutTime, ballStartPosition, targetRim.position);
		}
		ballTrans.rotation = ballAnim.GetShootBallRotation(realTime - ballOutTime, ballStartPosition, targetRim.position);
		//播放球的事件音效
		if (ballAnim.events.Count > ballEventIndex && ballAnim.events[ballEventIndex].time <= realTime - ballOutTime)
		{
			switch (ballAnim.events[ballEventIndex].name)
			{
			case "RimCollision":
				skillReviewSoundManager.Play("rimhit");
				break;
			case "GoalIn":
				skillReviewSoundManager.Play("swish");
				break;
			}
			ballEventIndex++;
		}
	}
	protected FB.CharacterAnimation.Event AnimEvent(string bodyType, string animName, string evtName)
	{
		return FECharAnim.Find(bodyType, animName).FindEvent(evtName);
	}
	protected FB.CharacterAnimation FindCharAnimation(string bodyType, string animName)
	{
		return FECharAnim.Find(bodyType, animName);
	}
	/// <summary>
	/// Any type not listed returns null, so the ball is never thrown and a found clip places the
	/// model at (0,0,8).
	/// </summary>
	private FEBallAnim GetBallAnimation(SkillReviewDatas.AnimationType animType)
	{
		switch (animType)
		{
		case SkillReviewDatas.AnimationType.JumpShot:	// 跳投
			return FEBallAnim.Find(FEBallAnim.Type.RANGE_SHOOT, true, 100f);
		case SkillReviewDatas.AnimationType.Dunk:	// 灌篮
			return FEBallAnim.Find(FEBallAnim.Type.DUNK, true, 100f);
		case SkillReviewDatas.AnimationType.Rebound:	// 篮板
			return FEBallAnim.Find(FEBallAnim.Type.REBOUND, true, 100f);
		case SkillReviewDatas.AnimationType.ChipOut:	// 吊球
			return FEBallAnim.Find(FEBallAnim.Type.CHIPOUT, false, 100f);
		case SkillReviewDatas.AnimationType.Layup:	// 上篮
			return FEBallAnim.Find(FEBallAnim.Type.LAYUP, true, 100f);
		case SkillReviewDatas.AnimationType.Pass:	// 传球
			return FEBallAnim.Find(FEBallAnim.Type.PASS_CHEST, false, 100f);
		case SkillReviewDatas.AnimationType.PassAlleyoop:	// 传球
			return FEBallAnim.Find(FEBallAnim.Type.PASS_ALLEYOOP, false, 100f);
		}
		return null;
	}
	/// <summary>
	/// Fires when the ball drops from above 0.3 to 0.3 or below between frames: dribble while held,
	/// loose after release.
	/// </summary>
	void LateUpdate()
	{
        
		if (playingBallSound)
		{
			if (lastBallPos.y > 0.3f)
			{
				if (ball.transform.position.y <= 0.3f)
				{
					if (ballAnim == null)
					{
						skillReviewSoundManager.Play("bound_dribble");
					}
					else
					{
						skillReviewSoundManager.Play("bound_loose");
					}
				}
			}
			lastBallPos = ball.transform.position;
		}
	}

	/// <summary>
	/// If a move is already running, currentCamera first jumps to its target and the lerp restarts
	/// from 0. Example with three waypoints: during a move from 2 to 0, a call sets currentCamera
	/// to 0 and heads for 1.
	/// </summary>
	public void OnCameraAnim()
	{
		if (camTram == null || camTram.Length <= 0)
		{
			return;
		}
		deltaTime = 0;
		if (moveCamera)
		{
			currentCamera = currentCamera == camTram.Length - 1 ? 0 : currentCamera + 1;
		}
		else
		{
			moveCamera = true;
		}
	}

	private enum EnumSkillType
	{
		None = 0,
		Skill = 1,
		Fever = 2,
	}
}
