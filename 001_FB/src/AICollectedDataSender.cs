/*
 * Uploads recorded AI data files from a persistent folder to a server, one file per call and at
 * most once every sendingGap seconds. Do checks the switches and picks a file, then starts the
 * DoInternal coroutine. DoInternal posts the file as a form and may delete it on success. The
 * static running flag keeps a second upload from starting while one is still in flight.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

public class AICollectedDataSender : MonoBehaviour
{
    private static string url;
    private static string folderName;
    private static string fileName;
    private static bool openUpload;
    private static bool deleteOnDone;
    private static bool wifiOnly;

    public static string FolderName
    {
        get
        {
            return FB.AIDataCollector.FolderName;
        }
    }

    public static string TempFileName
    {
        get
        {
            return FB.AIDataCollector.TempFileName;
        }
    }

    public static bool IsZipping
    {
        get
        {
            return FB.AIDataCollector.isZipping;
        }
    }

    public static bool running { get; private set; }
    /// <summary>
    /// Starts far in the past so the first Do call always passes the interval check.
    /// </summary>
    private static float LastSendTime = -1111111f;
    private static float sendingGap = 120f;//时间间隔秒

    #region 这个类，实际上只提供给 FB.AIDataCollector 使用。
    public static AICollectedDataSender instance { get; private set; }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
		// Built from the collector's folder name under the app's persistent data path; Do returns
		// early when this folder does not exist.
		folderName = Path.Combine(Application.persistentDataPath, FolderName);
    }
	// 判断上传数据文件存在

    public void Do()
    {
		  // Each guard returns silently: the switch is off, an upload is in flight, the collector
		  // is zipping, or wifi is required but not in use.
		  if (!openUpload)//外部总开关
        {
            return;
        }
        if (running)
        {
            return;
        }
        if (IsZipping)
        {
           return;
        }
        //    仅wifi模式下上传
        if (wifiOnly && PublicDataManager.GetNerWorkType()!="wifi")
        {
            return;
        }
        //     判断时间间隔
        if (LastSendTime > Time.time - sendingGap)
        {
            return;
        }
        // The time is stamped before the folder and file checks, so a call that finds nothing to
        // send still blocks the next attempt for 120 seconds.
        LastSendTime = Time.time;
        // 判断文件夹
        if (!Directory.Exists(folderName))
        {
            return;
        }
        var files = Directory.GetFiles(folderName, "*.bytes", SearchOption.TopDirectoryOnly);
        fileName = null;
        //最后一个文件..后为最后一局比赛，不上传。
        for (int i = files.Length - 1; i >= 0; i--)
        {
            // Walks the array from its end and takes the first name that does not end in
            // TempFileName; with files a, b and then the temp file, b is chosen.
            var filename = files[i];
            if (filename.EndsWith(TempFileName))
            {
                continue;
            }
            fileName = filename;
            break;
        }
        if (fileName == null)
        {
            return;
        }
        StartCoroutine(DoInternal());
    }

    IEnumerator DoInternal()
    {
        running = true;
        Debug.Log("ZZZZZZZZZZZZZZZZZZZZZZZZupload" + fileName);
        var form = new WWWForm();
        string fullPath = Path.Combine(folderName, fileName);
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
        // The upload name is the file name without its extension plus '_' and the player's sid;
        // for example, file x.bytes and sid 7 give x_7.
        form.AddBinaryData("file", File.ReadAllBytes(fullPath), fileNameWithoutExtension + '_' + UsersDataManager.instance.playUserData.sid);
        var www = new WWW(url, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("upload error: " + www.error);
        }
        else
        {
            Debug.Log("upload success");
            if (deleteOnDone && File.Exists(fullPath))
            {
                File.Delete(fullPath);
            }
        }
        // Cleared on both outcomes, so a failed upload leaves the file in place and a later Do can
        // retry it.
        running = false;
    }
}
#endregion
