/*
 * Keeps a small record of the game mode being played and the one before it, and formats that
 * record as a log string. OnLoadGame, OnBackToLobby and UpdateContext update the fields that
 * GetGtypeLog and PreviousOperation read. The static device checks return fixed values: 0 or an
 * empty string.
 */
using UnityEngine;

public class AntiCheatManager
{
    public static AntiCheatManager instance = new AntiCheatManager();

    private const string SDK_PACKAGE = "com.lorvodor.AndroidUtilities";
    private const string PLUGIN_CHECK_PACKAGE = "com.zenvalor.ntunisdk.unisdk4UnityPlugin.AndroidPlugin";

    /// <summary>
    /// Set true by OnLoadGame and never set back, so the log's last field becomes 0 after the first
    /// game and stays 0.
    /// </summary>
    private bool doAnyGamePlay;
    private string currentGamePlay = "0";
    private string lastGamePlay = "0";
    private string previousOperation = "0";

    public string PreviousOperation
    {
        get { return previousOperation; }
    }

    public static int isDeviceRootedOrJailBreaked()
    {
        return 0;
    }

    public static string GetLauncherPackageName()
    {
        return string.Empty;
    }

    public static int isPlayedByEmulator()
    {
        return 0;
    }

    public static string GetDeviceInfo()
    {
        return string.Empty;
    }

    public void OnLoadGame()
    {
        currentGamePlay = FBLobby2Game.Instance.gameMode.ToString();
        previousOperation = currentGamePlay;
        doAnyGamePlay = true;
    }

    public void UpdateContext(int contextId)
    {
        previousOperation = contextId.ToString();
    }

    public void OnBackToLobby()
    {
        lastGamePlay = currentGamePlay;
        currentGamePlay = "0";
    }

    /// <summary>
    /// Doubled braces print as literal braces. After one game in mode M and a return to the lobby,
    /// the result is {currentGameplay:0,lastGameplay:M,didnotPlayAnyGame:0}.
    /// </summary>
    public string GetGtypeLog()
    {
        return string.Format("{{currentGameplay:{0},lastGameplay:{1},didnotPlayAnyGame:{2}}}",
            currentGamePlay, lastGamePlay, (doAnyGamePlay ? 0 : 1));
    }
}
