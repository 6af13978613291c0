/*
 * Switches scenes behind a loading screen through a lazily created, scene-persistent manager.
 * LoadSceneAsync first clears tweens, Lua garbage and the UI stack. For game results it then loads
 * a scene synchronously; otherwise a coroutine loads the scene's asset bundle, loads the scene
 * asynchronously, updates the SceneLoading view, fires callbacks and finally destroys the manager.
 * Destruction resets the static instance, so the next access instantiates a fresh one from the
 * prefab.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using LuaFramework;
using I2.Loc;

public class UISceneMgr : View
{
  private static UISceneMgr instance_ = null;

  public static UISceneMgr instance
  {
    get
    {

      // The prefab is instantiated only when no instance exists; if it lacks this component
      // instance_ stays null, and the next access instantiates it again.
      if (instance_ == null)
      {
        GameObject resPrenfab = AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/popwin/popwinii/uiscenemgr.prefab");

        GameObject obj = GameObject.Instantiate(resPrenfab, Vector3.zero, Quaternion.identity) as GameObject;

        instance_ = obj.GetComponent<UISceneMgr>();

        if (instance_ != null)
          GameObject.DontDestroyOnLoad(instance_.gameObject);
      }
      return instance_;
    }
  }

  public static bool isEmpty
  {
    get
    {

      // Reads the field directly, so asking does not create the manager the way instance would.
      return instance_ == null;

    }
  }


  void Start() {

  }

  public delegate void Loading();

  public delegate void LoadAfter();

  public delegate void LoadPre();

  public delegate void LoadAsyncDone();

  public LoadAsyncDone LoadAsyncDoneHandle;

  public void Init()
  {

    // Hides the manager and its loading view; the synchronous path calls it because it shows no
    // progress.
    gameObject.SetActive(false);
    if (this.sceneLoading != null)
    {
      this.sceneLoading.gameObject.SetActive(false);
    }

  }

  private string scene_name;

  public SceneLoading sceneLoading = null;

  private List<string> listname = new List<string>();

  public void LoadSceneWithBundlePath(string path, string name, LoadSceneMode mode = LoadSceneMode.Single)
  {
    // Clearing the history lets the next async load of the previously loaded scene pass the
    // duplicate check in AsynchronousLoad.
    listname.Clear();
    LuaScriptMgr.Instance.PrepareSwitchSceneGC();
    HOTween.Kill();
    AssetBundle assetBundle = null;
    // The scene's bundle is loaded before SceneManager is asked for the scene by name; the path is
    // lowercased and gets the .unity.bd extension.
    assetBundle = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadBundle(string.Format("{0}.unity.bd", path.ToLower()));
    Init();
    SceneManager.LoadScene(name, mode);
  }

  public AsyncOperation LoadSceneAsyncWithBundlePath(string path, string name, LoadSceneMode mode = LoadSceneMode.Single)
  {
    AssetBundle assetBundle = null;
    LuaScriptMgr.Instance.PrepareSwitchSceneGC();
    HOTween.Kill();
    assetBundle = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadBundle(string.Format("{0}.unity.bd", path.ToLower()));
    this.gameObject.SetActive(false);
    return SceneManager.LoadSceneAsync(name, mode);
  }

  public void LoadSceneAsync(string name, SceneLoading.LoadingType type = SceneLoading.LoadingType.FadeInOut, Loading Asyc_Load_action = null, LoadAfter Asyc_LoadDone_action = null, LoadPre Asyc_LoadPre_action = null)
  {
    LuaScriptMgr.Instance.PrepareSwitchSceneGC();
    HOTween.Kill();
    UIContextMgr.ClearAll();
    this.gameObject.SetActive(true);
    // Game results take a synchronous path: the result panel is placed on the UI stack, the screen
    // is cleared to black, and gameTempGoMain is loaded rather than a scene named gameResult.
    if (name == "gameResult")
    {
      HandleGameResult();
      GL.Clear(false, true, Color.black);
      instance.LoadSceneWithBundlePath("assets/fblobby/scene/gametempgomain", "gameTempGoMain");
    }
    else
    {
      // Returning to launch also discards localization data and the server list and marks the next
      // login as a first login.
      if (name == "launch")
      {
        ResourceManager.Instance.DestroyLocalization();
        PublicGameData.isNotFirstLogin = false;
        PublicGameData.ClearServerList();
      }
      StartCoroutine(AsynchronousLoad(name, type, Asyc_Load_action, Asyc_LoadDone_action, Asyc_LoadPre_action));
    }

  }

  private void HandleGameResult()
  {
    LuaScriptMgr.Instance.CallLuaFunction("GameResultDataLoader.StartLoader");
    FEGameResultDataLoader resultDataLoader = facade.GetManager<GameManager>("GameManager").resultDataLoader;
    this.GetResultPanel(resultDataLoader);
  }

  private void GetResultPanel(FEGameResultDataLoader _resultDataLoader)
  {
    // A result context already on top is removed first so a second result panel does not sit over
    // it; any story mode other than Normal_StroyMode gets the story variant.
    if (UIContextMgr.GetCurrentUIContext() is FE_GameStoryResultContext || UIContextMgr.GetCurrentUIContext() is FE_GameResultContext) UIContextMgr.RemoveCurrentContxt();
    if (CommonData.storyGameMode != StroyGameModeState.Normal_StroyMode) UIContextMgr.PushNewContextOnPeek(new FE_GameStoryResultContext(_resultDataLoader));
    else UIContextMgr.PushNewContextOnPeek(new FE_GameResultContext(_resultDataLoader));
  }

  private IEnumerator AsynchronousLoad(string scene, SceneLoading.LoadingType type, Loading Asyc_Load_action, LoadAfter Asyc_LoadDone_action = null, LoadPre Asyc_LoadPre_action = null)
  {
    Debug.LogWarning("AsynchronousLoad 1");

    // Returns without loading when the last requested scene is the same one, so a repeated request
    // is dropped; within one manager instance only LoadSceneWithBundlePath resets this list.
    if (this.listname.Count > 0 && this.listname[this.listname.Count - 1] == scene)
    {
      yield break;
    }
    Debug.LogWarning("AsynchronousLoad 2");
    this.listname.Add(scene);
    GameObject obj = null;
    GameObject prefab = null;
    Debug.LogWarning("AsynchronousLoad 3");
    this.sceneLoading.SetLoadingType(type);
    Debug.LogWarning("AsynchronousLoad 3 - 1");
    this.sceneLoading.gameObject.SetActive(true);
    Debug.LogWarning("AsynchronousLoad 3 - 2");
    this.sceneLoading.SetProgress(0);
    Debug.LogWarning("AsynchronousLoad 4");
    AssetBundle assetBundle = null;
    assetBundle = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadBundle(string.Format("assets/fblobby/scene/{0}.unity.bd", scene.ToLower()));
    Debug.LogWarning("AsynchronousLoad 5");
    scene_name = scene;
    yield return null;
    if (Asyc_LoadPre_action != null)
      Asyc_LoadPre_action();
    Debug.LogWarning("AsynchronousLoad 6");
    this.sceneLoading.SetProgress(0.5f);
    Debug.LogWarning("AsynchronousLoad 7");
    // Yielding the operation waits until the load finishes, when ao.progress is 1, so the bar then
    // shows 1 / 1.2 ≈ 0.83.
    AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
    yield return ao;
    Debug.LogWarning("AsynchronousLoad 8");
    if (this.sceneLoading != null)
    {
      this.sceneLoading.SetProgress((ao.progress / 1.2f));
    }
    Debug.LogWarning("AsynchronousLoad 9");
    if (Asyc_Load_action != null)
      Asyc_Load_action();
    yield return null;

    Debug.LogWarning(" Start to wait...");

    // For gameMain the loading screen stays up until any one of four panels is registered, polling
    // every 0.05 s, and then until the game UI asset exists; progress moves to 0.9 and then 1
    // between those waits.
    if (scene_name.Equals("gameMain", System.StringComparison.OrdinalIgnoreCase))
    {
      FEUIBehaviour bahaviour = null;
      while (true)
      {
        Debug.LogWarning("waiting");
        FENoScenceWinMgr.noScenceMgr.TryGetValue("assets/fblobby/res/prefab/functionpanel/fbgame_title/FBGame_Title.prefab", out bahaviour);
        if (bahaviour != null)    break;

        FENoScenceWinMgr.noScenceMgr.TryGetValue("assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameMain.prefab", out bahaviour);
        if (bahaviour != null)    break;

        FENoScenceWinMgr.noScenceMgr.TryGetValue("assets/fblobby/res/prefab/functionpanel/gameresult/GameResult.prefab", out bahaviour);
        if (bahaviour != null)    break;

        FENoScenceWinMgr.noScenceMgr.TryGetValue("assets/fblobby/res/prefab/functionpanel/gameresult/storygameresult.prefab", out bahaviour);
        if (bahaviour != null)    break;

        yield return Yielders.Get(0.05f);
      }
      this.sceneLoading.SetProgress(0.9f);

      Util.CallMethod("Game", "FindTutorial");

      yield return StartCoroutine(LoadUIGameAsset());
      this.sceneLoading.SetProgress(1f);
    }
    Debug.LogWarning(" Waiting Finished...");
    if (this.sceneLoading != null)
    {
      this.sceneLoading.gameObject.SetActive(false);
    }

    if (Asyc_LoadDone_action != null)
    {
      Asyc_LoadDone_action();
    }

    if (this.LoadAsyncDoneHandle != null)
    {
      this.LoadAsyncDoneHandle();
    }


    Debug.Log("Secence is changed");
    // The manager destroys itself after each completed coroutine load, and OnDestroy then clears
    // the singleton.
    Destroy(gameObject);

    Debug.Log("sceneLoading is Destroy");
  }


  private IEnumerator LoadUIGameAsset()
  {
    do
    {
      yield return Yielders.Get(0.05f);
      Debug.Log(" wait game_Ui");
    } while (FBGame_Main.g_UIGameAsset == null);
  }

  public void DestroySelef()
  {
    GameObject.Destroy(this.gameObject);
  }

  void OnDestroy()
  {
    instance_ = null;
  }
}
