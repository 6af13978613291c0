using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public enum EnumLauncherStatus
{
    LoadGameLauncher,
    LoadCommon,
    LoadMain,
    PreloadResource,
    Done,
}

public enum EnumLauncherResult
{
    Succeeded,
}

namespace FB.Engine
{
    // Starts the game once the launcher has patched it: the game's code is built into the program, so the load
    // steps only pass, and the game begins with its title scene (FBTempJumpTitle loads the same scene).
    public class Launcher
    {
        public const string TITLE_SCENE = "title";

        static Launcher s_Inst;
        public static Launcher Inst
        {
            get
            {
                if (s_Inst == null)
                {
                    s_Inst = new Launcher();
                }
                return s_Inst;
            }
        }

        public EnumLauncherStatus Status { get; private set; }
        public EnumLauncherResult Result { get; private set; }
        public float PreloadResourceProgress { get; private set; }

        public IEnumerator LaunchGameCoroutine()
        {
            Status = EnumLauncherStatus.LoadGameLauncher;
            yield return null;
            Status = EnumLauncherStatus.LoadCommon;
            yield return null;
            Status = EnumLauncherStatus.LoadMain;
            yield return null;
            Status = EnumLauncherStatus.PreloadResource;
            PreloadResourceProgress = 1f;
            yield return null;
            Result = EnumLauncherResult.Succeeded;
            Status = EnumLauncherStatus.Done;
        }

        public void OnLaunchSucceeded()
        {
            Debug.Log("Launcher.OnLaunchSucceeded: loading scene " + TITLE_SCENE);
            SceneManager.LoadScene(TITLE_SCENE);
        }
    }
}
