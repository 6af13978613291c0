/*
 * Drives the game's startup and resource lifecycle, then serves as a host for coroutines and
 * per-frame ticks. On first run the extract coroutine copies every file listed in the packaged
 * files.txt into the writable data directory. The update coroutine compares a local version number
 * with the server's and, when the server's is newer, diffs the server file list by MD5 and
 * downloads changed files one at a time through the thread manager. After the version file is
 * rewritten, the resource manager, Lua, and local text and table data are initialized, and the
 * static initialize flag then lets Update, LateUpdate and FixedUpdate forward to Lua.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using FE;

namespace LuaFramework {
    public class GameManager : Manager
    {
        /// <summary>
        /// Static so it holds across instances; it stays false until local data has been loaded and
        /// gates every per-frame forward to the Lua manager.
        /// </summary>
        protected static bool initialize = false;
        public FEGameResultDataLoader resultDataLoader;

        /// <summary>
        /// Lines of the server files.txt from the latest update check; the extract coroutine uses
        /// its own local array instead.
        /// </summary>
        private string[] files;
        /// <summary>
        /// Local paths whose download the worker thread has reported finished; LoadResource polls
        /// this list to learn when each file is done.
        /// </summary>
        private List<string> downloadFiles = new List<string>();
        /// <summary>
        /// Relative paths, taken from the first field of files.txt, that are missing locally or
        /// whose MD5 differs; filled by OnUpdateResource and consumed by LoadResource.
        /// </summary>
        private List<string> readyLoadFiles = new List<string>();
        private string dataPath;
        /// <summary>
        /// Timestamp string added as a ?v= query to each download URL, so each update run requests
        /// different URLs.
        /// </summary>
        private string random;
        /// <summary>
        /// Completion callback kept in a field because the download can start later from
        /// ContinueUpdate, after the user accepts a non-wifi download.
        /// </summary>
        private Action UpdateAction;
        /// <summary>
        /// Name of the version-number file, both on the server and in the data directory; it holds
        /// the number compared during the update check.
        /// </summary>
        private string file_control = "nvc.f.txt";


        /// <summary>
        /// Count of files queued for download in the current check; reset at the start of each
        /// check.
        /// </summary>
        private int fileCount = 0;
        /// <summary>
        /// Sum in bytes of the sizes of the queued files, from the third field of each files.txt
        /// line; shown to the user in MB.
        /// </summary>
        public double fileTotal = 0;
        /// <summary>
        /// Raw version text fetched from the server, written to the local version file only after
        /// every download succeeds.
        /// </summary>
        string gameSrcVer;
        /// <summary>
        /// Static so LuaManager.Start runs once per process even when OnInitialize is called again.
        /// </summary>
        private static bool everStart = false;

        /// <summary>
        /// Looks up the manager registered under "GameManager" in the facade rather than caching a
        /// reference.
        /// </summary>
        public static GameManager Instance {
            get {
                return AppFacade.Instance.GetManager<GameManager>("GameManager");
            }
        }

        /// <summary>
        /// Handle to the share-image request in flight, kept so a newer request can stop it.
        /// </summary>
        Coroutine loadImageCoroutine = null;
        #region MonoBehaviour Methods

        void Awake()
        {
            Init();
        }

        private void Init()
        {
            // Keeps this manager and its running coroutines alive across scene loads.
            DontDestroyOnLoad(gameObject);

            //默认屏幕不休眠
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        #endregion

        /// <summary>
        /// Rebuilds the data directory from scratch, then copies each entry of the packaged
        /// files.txt into it. Progress goes out as facade messages, and success is invoked at the
        /// end even if some copies failed.
        /// </summary>
        IEnumerator OnExtractResource(System.Action success = null)
        {
            // This local shadows the dataPath field, so the extract does not change the field that
            // the update code uses.
            string dataPath = Util.DataPath;    //数据目录
            string resPath = Util.AppContentPath();    //游戏包资源目录

            string message = "准备解压文件";
            
            facade.SendMessageCommand("UnpackedNeed", message);
            // Deletes any previous data directory in full, so no files from an earlier install or
            // update remain.
            if (Directory.Exists(dataPath)){
                Directory.Delete(dataPath, true);
            }
            // The three dotted messages, one per frame, let the UI redraw between steps.
            message = "准备解压文件.";
            facade.SendMessageCommand("UnpackedNeed", message);
            yield return Yielders.EndOfFrame;
            message = "准备解压文件..";
            facade.SendMessageCommand("UnpackedNeed", message);
            yield return Yielders.EndOfFrame;
            message = "准备解压文件...";
            facade.SendMessageCommand("UnpackedNeed", message);
            yield return Yielders.EndOfFrame;
            Directory.CreateDirectory(dataPath);

            string infile = resPath + "files.txt";
            string outfile = dataPath + "files.txt";
            if (File.Exists(outfile)) {
                File.Delete(outfile);
            }
            message = "正在解压资源包(过程不消耗流量)";
            Debug.Log("正在解包");
            Debug.Log(infile);
            Debug.Log(outfile);
            // On Android the packaged content sits inside the APK and cannot be read with File
            // APIs, so it is fetched through WWW; other platforms copy the file directly.
            if (Application.platform == RuntimePlatform.Android) {
                WWW www = new WWW(infile);
                yield return www;
                if (www.isDone) {
                    File.WriteAllBytes(outfile, www.bytes);
                }
                yield return 0;
            } else {
                try {
                    // Copy errors are swallowed; a missing list then shows up as an empty file
                    // array below.
                    File.Copy(infile, outfile, true);
                } catch (Exception) {
                }
            }
            yield return Yielders.EndOfFrame;
            Debug.Log("11111111111111111");
            // Starts empty so that, if files.txt cannot be read, the loop is skipped and the
            // success path still runs.
            string[] files = new string[0];
            try {
                files = File.ReadAllLines(outfile);    //该文件之前丢失过 ，会读不出来
            } catch(Exception e) {
                Debug.LogWarningFormat("This has Some Ero: {0}", e.Message);
            }
            int count = 0;
            foreach (string file in files){
                // Only the first '|' field, the relative path, is used here; MD5 and size matter
                // only during updates.
                string[] fs = file.Split('|');
                infile = resPath + fs[0];
                outfile = dataPath + fs[0];

                count++;
                message = "正在解压资源包(过程不消耗流量)";
                facade.SendMessageCommand("UnpackedProgress", message);
                // Fraction of entries processed so far, e.g. the 3rd of 12 lines sends 0.25.
                float vale = (float)count / files.Length;
                facade.SendMessageCommand("UnpackedProgressValue", vale);

                // Creates nested folders on demand, since files.txt lists paths with
                // subdirectories.
                string dir = Path.GetDirectoryName(outfile);
                if (!Directory.Exists(dir)){
                    Directory.CreateDirectory(dir);
                }
                if (Application.platform == RuntimePlatform.Android) {
                    WWW www = new WWW(infile);
                    yield return www;
                    if (www.isDone) {
                        try {
                            File.WriteAllBytes(outfile, www.bytes);
                        } catch (Exception e) { Debug.LogWarning(e.Message); }
                    }
                    yield return 0;
                } else {
                    // Deletes the old copy first; copy failures are then swallowed, so a single
                    // bad entry does not stop the extraction.
                    if (File.Exists(outfile)) File.Delete(outfile);
                    try {
                        File.Copy(infile, outfile, true);
                    } catch {

                    }
                }
                yield return Yielders.EndOfFrame;
            }
            message = "解包完成!!!";
            facade.SendMessageCommand("UnpackedSuccess", message);
            // Short pause so the completion message is visible before success runs.
            yield return new WaitForSeconds(0.1f);
            message = string.Empty;
            Debug.Log("准备进行资源更新");
            if (success != null)
                success();
        }

        public void StartExtra(System.Action success = null)
        {
            StartCoroutine(OnExtractResource(success));
        }

        public void StartUpdate(System.Action action = null, System.Action failed = null)
        {
            StartCoroutine(OnUpdateResource(action, failed));
        }

        /// <summary>
        /// Checks the remote version and builds the download list. It ends by calling action when
        /// nothing is needed, calling actionFailed when a request fails, or starting or offering
        /// the download depending on the network.
        /// </summary>
        IEnumerator OnUpdateResource(Action action = null, System.Action actionFailed = null)
        {
           
            // With update mode off, the callback runs at once and nothing is fetched.
            if (!AppConst.UpdateMode){
                if (action != null)
                    action();
                yield break;
            }
            fileCount = 0;
            fileTotal = 0;
            UpdateAction = action;
            string message = string.Empty;

            dataPath = Util.DataPath;  //数据目录
            message = "准备检查更新";
            facade.SendMessageCommand("CheckVersionStart", message);
            facade.SendMessageCommand("UnpackedProgressValue", 1.0f);
            // A one-second pause between status messages; Yielders presumably caches the wait
            // objects.
            yield return Yielders.Get(1);
            List<string> updateList = new List<string>();
            long updateCount = 0;
            random = DateTime.Now.ToString("yyyymmddhhmmss");
            string listUrl = AppConst.WebUrl + "files.txt";
            //获取服务器的 游戏包资源版本号
            string versionUrl = AppConst.WebUrl + file_control;
            Debug.Log("VersionURL:" + versionUrl);
            WWW www = new WWW(versionUrl);
            yield return www;
            // A failed version fetch ends the coroutine before any local file is touched.
            if (www.error != null) {
                OnUpdateGetVersionFailed();
                if (actionFailed != null)
                    actionFailed();
                Debug.Log("Update Error!!!!");
                yield break;
            }
            message = "更新检测中.";
            facade.SendMessageCommand("CheckVersionStart", message);
            gameSrcVer = www.text;
            Debug.Log(" -------  " + gameSrcVer);
            long serverGameSrcVer = 0;
            long localGameSrcVer = 0;
            string newversion_path = Util.DataPath + file_control;
            string s_version = string.Empty;

            // A missing or unreadable local version file leaves s_version empty, which parses to 0
            // below, so any positive server version triggers an update.
            try
            {
                StreamReader reader = new StreamReader(newversion_path, System.Text.Encoding.UTF8);
                while (reader.EndOfStream == false)
                {
                    string line = reader.ReadLine();
                    s_version += line;
                }
                reader.Close();
                Debug.Log(s_version);
            }
            catch
            {

            }

            message = "更新检测中..";
            facade.SendMessageCommand("CheckVersionStart", message);
            yield return Yielders.Get(1);
            // Both values fall back to 0 when parsing fails. For example, local "120" and server
            // "125" means an update, while server text that is not a number gives 0, so no update
            // happens.
            long.TryParse(s_version.Trim(), out localGameSrcVer);
            long.TryParse(gameSrcVer.Trim(), out serverGameSrcVer);
            if (localGameSrcVer >= serverGameSrcVer){
                NoneResourceUpdate(string.Empty);
                if (UpdateAction != null){
                    UpdateAction();
                }
                Debug.Log("Don't Need to HotUpdate");
                yield break;
            }
            
            message = "检测到资源";
            facade.SendMessageCommand("CheckVersionStart", message);
            Debug.LogWarning("LoadUpdate---->>>" + listUrl);
            // The file list is fetched only after the version check says an update is needed.
            www = new WWW(listUrl);
            yield return www;
            if (www.error != null) {
                OnUpdateFailed(string.Empty);
                if (actionFailed != null)
                    actionFailed();
                Debug.Log("Update Error!!!!");
                yield break;
            }
            if (!Directory.Exists(dataPath)) {
                Directory.CreateDirectory(dataPath);
            }
            // The server list overwrites the local files.txt before any file is downloaded.
            File.WriteAllBytes(dataPath + "files.txt", www.bytes);
            string filesText = www.text;
            files = filesText.Split('\n');
            readyLoadFiles.Clear();
            //以文件名｜md5｜file.Length＊
            for (int i = 0; i < files.Length; i++){
                if (string.IsNullOrEmpty(files[i])){
                    continue;
                }
                
                string[] keyValue = files[i].Split('|');
                if (keyValue.Length < 2)
                {
                    continue;
                }
                string f = keyValue[0];
                // Trim removes a trailing carriage return or spaces, so the local path and MD5
                // comparisons are not thrown off by line endings.
                string localfile = (dataPath + f).Trim();
                // Entries that resolve outside the data directory, such as ones that climb with
                // "..", are left out of the download list.
                if (!IsInsideDataPath(localfile))
                {
                    continue;
                }
                string path = null;
                try
                {
                    path = Path.GetDirectoryName(localfile);
                }
                catch
                {
                    // A path that GetDirectoryName rejects ends the scan, so entries after it are
                    // never checked.
                    break;
                }
                // Directories are created during the scan, so the later File.Delete and download
                // calls find their folder in place.
                if (!Directory.Exists(path)){
                    Directory.CreateDirectory(path);
                }
                string fileUrl = AppConst.WebUrl + f + "?v=" + random;
                // A missing file always needs a download; an existing one needs it only when its
                // MD5 differs from the listed one.
                bool canUpdate = !File.Exists(localfile);
                if (!canUpdate){
                    string remoteMd5 = keyValue[1].Trim();
                    string localMd5 = Util.md5file(localfile);
                    canUpdate = !remoteMd5.Equals(localMd5);
                }
                if (canUpdate){
                    fileCount++;
                    // Size in bytes from the third field. For example, 524288 and 1572864 add up
                    // to 2097152, shown as "2.00" M.
                    fileTotal = fileTotal + uint.Parse(keyValue[2]);
                    readyLoadFiles.Add(keyValue[0]);
                }
            }

            string totalSize = (fileTotal / 1024 / 1024).ToString("0.00");
            message = "发现" + totalSize + "M更新资源";
            facade.SendMessageCommand("CheckVersionStart", message);
            yield return Yielders.Get(0.2f);
            // Downloads start on their own only on wifi; otherwise a popup asks first, and the
            // names passed to it refer to ContinueUpdate and Quit on this object.
            if (Util.NetAvailable && Util.IsWifi)
            {
                StartCoroutine(LoadResource(UpdateAction));
            }
            else
            {
                if (!Util.NetAvailable)
                {//打开网络链接或 切换网络
                    string message2 = string.Format("当前网络不可用，请检查网络！");
                    FEPOPWindowUI.instance.ShowOk(message2, this.gameObject, "Quit");
                }
                else if (Util.NetAvailable && !Util.IsWifi)
                {
                    string message2 = string.Format("系统检测到您未使用wifi网络，本次下载约{0}MB资源,是否继续?(取消后自动退出游戏)", (fileTotal / 1024 / 1024).ToString("0.00"));
                    FEPOPWindowUI.instance.ShowOkCancel(message2, gameObject, "ContinueUpdate", "Quit");
                }
            }
        }

        /// <summary>
        /// Handler named in the non-wifi popup; it starts the download with the callback saved in
        /// UpdateAction.
        /// </summary>
        private void ContinueUpdate()
        {
            StartCoroutine(LoadResource(UpdateAction));
        }

        /// <summary>
        /// Resolves both paths to full form and compares them by prefix. The root gets a trailing
        /// separator so that "/data/app" does not match "/data/app2/x". An empty dataPath means the
        /// current directory is the root, and any path exception counts as outside.
        /// </summary>
        private bool IsInsideDataPath(string localfile)
        {
            try
            {
                string root = string.IsNullOrEmpty(dataPath) ? Directory.GetCurrentDirectory() : Path.GetFullPath(dataPath);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(localfile);
                return full.StartsWith(root, StringComparison.Ordinal);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Handler named in the network popups for the no-network and cancel cases.
        /// </summary>
        private void Quit()
        {
            Application.Quit();
        }

        /// <summary>
        /// Downloads each queued file one at a time. It waits for the worker thread to report each
        /// file, then writes the server version locally and calls action. A failure flag set
        /// elsewhere stops it early.
        /// </summary>
        IEnumerator LoadResource(Action action)
        {
            dataPath = Util.DataPath;
 
            string message = string.Empty;
            // Resets the shared failure flag and the received-byte counter so values from a
            // previous run are not read as this run's.
            PublicGameData.FLAG_LOAD_FAILE = string.Empty;
            ThreadManager.ReceivdData = 0;
            facade.SendMessageCommand("UpdateReady", string.Empty);
            downloadFiles.Clear();
            string nvc_url = string.Empty;
            string nvc_localfile = string.Empty;

            for (int i = 0; i < readyLoadFiles.Count; i++)
            {
                string file = readyLoadFiles[i];
                string localfile = (dataPath + file).Trim();
                string fileUrl = AppConst.WebUrl + file + "?v=" + random;
                // The old copy of every file except the version file is removed before its
                // download; File.Delete does not throw when the file is absent.
                if(!localfile.EndsWith(file_control))
                {
                    File.Delete(localfile);
                    MonoBehaviour.print("准备删除  " + localfile);
                }
                yield return Yielders.EndOfFrame;
                yield return Yielders.EndOfFrame;
                Debug.Log(fileUrl);
                // The version file is never downloaded in this loop; its content comes from
                // gameSrcVer only after all other files finish.
                if (localfile.EndsWith(file_control))
                {
                    nvc_localfile = localfile;
                    nvc_url = fileUrl;
                    continue;
                }
                BeginDownload(fileUrl, localfile);
                // Polls once per frame until the thread callback adds this exact local path to
                // downloadFiles.
                while (!(IsDownOK(localfile)))
                {
                    // The flag is switched to a different value so the failure is reported once.
                    // Returning here skips the version write, so the next launch runs the update
                    // check again.
                    if (PublicGameData.FLAG_LOAD_FAILE == "FAILE_DONE")
                    {
                        PublicGameData.FLAG_LOAD_FAILE = "FAILE_DONE_FINI";
                        facade.SendMessageCommand("UpdateLoadException", string.Empty);
                        yield break;//跳出，停止资源加载
                    }

                    yield return Yielders.EndOfFrame;
                } 
            }
            // Written last, so an interrupted update keeps the old local number and is retried
            // next time.
            File.WriteAllBytes(dataPath + file_control, Encoding.Default.GetBytes(gameSrcVer.ToCharArray()));
            yield return Yielders.EndOfFrame;
            print("更新完成");
            yield return Yielders.EndOfFrame;
            message = "更新完成,正在初始化资源...";
            facade.SendMessageCommand("UpdateMessage", message);

            if (action != null)
                action();
        }

        private void OnUpdateFailed(string file)
        {
            string message = "更新失败!" + file;
            facade.SendMessageCommand("UpdateMessage", message);
        }

        private void OnUpdateGetVersionFailed()
        {
            string message = "获取服务器资源失败!";
            facade.SendMessageCommand("UpdateMessage", message);
        }

        private void NoneResourceUpdate(string file)
        {
            string message = "暂无资源更新!" + file;
            facade.SendMessageCommand("UpdateMessage", message);
        }

        /// <summary>
        /// True once OnThreadCompleted has recorded this path; the comparison is an exact string
        /// match with the path given to BeginDownload.
        /// </summary>
        bool IsDownOK(string file)
        {
            return downloadFiles.Contains(file);
        }

        /// <summary>
        /// Queues a thread event with URL and destination path; completion comes back through
        /// OnThreadCompleted.
        /// </summary>
        void BeginDownload(string url, string file)
        {
            object[] param = new object[2] { url, file };
            ThreadEvent ev = new ThreadEvent();
            ev.Key = "UpdateDownload";
            ev.evParams.AddRange(param);
            //线程下载
            ThreadManager.AddEvent(ev, OnThreadCompleted);

        }

        #region 资源下载
        /// <summary>
        /// 线程完成
        /// </summary>
        /// <param name="data"></param>
        void OnThreadCompleted(NotiData data)
        {
            // Runs for each thread event. Only "UpdateDownload" records anything, adding the
            // finished local path; "UpdateExtract" is ignored.
            switch (data.evName)
            {
                case "UpdateExtract"://解压一个
                    {

                        break;
                    }
                case "UpdateDownload"://下载一个
                    {
                        downloadFiles.Add(data.evParam.ToString());
                        break;
                    }
            }
        }
        #endregion

        ////游戏启动展示项,热更任务新增,不阻挡Lobby初始化
        public void OnLaunchResourceInited(System.Action InitDone = null)
        {
            // Initializes resources asynchronously and, when done, runs SDKInit and then the
            // optional callback; unlike OnResourceInited, it starts no Lua.
            ResManager.Initialize("StreamingAssets", () =>
            {
                Debug.Log("Launcher11 - Pre SDKInit");
                SDKInit(); ;
                Debug.Log("Launcher11 - After SDKInit");
                
                if (InitDone != null) {
                    Debug.Log("Launcher11 - Pre InitDone");
                    InitDone();
                }
           });
        }

        public void OnLaunchResourceInitedNew()
        {
            // The synchronous variant; SDKInit runs right after the resource manager is ready.
            ResManager.InitializeSync("StreamingAssets");
            SDKInit();//有了目录后才能初始数数
        }

        public void OnResourceInited(System.Action InitDone = null) {
            // Full initialization: resources first, then OnInitialize, which starts Lua and loads
            // local data.
            ResManager.Initialize("StreamingAssets", delegate () { OnInitialize(InitDone); });

        }

        public void OnResourceRepairInited(System.Action InitDone = null)
        {
            // Repair path: resources, then only local data and the initialize flag, without
            // touching Lua.
            ResManager.Initialize("StreamingAssets", delegate () { OnRepairInitialize(InitDone); });
        }

        /// <summary>
        /// Loads local tables and enables per-frame Lua forwarding, then reports completion; no Lua
        /// scripts are run.
        /// </summary>
        void OnRepairInitialize(System.Action initDone = null) {
            LoadLocalData();
            initialize = true;
            MonoBehaviour.print("5555555555555555");
            if (initDone != null)
                initDone();
        }

        /// <summary>
        /// Starts Lua once, then on every call fires the game-enter event, runs Logic/Game and
        /// loads local data. initDone runs before the delayed OnBundleLoadedClass, so callers
        /// should not expect that step to have happened yet.
        /// </summary>
        void OnInitialize(System.Action initDone = null)
        {
            Debug.Log("Start to Init Game");
            //显示主界面==不需要每次都去执行
            if (!everStart)
            {
                everStart = true;
                LuaManager.Start();
            }
            Debug.Log("Start to Init Game 2");
            
            LuaManager.CallLuaFunction("CSEvent.OnGameEnter", new object[] { });//注爱event

            // Runs on every call, unlike LuaManager.Start, which the everStart flag limits to the
            // first.
            LuaManager.DoFile("Logic/Game");//加载game

            //加载本地不做更新的数据
            LoadLocalData();
            initialize = true;
            // Sets the flag before starting the delayed coroutine, so Lua ticks begin while that
            // coroutine waits.
            StartCoroutine(YieldGo());
            if(initDone != null)
                initDone();//回调至之前的方法
            //此处做预加载
            UIContextMgr.PreLoad(new FBGame_TitleContext());
        }

        /// <summary>
        /// Runs a Lua chunk that loads the game assembly, imports two C# types and assigns a Lua
        /// function to FBGame_Main.m_Fix_Awake that prints a line and shows a popup.
        /// </summary>
        private void GetLuaScript()
        {
            string hack = "luanet.load_assembly('Assembly-CSharp');" +
                            "local FBGame_Main = luanet.import_type('FBGame_Main');" +
                            "local FEPOPWindowUI = luanet.import_type('FEPOPWindowUI');" +
                            "FBGame_Main.m_Fix_Awake = function() " +
                                "print('-----------------------------------------------------------------------------------------FBGame_Main');" +
                                "FEPOPWindowUI.instance:ShowOk('Hello',null,'');" +
                            "end " ;
            AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr").lua.DoString(hack);
        }

        /// <summary>
        /// Waits two frame ends plus two seconds before OnBundleLoadedClass.
        /// </summary>
        IEnumerator YieldGo()
        {
            yield return Yielders.EndOfFrame;
            yield return Yielders.EndOfFrame;
            yield return new WaitForSeconds(2);
            LuaManager.OnBundleLoadedClass();
        }

        public void SDKInit()
        {
        }


        /// <summary>
        /// Loads local data groups in a fixed order; only LoadPreText has a body, and its work
        /// finishes inside asynchronous callbacks.
        /// </summary>
        void LoadLocalData()
        {
            LoadLargeSource();//加载大图资源
            LoadPreText();//加载文本资源
            LoadPreSprite();//加载图片资源
            LoadPrePrefab();//加载prefab资源
        }

        /// <summary>
        /// 加载大资源数据
        /// </summary>
        void LoadLargeSource()
        {
        }
        /// <summary>
        /// 加载本地预先使用的sprite资源
        /// </summary>
        void LoadPreSprite()
        {

        }
        /// <summary>
        /// 加载 本地预先读取的tex文件
        /// </summary>
        void LoadPreText()
        {
            // Text assets are stored by lowercase name, and AddOrReplace lets a repeated init
            // overwrite them. The user, experience, reward, division and guide loaders run only
            // after this fill and only if the bundle returned any assets.
            AssetBundleLoader.LoadTextAssetAll("assets/fblobby/text/text", (objs) =>
            {
                if (objs.Length > 0)
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        TextAsset text = objs[i] as TextAsset;
                        PublicDataManager.LocalTextData.AddOrReplace(text.name.ToLower(), text);
                    }
                    //加载完毕文本后去加载用户的数据
                    UserProData.instance.Load();
                    ExpDataManager.instance.LoadData();
                    RewardInfoManager.instance.LoadRewardBoxData();
                    DivisionDataManager.instance.LoadDivisionData();
                    FEFirstSelectGuide.LoadGuideRewardData();
                }
                
                AssetBundleLoader.UnloadAsset("text", false);
            });


            // Table assets are stored the same way, then the character, backpack, hero, story,
            // accessory, attribute, CSV and head-frame loaders read from them; none run when the
            // bundle is empty.
            AssetBundleLoader.LoadTextAssetAll("assets/fblobby/text/tables", (objs) =>
            {
                if (objs.Length > 0)
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        TextAsset text = objs[i] as TextAsset;
                        PublicDataManager.LocalTableData.AddOrReplace(text.name.ToLower(), text);
                    }

                    //加载罐子表格数据
                    CharacterDataManager.instance.LoadData();
                    FEBackpackLocalData.LoadData();
                    HeroDataManager.instance.Load();
                    FBGameStoryDataLoader.LoadStoryMapData();
                    FEGamePlayerAccessoryLocalData.LoadData();//战将信息-reocrds
                    PlayerAttributeDataMgr.instance.LoadPlayerAttribute();
                    CSVReadManager.instance.LoadData();
                    UserHeadFrameDataManager.LoadHeadFrameData();
                }
                
                AssetBundleLoader.UnloadAsset("table", false);
            });
            FEOutModleLoader mloader = new FEOutModleLoader();
            FE.LocalizationManager.BuildLanguageTableData();

            string path = null;
            path = "assets/fblobby/text/text";
            // Cleared first so that repeated calls do not add duplicate emoji IDs.
            PublicDataManager.AllEmojiIDs.Clear();
            AssetBundleLoader.LoadTextAssetAll(path, (objs => {
                if (objs.Length > 0)
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        TextAsset text = objs[i] as TextAsset;
                        int emojiID = 0;
                        // Only assets whose names parse as integers count as emojis, e.g. "105" is
                        // kept and "hero" is skipped.
                        if (int.TryParse(text.name, out emojiID))
                        {
                            PublicDataManager.AllEmojiIDs.Add(text.name.ToLower());
                        }
                    }
                }
                AssetBundleLoader.UnloadAsset("table", false);
            }));
        }
        /// <summary>
        /// 加载本地预先读取的prefab文件
        /// </summary>
        void LoadPrePrefab()
        {
        }

        /// <summary>
        /// Clears the stores filled by the table and text callbacks, plus the quest context.
        /// </summary>
        void DataClear()
        {
            CharacterDataManager.instance.ClearAll();
            ExpDataManager.instance.ClearAll();
            RewardInfoManager.instance.ClearAll();
            HeroDataManager.instance.ClearAll();
            FEBackpackLocalData.ClearAll();
            DivisionDataManager.instance.ClearAll();
            FEFirstSelectGuide.ClearAll();
            FBGameQuestContext.Clear();
        }

        /// <summary>
        /// LuaTargetReleaseQueue runs every frame; the Lua update runs only after initialization
        /// and while the manager exists.
        /// </summary>
        void Update()
        {
            if (LuaManager != null && initialize)
                LuaManager.Update();
            LuaTargetReleaseQueue.Update();
        }
        void LateUpdate()
        {
            if (LuaManager != null && initialize)
                LuaManager.LateUpate();
        }
        void FixedUpdate()
        {
            if (LuaManager != null && initialize)
                LuaManager.FixedUpdate();
        }
        
        /// <summary>
        /// Marks the facade as quitting before the Lua manager is destroyed; the reference is
        /// nulled so the frame methods stop forwarding.
        /// </summary>
        void OnDestroy()
        {
            AppFacade.IsQuitting = true;
            if (LuaManager != null)
            {
                LuaManager.Destroy();
                LuaManager = null;
            }
            Debug.Log("~GameManager was destroyed");
        }

        /// <summary>
        /// Only logs in both the pause and resume branches.
        /// </summary>
        void OnApplicationPause(bool paused)
        {
            Debug.Log("Application is going to back!!!");
            if (paused)
            {
                Debug.Log("Start to Set Android's Local Push");
            }
            else
            {
                Debug.Log("Delet All Alarms");
            }
        }

        /// <summary>
        /// 引导用户进入新手模式
        /// </summary>
        /// <returns></returns>
        public IEnumerator GoIntoRookie()
        {
            // Callers must run this through StartCoroutine; it waits 0.2 seconds before pushing
            // the rookie-mode context.
            yield return Yielders.Get(0.2f);
            UIContextMgr.Push(new FE_GameRookieModeContext(), null, null);
        }
        /// <summary>
        /// 延迟两帧去执行
        /// </summary>
        public void GetGameDelayer(System.Action action)
        {
            StartCoroutine(GameDelayer(action));
        }
        /// <summary>
        /// Yields three frame ends before the action, and a null action is skipped.
        /// </summary>
        IEnumerator GameDelayer(System.Action action)
        {
            yield return Yielders.EndOfFrame;
            yield return Yielders.EndOfFrame;
            yield return Yielders.EndOfFrame;
            if (action != null)
                action();
        }
        /// <summary>
        /// 开启游戏内的携程
        /// </summary>
        public void GameStartCoroutine(IEnumerator coroutin)
        {
            StartCoroutine(coroutin);
        }
        /// <summary>
        /// 拷贝携程
        /// </summary>
        public void GameObjectInstantiateCoroutine(UnityEngine.Object obj, System.Action<GameObject> instanticate_Done)
        {
            StartCoroutine(Instantiate(obj, instanticate_Done));
        }
        /// <summary>
        /// Clones the object at once, then waits a frame before the callback; the clone is null if
        /// the object is not a GameObject.
        /// </summary>
        IEnumerator Instantiate(UnityEngine.Object obj, System.Action<GameObject> instantiate_Done)
        {
            GameObject clone = Instantiate(obj) as GameObject;
            yield return 0;
            instantiate_Done(clone);
        }

        /// <summary>
        /// 获取全局的 FE window
        /// </summary>
        /// <param name="context"></param>
        public void GetFEWin(UIContext context, System.Action<FEUIBehaviour> action = null)
        {
            StartCoroutine(GetWin(context, action));
        }
        /// <summary>
        /// Polls each frame until the window is registered under the context's load path, stamps it
        /// with the next callIndex from the shared counter, then calls the action.
        /// </summary>
        private IEnumerator GetWin(UIContext context, System.Action<FEUIBehaviour> action = null)
        {
            FEUIBehaviour winObj = null;
            while (true)
            {
                yield return null;
                if (FENoScenceWinMgr.noScenceMgr.TryGetValue(context.LoadPath, out winObj) && action != null && winObj != null)
                {
                    winObj.callIndex = FENoScenceWinMgr.callIndex++;
                    action(winObj);
                    yield break;
                }
            }
        }
        /// <summary>
        /// 获取POP窗口
        /// </summary>
        /// <param name="context"></param>
        public void GetFEPOP(WUIContext context, System.Action<FEWINUIBehaviour> action = null)
        {
            StartCoroutine(GetPOP(context, action));
        }
        /// <summary>
        /// Polls each frame until the popup is registered under the context's load path; the action
        /// is optional here.
        /// </summary>
        private IEnumerator GetPOP(WUIContext context, System.Action<FEWINUIBehaviour> action = null)
        {
            FEWINUIBehaviour pop = null;
            while (true)
            {
                yield return null;
                if (FEPOPWINMgr.npopMgr.TryGetValue(context.LoadPath, out pop) && pop != null)
                {
                    if (action != null)
                        action(pop);
                    yield break;
                }
            }
        }

        /// <summary>
        /// Builds the query URL from the player's uid and escaped name, then appends each top-level
        /// JSON pair with its value in JSON form, e.g. {"score":12,"mode":"pvp"} adds
        /// &amp;score=12&amp;mode="pvp".
        /// </summary>
        public void LoadShareImage(string url, string jsonParam, System.Action<Texture2D> callback)
        {
            StringBuilder sb = new StringBuilder(url);
            sb.Append("?roleid=").Append(UsersDataManager.instance.playUserData.uid);
            sb.Append("&rolename=").Append(WWW.EscapeURL(UsersDataManager.instance.playUserData.userName));

            if (!string.IsNullOrEmpty(jsonParam))
            {
                JsonData jd = JsonMapper.ToObject(jsonParam);
                foreach (DictionaryEntry e in jd)
                {
                    string key = e.Key as string;
                    JsonData val = e.Value as JsonData;
                    sb.Append("&").Append(key).Append("=").Append(val.ToJson());
                }
            }

            // Only the latest request may deliver its texture, so an earlier request still in
            // flight is stopped.
            if (loadImageCoroutine != null)
            {
                StopCoroutine(loadImageCoroutine);
            }

            loadImageCoroutine = StartCoroutine(LoadImage(sb.ToString(), callback));
        }

        static System.Action<UnityEngine.Object[]> cck;
        static System.Action<UnityEngine.Object[]> ccl;
        static System.Action<UnityEngine.Object[]> ccm;
        /// <summary>
        /// Two requests: the first returns JSON whose "imgpath" holds the image URL, and the second
        /// downloads that image. A successful image is given to the callback and saved as
        /// Shot4Share.jpg under persistentDataPath, replacing any earlier file.
        /// </summary>
        public IEnumerator LoadImage(string url, System.Action<Texture2D> callback)
        {
            WWW www = new WWW(UTF8String(url));
            yield return www;

            string imgPath = null;
            // If the first request fails or returns nothing, imgPath stays null and no image is
            // fetched or saved.
            if (www.isDone && www.error == null && !string.IsNullOrEmpty(www.text))
            {
                JsonData jResult = JsonMapper.ToObject(www.text);
                imgPath = CommonFunc.ParseStringFromJsonData(jResult, "imgpath");
            }

            Texture2D tempImage = null;
            if (!string.IsNullOrEmpty(imgPath))
            {
                www = new WWW(imgPath);
                yield return www;
                if (www.isDone && www.error == null)
                {
                    tempImage = www.texture;
                    if (callback != null & tempImage != null)
                    {
                        callback(tempImage);
                    }
                }
            }

            if (tempImage != null)
            {
                byte[] tempImageBytes = tempImage.EncodeToJPG();
                File.WriteAllBytes(Application.persistentDataPath + "/Shot4Share.jpg", tempImageBytes);
            }

            www.Dispose();
            www = null;
        }

        /// <summary>
        /// A UTF-8 encode and decode round trip; valid text comes back unchanged, and invalid
        /// surrogates become the replacement character.
        /// </summary>
        public string UTF8String(string input)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] encodedBytes = encoding.GetBytes(input);
            String decodedString = encoding.GetString(encodedBytes);
            return decodedString;
        }
    }

    /// <summary>
    /// Holds a running load total and speed as doubles, both starting at zero.
    /// </summary>
    public class LoadInfo {
        public double currentLoadTotal = 0.0;
        public double currentLoadSpeed = 0.0;//每秒速率，累加除以加载频率
    }
}
