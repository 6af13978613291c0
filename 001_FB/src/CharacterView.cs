/*
 * Shows one character model in a UI panel: an orthographic camera renders the model into a square
 * RenderTexture, and a RawImage displays that texture. It also handles drag rotation, two zoom
 * buttons, a ball attached to a "Ball_Point" child, bone accessories and a foot shadow.
 * LoadCharacter, or the coroutine chain OnCharacterModelLoaded → LoadPlayerAnimatorAsync →
 * ShowCharacterSkinAysnc, parents the model under `parent`, assigns its animator and then calls
 * SetRawImg. The static characterObj, path, aniPath and cachedModels are shared by every instance,
 * so a load in one view replaces or detaches the model another view holds. A static list caps how
 * many instantiated models are kept alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using LuaFramework;
using LuaInterface;
using UnityEngine.UI;
using System.Linq;
using System;
// 人物视角
public class CharacterView : MonoBehaviour
{
	//角色对象
	public static GameObject characterObj;
	/// <summary>
	/// Local position the model gets after it is parented under `parent`; it is reapplied on every
	/// load.
	/// </summary>
	public Vector3 localPos;
   	public Camera characterCamera;
    public GameObject skinObj;
    public GameObject parent;
	/// <summary>
	/// Set by LoadCharacter to the id it was asked to show.
	/// </summary>
	public int id = 0;

    /// <summary>
    /// Zoom buttons: bigBtn is shown while zoomed out and smallBtn while zoomed in, and each zoom
    /// call swaps them.
    /// </summary>
    public GameObject bigBtn;
    public GameObject smallBtn;

	/// <summary>
	/// Overwritten by ShowCharacterSkinAysnc with the shown skin's prefab and animator paths;
	/// ClearAll resets path to String.Empty.
	/// </summary>
	private static string path = "x";
	private static string aniPath = "x";

	//vip角色模型，比较耗内存，需做限制
	public struct CachedModel
	{
		/// <summary>
		/// Cache entry; path is the lookup key, item the live instance, characterID the id used
		/// when choosing what to evict.
		/// </summary>
		public string path;
		public GameObject item;
		public int characterID;
	}

    public RawImage rawImg;
    public Image dragImg;

    /// <summary>
    /// Y-axis angle in degrees written to parent.localRotation on each load; this discards any
    /// rotation a drag applied earlier.
    /// </summary>
    public float localAngle = 180;
	/// <summary>
	/// Uniform scale written to parent.localScale on each load.
	/// </summary>
	public float localScale = 2f;
	/// <summary>
	/// Ordered oldest-first: FetchCachedModel moves a hit to the end, and PopCachedModelQueue
	/// removes from the front.
	/// </summary>
	public static List<CachedModel> cachedModels = new List<CachedModel>();
	/// <summary>
	/// PushCachedModelQueue evicts one entry when Count has reached this value. Starting from at
	/// most 6 entries, the list therefore stays at 6 or fewer.
	/// </summary>
	public static int maxCachedNum = 6;
	public static bool clearCachedModels = true;

	/// <summary>
	/// PushCachedModelQueue adds each pushed path here once, with no duplicates.
	/// </summary>
	public static List<string> loadedListHistory = new List<string>();
	public static List<string> prepareUnloadList = new List<string>();
	/// <summary>
	/// Controller applied to the current model. LoadCharacter or ShowCharacterSkinAysnc sets it,
	/// and GetAnimator returns it.
	/// </summary>
	private RuntimeAnimatorController animator;
	/// <summary>
	/// The ball instance attached to the current model, whether taken from the "ball" pool or
	/// instantiated directly.
	/// </summary>
	private GameObject ball;
	private CharacterData characterData;

  /// <summary>
  /// Zoom state. None means no zoom has been applied since this instance was created, so
  /// UpdateCameraSize leaves the camera alone.
  /// </summary>
  private enum EnumValueType
  {
    None,
    Add,
    Cut,
  }
  /// <summary>
  /// Last zoom direction. ChangeSizeByHeight sets it and UpdateCameraSize replays it after each
  /// model load.
  /// </summary>
  private EnumValueType valueType;

  //是否显示大小方块
    public bool isShowBtn = true;
  /// <summary>
  /// Id of the newest skin request. The coroutines compare skinData.id with it before showing, so
  /// an older load that finishes late does not replace a newer one.
  /// </summary>
  public static int newestRequestId = -1;

	/// <summary>
	/// Reset to -1 on every enable; GetOldID returns it.
	/// </summary>
	int oldID = -1;

    private GameObject shadowObj;
	public RenderTexture renderTex;
    public LuaTarget  luaTarget;
    /// <summary>
    /// Orthographic-size step used by zooming: OnShowModelBig subtracts it and OnShowModelSmall
    /// adds it back.
    /// </summary>
    private float addView = 5.6f;

    [Tooltip("是否显示背对站立动画")]
    public bool isShowStandbackAnimator = true;
    /// <summary>
    /// Prefab and animator paths this instance has shown, each stored once.
    /// </summary>
    private List<string> pathList = new List<string>();
    private List<string> aniList = new List<string>();
    /// <summary>
    /// Multiplier applied to the drag angle in OnDragCharacter.
    /// </summary>
    private float rotateSpeed = 1f;
    public int GetOldID() 
	{
		return oldID;
	}

	void Awake()
	{
		// Hidden until SetRawImg assigns a render target, so the image never shows an empty or
		// stale texture.
		if (rawImg != null) {
			rawImg.gameObject.SetActive (false);
		}
	}

	void OnEnable()
	{
		if (rawImg != null) {
			rawImg.gameObject.SetActive (false);
		}
		if (characterCamera != null) {
			characterCamera.gameObject.SetActive (false);
		}

		// Each enable starts with no remembered id and resets the buttons to the zoomed-out state.
		oldID = -1;

		if (!isShowBtn) {
			return;
		}
		if (bigBtn != null && smallBtn != null) {
			bigBtn.SetActive (true);
			smallBtn.SetActive(false);
		}
	}

	/// <summary>
	/// 加载人物
	/// </summary>
	/// <param name="id">人物ID</param>
	public virtual void LoadCharacter (int id)
	{
		// Replaces the current model. It destroys skinObj, the shared characterObj and the ball,
		// loads the animator synchronously, then builds the model from the bundle callback
		// (LoadCharacterPrefab) or from ResourceManager directly. The old model is already gone
		// before the new one exists, so a failed load leaves nothing on screen.
		this.id = id;

		if (skinObj != null) {
			Destroy (skinObj);
			skinObj = null;
		}
		// characterObj is static, so this also destroys a model that another CharacterView is
		// showing.
		if (characterObj != null) {
			Destroy (characterObj);
			characterObj = null;
		}
		if (ball != null) {
			Destroy (ball);
			ball = null;
		}
			
		characterData = CharacterDataManager.instance.GetCharacterDataByID (id);

		//不需检测动画机是否存在
		animator = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<RuntimeAnimatorController>(characterData.animatorPath, true);

        string temPath = characterData.prefab;
        int index = temPath.IndexOf('/');
        temPath = temPath.Substring(index + 1, 2);

		// With bundle loading on, the model is built later in LoadCharacterPrefab; otherwise it is
		// built in the rest of this method.
		if(CommonData.isAssetLoad){ 
			AssetBundleLoader.LoadPrefab(characterData.prefab, LoadCharacterPrefab, null, false);
		}
		else{ 
			// This local hides the skinObj field, so the field stays null on this path and only
			// characterObj is set.
			GameObject skinObj = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<GameObject>(characterData.prefab, true);
            if (skinObj == null)
            { 
                return;
            }

			// Instantiated at the origin and then reparented; localPos and a unit scale are
			// applied relative to parent after SetParent.
			characterObj = GameObject.Instantiate (skinObj,Vector3.zero,Quaternion.identity);
			characterObj.transform.SetParent(parent.transform);
			characterObj.transform.localPosition = localPos;
			characterObj.transform.localScale = Vector3.one;
			parent.transform.localRotation = Quaternion.AngleAxis(localAngle, Vector3.up);
			parent.transform.localScale = Vector3.one * localScale;

			// Moves the model onto this component's layer so that characterCamera renders it.
			CharacterDataManager.instance.ChangeObjLayer (gameObject, characterObj);

			characterObj.GetComponent<Animator> ().runtimeAnimatorController = animator;

			//特效点取得球的特效
			Transform ballPoint = characterObj.transform.FindChild ("Ball_Point");
			GameObject prefab = null;

			if (ballPoint != null) 
			{
				prefab = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<GameObject>("assets/fblobby/res2/prefabs/ball.prefab", true);
				ball = GameObject.Instantiate (prefab, Vector3.zero, Quaternion.identity) as GameObject;
			
				ball.transform.parent = characterObj.transform.FindChild ("Ball_Point");
				ball.transform.localPosition = Vector3.zero;
				ball.transform.localScale = Vector3.one;
			}

            // SetRawImg resets the orthographic size, and UpdateCameraSize then reapplies the
            // remembered zoom on top of it.
            SetRawImg();
            UpdateCameraSize();
		}
	}

	/// <summary>
	/// Bundle-load callback. objs is only checked for being non-empty; the prefab is fetched again
	/// by path through ResourceManager, and the same placement steps as in LoadCharacter follow.
	/// </summary>
	void LoadCharacterPrefab(UnityEngine.Object[] objs)
	{
		if (objs.Length != 0) 
		{
			GameObject skinObj = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<GameObject>(characterData.prefab, true);
			if (skinObj == null)
				return;

			characterObj = GameObject.Instantiate (skinObj,Vector3.zero,Quaternion.identity);
			characterObj.transform.SetParent(parent.transform);
			characterObj.transform.localPosition = localPos;
			characterObj.transform.localScale = Vector3.one;
			parent.transform.localRotation = Quaternion.AngleAxis(localAngle, Vector3.up);
			parent.transform.localScale = Vector3.one * localScale;

			CharacterDataManager.instance.ChangeObjLayer (gameObject, characterObj);

			characterObj.GetComponent<Animator> ().runtimeAnimatorController = animator;

			//特效点取得球的特效
			Transform ballPoint = characterObj.transform.FindChild ("Ball_Point");
			GameObject prefab = null;

			if (ballPoint != null) 
			{
				prefab = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<GameObject>("assets/fblobby/res2/prefabs/ball.prefab", true);

				ball = GameObject.Instantiate (prefab, Vector3.zero, Quaternion.identity) as GameObject;

				ball.transform.parent = characterObj.transform.FindChild ("Ball_Point");
				ball.transform.localPosition = Vector3.zero;
				ball.transform.localScale = Vector3.one;
			}

			SetRawImg();
			UpdateCameraSize();
		}
	}

	/// <summary>
	/// 设置camera,rawimg
	/// </summary>
	private void SetRawImg(float ipadsize = 0, float normalsize = 0)
	{
		//camera,rawImg 必须放在parent参数之后
		if (characterCamera != null) {
            //判断是否是ipad,或者刘海屏
            if (PublicGameData.IfPad) { 
                // A non-zero argument overrides the default size: 3.8 on iPad-class screens, 5
                // elsewhere. For example, SetRawImg(0, 4.2) on a phone gives 4.2.
                characterCamera.orthographicSize = ipadsize != 0 ? ipadsize : 3.8f;
            } else 
            {
                characterCamera.orthographicSize = normalsize != 0 ? normalsize : 5f;
            }
            // The old target is detached from both camera and image before the texture is
            // reassigned.
            characterCamera.targetTexture = null;
            rawImg.texture = null;
            if (renderTex == null)
            {
                Debug.Log(" ------ 分辨率： " + Screen.height*2);
                // Square texture twice the screen height on each side with a 24-bit depth buffer;
                // a 1080-pixel-high screen gives 2160×2160. It is created once and reused until
                // OnDisable releases it.
                renderTex = RenderTexture.GetTemporary(Screen.height*2, Screen.height*2, 24, RenderTextureFormat.ARGB32);
                if (renderTex == null)
                {
                    // Falls back to a regular RenderTexture when the temporary pool returns
                    // nothing.
                    renderTex = new RenderTexture(Screen.height*2, Screen.height*2, 24, RenderTextureFormat.ARGB32);
                }
                renderTex.name = "characterview";
                if (renderTex.antiAliasing != 1)
                {
                    // Anti-aliasing is forced to 1 sample.
                    renderTex.antiAliasing = 1;
                }
            }

            //设置到Rt
            if (renderTex != null)
            {
                characterCamera.targetTexture = renderTex;
                rawImg.texture = characterCamera.targetTexture;
            }
            characterCamera.gameObject.SetActive (true);
			rawImg.gameObject.SetActive (true);
		}
	}

	//取消显示后手动释放rt
	void OnDisable()
	{
		// Hides the view, detaches the camera target and returns the temporary texture, so the
		// next SetRawImg allocates a new one at the current screen height.
		if (rawImg != null) {
			rawImg.gameObject.SetActive (false);
		}
		if (characterCamera != null) {
			characterCamera.gameObject.SetActive (false);
		}
		
		if (characterCamera != null)
		{
			characterCamera.targetTexture = null;
		}

		if(renderTex != null)
		{
			RenderTexture.ReleaseTemporary(renderTex);
			renderTex = null;
		}
	}

	/// <summary>
	/// 动画机
	/// </summary>
	/// <returns></returns>
	public RuntimeAnimatorController GetAnimator(){
		// Returns the controller from the most recent load, or null if none has happened.
		return animator;
	}

	/// <summary>
	/// 加载角色皮肤
	/// </summary>
	/// <param name="id">客户端表id</param>
    public void StartLoadCharacterSkin(int id, bool ifInBattleEnd = false, bool playaudio = false, float ipadSize = 0, float normalSize = 0, float shadowOffsetY = 0)
    {
        // Only logs a warning; every parameter is ignored and nothing is loaded.
        Debug.LogWarning("CharacterView has discard, use LobbyCharacterView!!");
    }

    /// <summary>
    /// Waits one frame, then reuses a cached instance for the skin's prefab path or instantiates
    /// objs[0] and pushes it. Pushing can evict and destroy another cached model. The model stays
    /// hidden while the animator loads, and it is shown only if this skin is still the newest
    /// request.
    /// </summary>
    IEnumerator OnCharacterModelLoaded(UnityEngine.Object[] objs, SkinData skinData, bool ifInBattleEnd = false, bool playaudio = false, float ipadSize = 0, float normalSize = 0, float shadowOffsetY = 0) 
	{
        yield return null;
        if (objs != null && objs.Length > 0)
        {
            GameObject go = CharacterView.FetchCachedModel(skinData.prefab);
            if (go == null)
            {
                go = Instantiate(objs [0]) as GameObject;
                PushCachedModelQueue(skinData.prefab, go, skinData.id);
            }

            if (go != null)
            {
                go.SetActive(false);
            }

            yield return null;

            RuntimeAnimatorController animatorController = null;
            yield return LoadPlayerAnimatorAsync(skinData, ifInBattleEnd, rc => animatorController = rc);
            //当前最新加载模型ID校验
            if (CharacterView.newestRequestId == skinData.id)
            {
                yield return ShowCharacterSkinAysnc(skinData, go, animatorController, ifInBattleEnd, playaudio, ipadSize, normalSize, shadowOffsetY);
            }
        }
    }
	/// <summary>
	/// Same flow as OnCharacterModelLoaded for a model the caller already holds; the cache is not
	/// touched.
	/// </summary>
	IEnumerator OnPrepareCharacterAnimator(SkinData skinData, GameObject model, bool ifInBattleEnd = false, bool playaudio = false, float ipadSize = 0, float normalSize = 0, float shadowOffsetY = 0)
	{
        RuntimeAnimatorController animatorController = null;
        if (model != null)
        {
            model.SetActive(false);
        }
        yield return LoadPlayerAnimatorAsync(skinData, ifInBattleEnd, rc => animatorController = rc);
        //当前最新加载模型ID校验
        if (CharacterView.newestRequestId == skinData.id)
        {
            yield return ShowCharacterSkinAysnc(skinData, model, animatorController, ifInBattleEnd, playaudio, ipadSize, normalSize, shadowOffsetY);
        }
	}
    /// <summary>
    /// Chooses the animator path and waits for the bundle callback. The standback animator is used
    /// when isShowStandbackAnimator is set and either the player lacks the hero or the owned hero's
    /// end_time is non-zero and already past, outside battle end. Example: end_time 100 and now_dt
    /// 150 give -50, so standback is chosen. An end_time of 0 never counts as expired.
    /// </summary>
    IEnumerator LoadPlayerAnimatorAsync(SkinData skinData, bool ifInBattleEnd, Action<RuntimeAnimatorController> func)
    {
        RuntimeAnimatorController runAnimator = null;
        int step = 0;
        string path = skinData.animator;
        if (isShowStandbackAnimator)
        {
            if (UsersDataManager.instance.IfHasThisHero(skinData.playerID))
            {
                CharacterData _playerData = UsersDataManager.instance.playerList.Find(x => x.characterID == skinData.playerID);
                if (_playerData != null && _playerData.end_time != 0 && _playerData.end_time - UsersDataManager.now_dt < 0 && !ifInBattleEnd)
                {
                    path = skinData.standbackAnimator;
                }
            }
            else
            {
                path = skinData.standbackAnimator;
            }
        }
        // The callback may run later; step marks that it ran even when it produced no controller.
        AssetBundleLoader.LoadAnimatorController(path, (objs) => {
            if (objs != null && objs.Length > 0)
            {
                runAnimator = objs[0] as RuntimeAnimatorController; 
            }
            
            step = 1;
        }, null, false);

        // Yields each frame until the callback has either produced a controller or set step.
        while (runAnimator == null && step == 0)
        {
            yield return null;
        }
        if(func != null)
        {
            // func can receive null when the loaded objects held no controller.
            func(runAnimator);
        }
    }

    /// <summary>
    /// Swaps the shown model for `model`. The previous model is detached and hidden, not destroyed,
    /// because it may still be held in cachedModels. The current path and animator path are
    /// recorded, the pooled ball is released, and then the model is placed, given its animator,
    /// ball and shadow.
    /// </summary>
    IEnumerator ShowCharacterSkinAysnc(SkinData skinData, GameObject model, RuntimeAnimatorController rc, bool ifInBattleEnd = false, bool playaudio = false, float ipadSize = 0, float normalSize = 0, float shadowOffsetY = 0) 
    {
        PoolManager poolMgr = AppFacade.Instance.GetManager<PoolManager>("PoolManager");
        string oldPath = path;
        string oldAniPath = aniPath;
        path = skinData.prefab;
        aniPath = skinData.animator;
        //资源包不清缓存，防止重新加载动画资源
        if (!pathList.Contains(path))
        {
            pathList.Add(path);
        }

        if (!aniList.Contains(aniPath))
        {
            aniList.Add(aniPath);
        }

        //释放上一个球
        if (poolMgr.GetPool("ball") != null)
        {
            poolMgr.Release("ball");
        }
        animator = rc;
        characterData = CharacterDataManager.instance.GetCharacterDataByID(skinData.playerID);

        //释放模型
        if (characterObj != null)
        {
            characterObj.transform.SetParent(null);
            characterObj.SetActive(false);
        }

        characterObj = model;
        // The model was hidden while its animator loaded, so it is activated here.
        if (!characterObj.activeSelf)
        {
            characterObj.SetActive(true);
        }

        //outmodle逻辑
        FEOutModle outmodle = characterObj.GetComponent<FEOutModle>();
        // The FEOutModle component is added once per instance. The first time, it gets the
        // animator, speed 1, and AlwaysAnimate so the model keeps animating when it is only drawn
        // into the render texture. Later reuses only swap the controller.
        if (outmodle == null)
        {
            outmodle = characterObj.AddComponent<FEOutModle>();
            outmodle.SetData(characterObj.transform, skinData);
            Animator ani = characterObj.GetComponent<Animator>();
            ani.speed = 1;
            ani.runtimeAnimatorController = animator;
            ani.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            outmodle.ani = ani;
            outmodle.PlayAction();
        }
        else
        {
            if (animator != null)
            {
                outmodle.ani.runtimeAnimatorController = animator;
                // PlayAction is skipped for controllers whose name contains "Stand".
                if (!animator.name.Contains("Stand"))
                {
                    outmodle.PlayAction();
                }
            }
        }

        characterObj.transform.SetParent(parent.transform);
        characterObj.transform.localPosition = localPos;
        characterObj.transform.localScale = Vector3.one;
        // Resets any rotation left on a reused cached model, so only parent's rotation applies.
        characterObj.transform.localRotation = Quaternion.identity;
        parent.transform.localRotation = Quaternion.AngleAxis(localAngle, Vector3.up);
        parent.transform.localScale = Vector3.one * localScale;
        // Re-layering only happens when the layers differ, which saves a hierarchy walk for reused
        // models.
        if (gameObject.layer != characterObj.layer)
        {
            CharacterDataManager.instance.ChangeObjLayer(gameObject, characterObj);
        }

        ////特效点取得球的特效
        Transform ballPoint = characterObj.transform.FindChild("Ball_Point");

        ////是否持球
        int isHasBall = 0;
        // At battle end, or when standback is disabled, the skin's ifHasBall decides. Otherwise
        // the ball is shown only for an owned hero that is not expired, so it stays off in the
        // cases where LoadPlayerAnimatorAsync picks the standback animator.
        if (ifInBattleEnd)
        { 
            isHasBall = skinData.ifHasBall;
        }
        else
        {
            if (!isShowStandbackAnimator)
            {
                //结算界面特殊判断
                isHasBall = skinData.ifHasBall;
            }
            else
            {
                if (UsersDataManager.instance.IfHasThisHero(skinData.playerID))
                {
                    CharacterData _playerData = UsersDataManager.instance.playerList.Find(x => x.characterID == skinData.playerID);
                    if (_playerData != null && _playerData.end_time != 0 && _playerData.end_time - UsersDataManager.now_dt < 0 && !ifInBattleEnd)
                    {
                    }
                    else
                    {
                        isHasBall = skinData.ifHasBall;
                    }
                }
            }
        }
        // Only an ifHasBall value of exactly 1 attaches a ball.
        LoadPlayerBall(ballPoint, isHasBall == 1, poolMgr);

        SetRawImg(ipadSize, normalSize);
        // Waits one frame after the camera setup before adding the foot shadow.
        yield return null;
        LoadFootShadow(characterObj, shadowOffsetY);
        CharacterData playerData = UsersDataManager.instance.GetPlayerById(skinData.playerID);
        // The clip is chosen from the characterData looked up by skinData.playerID, plus
        // skinIndex.
        if (playaudio) {
            AudioManager.Instance.PlayCharacterClip(characterData, skinData.skinIndex);
        }
    }

    public void LoadCharacterSkin(int id, bool ifInBattleEnd = false, bool playaudio = false, float ipadSize = 0, float normalSize = 0, float shadowOffsetY = 0)
    {
        // Only logs a warning and loads nothing.
        Debug.LogWarning("CharacterView has discard, use LobbyCharacterView!!");
	}

	/// <summary>
	/// Linear search for the first entry with this path. A hit is moved to the end of the list,
	/// marking it most recently used, and its item is returned. A miss returns null and leaves the
	/// list unchanged.
	/// </summary>
	public static GameObject FetchCachedModel(string path)
	{
		GameObject res = null;
		int idx = -1;
		int characterID = -1;
		for (int i = 0; i < cachedModels.Count; ++i)
		{
			if (cachedModels [i].path == path)
			{
				res = cachedModels [i].item;
				characterID = cachedModels [i].characterID;
				idx = i;

				Debug.Log ("+++CachedModel Fetch, Name = " + cachedModels [i].path);
				break;
			}
		}

		if (idx != -1)
		{
			cachedModels.RemoveAt (idx);
			CachedModel m;
			m.path = path;
			m.item = res;
			m.characterID = characterID;
			cachedModels.Add (m);
		}

		return res;
	}

	/// <summary>
	/// Membership test only; unlike FetchCachedModel it does not change the order.
	/// </summary>
	public static bool CheckCachedModel(string path)
	{
		for (int i = 0; i < cachedModels.Count; ++i)
		{
			if (cachedModels [i].path == path)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// When the list is full, one entry is evicted first. Paths are not checked for duplicates, so
	/// pushing the same path twice stores two entries, and FetchCachedModel returns the earlier
	/// one.
	/// </summary>
	public static void PushCachedModelQueue(string path, GameObject go, int characterID)
	{
		if (cachedModels.Count >= maxCachedNum)
		{
			PopCachedModelQueue ();
		}
		CachedModel m;
		m.path = path;
		m.item = go;
		m.characterID = characterID;
		cachedModels.Add (m); 

		if (!loadedListHistory.Contains (path)) {
			loadedListHistory.Add (path);
		}

		Debug.Log ("+++CachedModel Push " + path + ", Count = " + cachedModels.Count);
	}

	/// <summary>
	/// Evicts the oldest entry whose characterID is not the lobby character. If every entry is the
	/// lobby character, index 0 is evicted. Each call destroys the instance and then calls
	/// Resources.UnloadUnusedAssets.
	/// </summary>
	public static void PopCachedModelQueue()
	{
		if (cachedModels.Count == 0)
		{
			return;
		}
		int idx = 0;
		CachedModel m = cachedModels [0];
		for (int i = 0; i < cachedModels.Count; ++i) {
			if (cachedModels [i].characterID != UsersDataManager.ShowLobbyCharacterID) {
				m = cachedModels [i];
				idx = i;
				break;
			}
		}
		if (m.item != null)
		{
			GameObject.Destroy (m.item);
		}
		cachedModels.RemoveAt (idx);
		Resources.UnloadUnusedAssets ();
		Debug.Log ("+++CachedModel Pop " + m.path + ", Count = " + cachedModels.Count);
	}

	public static void ClearCachedModelQueue()
	{
		// Pops one entry at a time, so the lobby character's model is removed last, and
		// UnloadUnusedAssets runs once per entry.
		while (cachedModels.Count > 0)
		{
			PopCachedModelQueue ();
		}
	}


	public void LoadShopDetailCharacter(int id, float camerasize = 3.45f, float ipadSize = 3.5f, bool showShadow = true)
	{
        // Only logs a warning; the parameters are ignored.
        Debug.LogWarning("CharacterView has discard, use LobbyCharacterView!!");
	}

    /// <summary>
    /// 穿戴或卸下配饰
    /// </summary>
    public void WearAccessory(int characterID, int accessoryID)
    {
        // Toggles an accessory, keyed in the pool by obj_path plus characterID. If that pool
        // exists, the accessory is released and the pool cleared, which removes it; otherwise it
        // is loaded onto the model.
        PoolManager poolMgr = AppFacade.Instance.GetManager<PoolManager>("PoolManager");
        PlayerAccessoryData accessoryData = PublicGameData.GetPlayerAccessoryDataByID(characterID, accessoryID);
        CharacterData data = CharacterDataManager.instance.GetCharacterDataByID(characterID);
        if (poolMgr.GetPool(accessoryData.obj_path + characterID) != null)
        {
            poolMgr.Release(accessoryData.obj_path + characterID);
            poolMgr.SetPoolNull(accessoryData.obj_path + characterID);
        }
        else
        {
            LoadCharacterAccessory(accessoryData);
        }
    }

    /// <summary>
    /// 加载配饰到骨骼点
    /// </summary>
    public void LoadCharacterAccessory(PlayerAccessoryData accessoryDatas)
    {
        // Requires a loaded characterObj. Nothing happens when the bone name or the prefab is not
        // found. The pool key uses accessoryDatas.Character_id, so WearAccessory finds this pool
        // only when that field matches the characterID it was given.
        if (null == characterObj)
        {
            Debug.LogError("请先加载英雄模型");
            return;
        }
        PoolManager poolMgr = AppFacade.Instance.GetManager<PoolManager>("PoolManager");
        Transform bone = CommonFunc.FindChildByName(characterObj, accessoryDatas.bone_name);
        if (null != bone)
        {
            GameObject prefab = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<GameObject>(accessoryDatas.obj_path, true);
            if (null == prefab)
            {
                return;
            }
            CreateCDPool(accessoryDatas.obj_path + accessoryDatas.Character_id, prefab);
            GameObject accessory = poolMgr.Get(accessoryDatas.obj_path + accessoryDatas.Character_id);
            accessory.transform.SetParent(bone);
            CommonFunc.SetLayer(accessory, characterObj.layer);
            // Offsets are local to the bone, the rotation is Euler degrees, and the scale is
            // uniform.
            accessory.transform.localPosition = new Vector3(accessoryDatas.offset_x, accessoryDatas.offset_y, accessoryDatas.offset_z);
            accessory.transform.localRotation = Quaternion.Euler(new Vector3(accessoryDatas.rotation_x, accessoryDatas.rotation_y, accessoryDatas.rotation_z));
            accessory.transform.localScale = Vector3.one * accessoryDatas.scale;
        }
    }

    /// <summary>
    /// Synchronous form of the animator choice made in LoadPlayerAnimatorAsync: the standback
    /// controller for unowned heroes or expired owned heroes outside battle end, and the skin's own
    /// animator otherwise.
    /// </summary>
    private RuntimeAnimatorController UpdatePlayAnimation(SkinData skinData, bool ifInBattleEnd = false)
    {
        ResourceManager resMgr = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager");
        RuntimeAnimatorController controller = null;
        if (isShowStandbackAnimator)
        {
            if (UsersDataManager.instance.IfHasThisHero(skinData.playerID))
            {
                CharacterData _playerData = UsersDataManager.instance.playerList.Find(x => x.characterID == skinData.playerID);
                if (_playerData != null && _playerData.end_time != 0 && _playerData.end_time - UsersDataManager.now_dt < 0 && !ifInBattleEnd)
                {
                    controller = resMgr.LoadAsset<RuntimeAnimatorController>(skinData.standbackAnimator, true);
                }
                else
                {
                    controller = resMgr.LoadAsset<RuntimeAnimatorController>(skinData.animator, true);
                }
            }
            else
            {
                controller = resMgr.LoadAsset<RuntimeAnimatorController>(skinData.standbackAnimator, true);
            }
        }
        else
        {
            controller = resMgr.LoadAsset<RuntimeAnimatorController>(skinData.animator, true);
        }
        return controller;
    }

    /// <summary>
    /// 从对象池取球挂到持球点
    /// </summary>
    private void LoadPlayerBall(Transform ballParent, bool isLoad, PoolManager poolMgr)
    {
        // Does nothing unless a parent point exists, a ball is wanted and a pool manager is given.
        // The first call creates a one-item "ball" pool. If the pool exists but Get returns
        // nothing, a plain instance is created instead.
        if (ballParent != null && isLoad && poolMgr != null)
        {
            if (poolMgr.GetPool("ball") == null)
            {
                GameObject prefab = AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/ball/ball.prefab");
                CreateCDPool("ball", prefab);
                ball = poolMgr.Get("ball");
            }
            else
            {
                ball = poolMgr.Get("ball");
                if (ball == null)
                {
                    GameObject prefab = AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/ball/ball.prefab");
                    ball = Instantiate(prefab);
                }
            }
            if (!ball.activeSelf)
            {
                ball.SetActive(true);
            }
            ball.transform.SetParent(ballParent);
            ball.transform.localPosition = Vector3.zero;
            ball.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 加载脚底阴影
    /// </summary>
    private void LoadFootShadow(GameObject characterObj, float yOffset)
    {
        // The shadow hangs under the "Bip01" bone; models without that bone get no shadow. An
        // existing FootShadow found there is reused. Otherwise the shadow prefab is instantiated
        // with its material, this object's layer and a 1.5 scale.
        if (characterObj == null)
        {
            return;
        }
        Transform bip = CommonFunc.FindChild("Bip01", characterObj.transform);
        if (bip == null)
        {
            return;
        }
        FootShadow footShadow = CommonFunc.FindChildComponent<FootShadow>(bip);
        if (footShadow == null)
        {
            Material shadowMat = AssetBundleLoader.LoadAsset<Material>("Assets/FBLobby/Res/Material/FootShadow.mat");
            shadowObj = Instantiate(AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/popwin/popwiniii/footshadow.prefab"));
            shadowObj.GetComponent<MeshRenderer>().material = shadowMat;
            CommonFunc.SetLayer(shadowObj, gameObject.layer);
            shadowObj.transform.SetParent(bip);
            shadowObj.transform.localScale = Vector3.one * 1.5f;
        }
        else
        {
            shadowObj = footShadow.gameObject;
        }
        if (shadowObj != null)
        {
            // A non-zero yOffset overrides PublicGameData.FootShadowPos, so an offset of exactly 0
            // always falls back to the default.
            float yPos = yOffset != 0 ? yOffset : PublicGameData.FootShadowPos;
            FootShadow shadow = shadowObj.GetComponent<FootShadow>();
            if (shadow != null)
            {
                shadow.yPos = yPos;
            }
        }
    }

    /// <summary>
    /// Bundle callback that builds from objs[0] and stores the result in the skinObj field, not in
    /// characterObj. It resets shaders and loads the ball prefab through AssetBundleLoader.
    /// </summary>
    private void LoadCharacterSkinPrefab(UnityEngine.Object[] objs)
    {
        if (objs.Length != 0)
        {
            GameObject prefabObj = objs[0] as GameObject;
            skinObj = Instantiate(prefabObj, Vector3.zero, Quaternion.identity);
            skinObj.transform.SetParent(parent.transform);
            skinObj.transform.localPosition = localPos;
            skinObj.transform.localScale = Vector3.one;
            parent.transform.localRotation = Quaternion.AngleAxis(localAngle, Vector3.up);
            parent.transform.localScale = Vector3.one * localScale;
            CharacterDataManager.instance.ChangeObjLayer(gameObject, skinObj);

            skinObj.GetComponent<Animator>().runtimeAnimatorController = animator;
            Utile.ResetShader(skinObj);


			//特效点取得球的特效
			Transform ballPoint = skinObj.transform.FindChild ("Ball_Point");
			GameObject prefab = null;

			if (ballPoint != null) 
			{
				prefab = AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/ball/ball.prefab");

				ball = GameObject.Instantiate (prefab, Vector3.zero, Quaternion.identity) as GameObject;

				ball.transform.parent = skinObj.transform.FindChild ("Ball_Point");
				ball.transform.localPosition = Vector3.zero;
				ball.transform.localScale = Vector3.one;
			}

              SetRawImg();
            UpdateCameraSize();
        }

    }

    /// <summary>
    /// 旋转人物
    /// </summary>
    /// <param name="angle">角度/param>
    public void OnDragCharacter(float angle)
    {
        // Rotates parent about Y; multiplying on the left applies the turn around parent's own up
        // axis. Example: angle 10 with rotateSpeed 1 turns by -10 degrees. Nothing happens until a
        // model exists.
        if (characterObj != null || skinObj != null)
        {
            parent.transform.localRotation = Quaternion.Euler(0, -angle * rotateSpeed, 0) * parent.transform.localRotation;
        }
    }

    public GameObject GetBall()
    {
        return ball;
    }

    /// <summary>
    /// Despite its name, this overload stores obj as the ball.
    /// </summary>
    public void GetBall(GameObject obj)
    {
        ball = obj;
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public virtual void PlayAni() { }

    public virtual void StopAni() { }

    /// <summary>
    /// Zooms in by moving the camera up by a height-dependent step and shrinking the orthographic
    /// size by addView. Needs characterData from an earlier load. Each call shifts again; the
    /// button swap normally makes Big and Small alternate.
    /// </summary>
    public void OnShowModelBig()
    {
        if (!isShowBtn) {
            return;
        }
        ChangeSizeByHeight(characterData.height, EnumValueType.Add);
        characterCamera.orthographicSize -= addView;
        if (bigBtn) {
            bigBtn.SetActive(false);
        }
        if (smallBtn) {
            smallBtn.SetActive(true);
        }
    }

    public void OnShowModelSmall() 
    {
        if (!isShowBtn) {
            return;
        }
        // Reverses OnShowModelBig with the same height-dependent step, provided
        // characterData.height has not changed in between.
        ChangeSizeByHeight(characterData.height, EnumValueType.Cut);
        characterCamera.orthographicSize += addView;
        if (bigBtn) {
            bigBtn.SetActive(true);
        }
        if (smallBtn) {
            smallBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 按身高大小更变位置
    /// </summary>
    private void ChangeSizeByHeight(int height, EnumValueType valueType_)
    {
        // Relative camera shift; the 190 threshold is inclusive. Height 190 moves 170 units and
        // 189 moves 100. The direction is stored so UpdateCameraSize can restore it after the next
        // load.
        valueType = valueType_;
        switch (valueType_) {
            case EnumValueType.Add:
                if (height >= 190)
                {
                    characterCamera.transform.localPosition += new Vector3(0f, 170f, 0f);
                }
                else
                {
                    characterCamera.transform.localPosition += new Vector3(0f, 100f, 0f);
                }
                break;
            case EnumValueType.Cut:
                if (height >= 190)
                {
                    characterCamera.transform.localPosition -= new Vector3(0f, 170f, 0f);
                }
                else
                {
                    characterCamera.transform.localPosition -= new Vector3(0f, 100f, 0f);
                }
                break;
        }
    }


    /// <summary>
    /// 人物切换镜头
    /// </summary>
    private void UpdateCameraSize()
    {
        // Sets absolute camera positions after a load, unlike the relative shifts in
        // ChangeSizeByHeight. Add moves to y 410 or 340 and shrinks the size SetRawImg just set by
        // addView. Cut moves to y 240 for both heights and leaves the size alone. None changes
        // nothing.
        if (!isShowBtn) {
            return;
        }
        switch(valueType) {
            case EnumValueType.Add:
                if (characterData.height >= 190)
                {
                    characterCamera.transform.localPosition = new Vector3(-1200f, 410f, 0f);
                }
                else
                {
                    characterCamera.transform.localPosition = new Vector3(-1200f, 340f, 0f);
                }
                characterCamera.orthographicSize -= addView;
                if (bigBtn) {
                    bigBtn.SetActive(false);
                }
                if (smallBtn) {
                    smallBtn.SetActive(true);
                }
                break;
            case EnumValueType.Cut:
                if (characterData.height >= 190)
                {
                    characterCamera.transform.localPosition = new Vector3(-1200f, 240f, 0f);
                }
                else
                {
                    characterCamera.transform.localPosition = new Vector3(-1200f, 240f, 0f);
                }
                if (bigBtn) {
                    bigBtn.SetActive(true);
                }
                if (smallBtn) {
                    smallBtn.SetActive(false);
                }
                break;
        }
    }
	/// <summary>
	/// Creates a pool under the given key with both size arguments set to 1, parented to the pool
	/// manager's transform.
	/// </summary>
	private void CreateCDPool(string path, GameObject prefabCD)
	{
		PoolManager poolMgr = AppFacade.Instance.GetManager<PoolManager>("PoolManager");
		poolMgr.CreateGameObjectPool(path, prefabCD, 1, 1, poolMgr.transform);
	}

    private void OnDestroy() {
        // Only drops the reference; the shadow object itself stays under the model's bone.
        shadowObj = null;
    }

    public void LoadLobbyCharacter(int id)
    { 
        // Only logs a warning and loads nothing.
        Debug.LogWarning("CharacterView has discard, use LobbyCharacterView!!");
    }

    //清除缓存的模型数据和动画数据
    public static void ClearAll() {
        // Drops the static model reference without destroying the object and clears path;
        // cachedModels and aniPath are left as they are.
        path = String.Empty;
        characterObj = null;
    }
}
