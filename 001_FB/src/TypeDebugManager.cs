/*
 * Runtime error overlay that does nothing unless FB.Define.IN_TYPE_DEBUG is true. When enabled,
 * LogSetting reads two settings files through the shared keyValues table. It sets TypeDebug.lType
 * from a semicolon-separated list and FB.Define.OUT_TYPE_DEBUG from an On/Off value, and writes a
 * default file when one is missing or unreadable. HandleException is then attached to
 * Application.logMessageReceived and collects errors and exceptions into an on-screen buffer and a
 * running text. OnGUI draws the latest error and a show/hide toggle, plus a Save button that
 * writes all the collected text to error.log.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Debug overlay singleton. It does nothing unless FB.Define.IN_TYPE_DEBUG is set. Its log
/// categories and on/off flag come from small key=value files under Application.temporaryCachePath.
/// </summary>
public class TypeDebugManager : MonoBehaviour
{
    // fields
    private static TypeDebugManager s_instance = null;
    /// <summary>
    /// Holds only the most recent error and its stack trace, because HandleException empties it
    /// before each write, so the overlay never shows older errors.
    /// </summary>
    private StringBuilder typeDebugLog = new StringBuilder();

    /// <summary>
    /// Scratch table shared by LoadFile, GetFile, SetFileLine and SaveFile. Each load must be read
    /// before the next load or set, because SetFileLine replaces its contents.
    /// </summary>
    private Hashtable keyValues = new Hashtable();
    private Rect debugModeArea = new Rect(0, 0, 200, 200);
    private GUIStyle debugModFont = new GUIStyle();
    /// <summary>
    /// Grows with every caught error and is never cleared; the Save button writes it whole.
    /// </summary>
    protected string debugError = string.Empty;
    private GUIStyle debugErrorFont = new GUIStyle();
    /// <summary>
    /// Screen size is read once, when the component is created, so later resolution changes do not
    /// resize the panel.
    /// </summary>
    private Rect debugErrorArea = new Rect(0, 100, Screen.width, Screen.height / 3);
    private Vector2 debugErrorScrollPosition = Vector2.zero;
    private bool openGUI = true;



    // constructors
    public TypeDebugManager()
    {
    }

    // properties
    public static TypeDebugManager instance
    {
        get
        {
            // AddComponent runs Awake at once, and Awake may already set s_instance. The
            // assignment below stores the same component either way, including when IN_TYPE_DEBUG
            // is false and Awake returns early.
            if (s_instance == null)
            {
                GameObject singleton = new GameObject("_TypeDebugManager");
                s_instance = singleton.AddComponent<TypeDebugManager>();
            }
            return (s_instance);
        }
    }

    // methods
    void Awake()
    {
        if (!FB.Define.IN_TYPE_DEBUG)
            return;        

        debugModFont.normal.textColor = Color.green;
        debugModFont.fontSize = 20;

        debugErrorFont.normal.textColor = Color.red;
        debugErrorFont.fontSize = 20;


        // A later copy, for example one placed in a scene loaded afterwards, destroys its own
        // GameObject, so only the first overlay survives scene changes.
        if (s_instance == null)
        {
            s_instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        if (!FB.Define.IN_TYPE_DEBUG)
            return;

        // Settings load before the handler is attached, so OUT_TYPE_DEBUG is already set when the
        // first message arrives.
        LogSetting();
        Application.logMessageReceived += HandleException;
    }

    void OnDisable()
    {
        if (!FB.Define.IN_TYPE_DEBUG)
            return;

        Application.logMessageReceived -= HandleException;
    }

    public void LogSetting()
    {
        bool bOpenFile = LoadFile("TypeDebugSetting");
        Debug.Log("TypeDebugManager LogSetting() LoadFile(TypeDebugSetting) : " + bOpenFile);
        if (bOpenFile)
        {
            string szlog = GetFile("log");
            // The file loaded but held no "log" pair, so it is rewritten as "log=None".
            if (string.IsNullOrEmpty(szlog))
            {
                Debug.Log("TypeDebugManager LogSetting() szlog : " + szlog);
                SetFileLine("log", "None");
                SaveFile("TypeDebugSetting");
            }
            else
            {
                Debug.Log("TypeDebugManager LogSetting() szlog : " + szlog);
                char[] splitchar = { ';' };
                foreach (string asplitlog in szlog.Split(splitchar))
                {
                    Debug.Log("TypeDebugManager Log Category =>" + asplitlog);

                    // "All" and "Exception" assign instead of OR-ing, which drops any categories
                    // listed before them: "Skill;Exception;Sound" ends as Exception | Sound.
                    // Unknown text and blank parts are ignored.
                    switch (asplitlog)
                    {
                        case "None":
                            TypeDebug.lType |= TypeDebug.LogType.None;
                            break;
                        case "All":
                            TypeDebug.lType = TypeDebug.LogType.All;
                            break;
                        case "Exception":
                            TypeDebug.lType = TypeDebug.LogType.Exception;
                            break;
                        case "PacketReceive":
                            TypeDebug.lType |= TypeDebug.LogType.PacketReceive;
                            break;
                        case "PacketSend":
                            TypeDebug.lType |= TypeDebug.LogType.PacketSend;
                            break;
                        case "Skill":
                            TypeDebug.lType |= TypeDebug.LogType.Skill;
                            break;
                        case "Bundle":
                            TypeDebug.lType |= TypeDebug.LogType.Bundle;
                            break;
                        case "Sound":
                            TypeDebug.lType |= TypeDebug.LogType.Sound;
                            break;
                        case "Animation":
                            TypeDebug.lType |= TypeDebug.LogType.Animation;
                            break;
                        case "FSM":
                            TypeDebug.lType |= TypeDebug.LogType.FSM;
                            break;
                        case "Input":
                            TypeDebug.lType |= TypeDebug.LogType.Input;
                            break;
                        case "Camera":
                            TypeDebug.lType |= TypeDebug.LogType.Camera;
                            break;
                        case "Probability":
                            TypeDebug.lType |= TypeDebug.LogType.Probability;
                            break;
                        case " ":
                            break;
                        case "":
                            break;
                    }
                }
            }            
        }
        else
        {
            // A missing, empty or malformed file is rewritten as "log=All", but lType is left
            // unchanged on this call.
            SetFileLine("log", "All");
            SaveFile("TypeDebugSetting");
        }



        bool bOpenFileTypeDebugSC = LoadFile("IsTypeDebug");
        string szOn = "Off";
        if (bOpenFileTypeDebugSC)
        {
            szOn = GetFile("IsOn");
            if (string.IsNullOrEmpty(szOn))
            {
                Debug.Log("TypeDebugManager LogSetting() szOn : " + szOn);
                SetFileLine("IsOn", "Off");
                SaveFile("IsTypeDebug");
                szOn = "Off";
            }
        }
        else
        {
            SetFileLine("IsOn", "Off");
            SaveFile("IsTypeDebug");
            szOn = "Off";
        }

        // Only the exact text "On" turns output on; "on" or "ON" leave it off.
        if (szOn == "On")
        {
            FB.Define.OUT_TYPE_DEBUG = true;
        }
        else
        {
            FB.Define.OUT_TYPE_DEBUG = false;
        }
    }

    private string GetFile(string key)
    {
        if (keyValues.ContainsKey(key))
            return (string)keyValues[key];

        Debug.Log("TypeDebugManager GetFile()    keyValues.ContainsKey(key)  key = " + key);

        return null;
    }
    
    private void SetFileLine(string key, string val)
    {
        if (string.IsNullOrEmpty(val))
        {
            Debug.Log("TypeDebugManager SetFileLine()    keyValues.ContainsKey(key)  val = " + val);
            return;
        }

        // Clearing first keeps at most one pair, so for a file with several valid lines only the
        // last one survives the load.
        keyValues.Clear();
        keyValues.Add(key, val);
    }

    /// <summary>
    /// Returns false when the file is missing, its first line is empty, or any line ends right
    /// after "=". Lines with no "=", or that start with "=", are skipped. Reading stops at the
    /// first empty line, so any lines after it are never read.
    /// </summary>
    private bool LoadFile(string szName)
    {
        string line = string.Empty;
        string path = string.Empty;
        StreamReader streamReader = null;

        path = Application.temporaryCachePath + "/" + szName + ".txt";

        if (File.Exists(path))
        {
            // The true argument lets the reader pick the encoding from a byte-order mark.
            streamReader = new StreamReader(path, true);
            line = streamReader.ReadLine();
        }



        if (streamReader == null)
        {
            Debug.Log("TypeDebugManager LoadFile()    streamReader == null");
            return false;
        }

        if (string.IsNullOrEmpty(line))
        {
            Debug.Log("TypeDebugManager LoadFile()    line == ''");
            streamReader.Close();
            return false;
        }

        Debug.Log("TypeDebugManager LoadFile() Start line : " + line);
        while (!string.IsNullOrEmpty(line))
        {
            int idx = line.IndexOf("=");
            if (idx > 0)
            {
                if (idx < line.Length - 1)
                {
                    // For "log=Skill;Sound" (15 characters), idx is 3, which gives the key "log"
                    // and the 11 characters after it, "Skill;Sound".
                    SetFileLine(line.Substring(0, idx), line.Substring(idx + 1, line.Length - 1 - idx));
                }
                else
                {
                    Debug.Log("TypeDebugManager LoadFile() Next offset : " + idx + "    line.Length : " + line.Length);

                    streamReader.Close();
                    return false;
                }
            }

            line = streamReader.ReadLine();
            Debug.Log("TypeDebugManager LoadFile() Next line : " + line);
        }

        streamReader.Close();
        return true;
    }

    private void SaveFile(string szName)
    {
        string path = Application.temporaryCachePath + "/" + szName + ".txt";
        // CreateText overwrites any earlier file, so the file holds only the current table, one
        // key=value line per entry.
        StreamWriter sw = File.CreateText(path);

        foreach (DictionaryEntry de in keyValues)
        {
            sw.WriteLine(de.Key + "=" + de.Value);
        }

        sw.Close();
    }

    void OnDestroy()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 콜백함수
    /// UnityException 처리시 해당 함수가 호출
    /// </summary>
    /// <param name="condition">에러 로그</param>
    /// <param name="stackTrace">예러 로그 스택</param>
    /// <param name="type">Log 타입</param>
    private void HandleException(string condition, string stackTrace, LogType type)
    {
        // Because && binds tighter than ||, this passes whenever the Unity logger is enabled, or
        // when both debug flags are set.
        if (!(FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG || Debug.logger.logEnabled))
            return;

        if (type == LogType.Exception || type == LogType.Error)
        {
            typeDebugLog.Remove(0, typeDebugLog.Length);
            typeDebugLog.AppendFormat("{0}\n{1}", condition, stackTrace);

            TypeDebug.err(TypeDebug.LogType.Exception, "(type : " + type.ToString() + ") : " + typeDebugLog.ToString());
            // Unlike typeDebugLog, this keeps every caught error, appended end to end, for the
            // Save button.
            debugError += "(type : " + type.ToString() + ") : " + typeDebugLog.ToString();

            // Reopens the panel on each new error, even if the toggle had hidden it.
            openGUI = true;
        }
    }
    
    void OnGUI()
    {
        if(!(FB.Define.IN_TYPE_DEBUG && (FB.Define.OUT_TYPE_DEBUG || Debug.logger.logEnabled)))
            return;
                
        // Needs IN_TYPE_DEBUG, under which OnEnable attaches HandleException, and then HandleException's
        // gate, so the overlay is visible exactly when errors are being collected.
        GUI.Label(debugModeArea, "DebugMode", debugModFont);


        if (GUI.Button(new Rect(200, 20, Screen.width/20, Screen.height/20), "开关"))
        {
            // Each click flips the panel; the next error sets it back to shown.
            openGUI = (openGUI == false) ? true : false;
        }

        if(openGUI == true)
        {
            GUILayout.BeginArea(debugErrorArea);
            debugErrorScrollPosition = GUILayout.BeginScrollView(debugErrorScrollPosition, GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 3));
            GUILayout.Label(typeDebugLog.ToString(), debugErrorFont);

            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }




        if (GUI.Button(new Rect(400, 20, Screen.width / 20, Screen.height / 20), "Save"))
        {
            // Written next to the settings files under temporaryCachePath; each save overwrites
            // the previous log with the full collected text.
            string path = Application.temporaryCachePath + "/error.log";
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
            }
            using (StreamWriter sw = File.CreateText(path))
            {
                sw.Write(debugError);
            }

            // The confirmation shows only when that instance exists; the file is written either
            // way.
            if (FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect("save errorlog success.", 0.5f, 1
                    , false);
            }
        }
    }
}
