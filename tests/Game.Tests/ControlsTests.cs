using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FB;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The control layout editor as the program runs it: its scene as the start builds it (ControlScenes), driven by the
// start's input (drags, the size slider, taps), then the match's on-screen controls (GameScene) where it saved them.
[Collection("Unity")]
public class ControlsTests
{
    static void Run(params string[] input)
    {
        List<Func<bool>> actions = Program.ReadInput(input);
        for (int frame = 0; actions.Count > 0; frame++)
        {
            Assert.True(frame < 100, "actions left: " + actions.Count);
            PlayerLoop.Tick();
            Program.DoInput(actions);
        }
    }

    static string Shown(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Text>().Last(t => t.name == name).text;
    }

    // Shoot dropped on pass is refused (too close), then moved clear and sized 120 % it is saved; the match's
    // shoot control (Circle) stands there at that size, as the editor does when opened again.
    [Fact]
    public void SavedLayoutPlacesTheMatchControls()
    {
        string saved = Path.Combine(Application.persistentDataPath, CompositionSystem.ConfigFilePath);
        File.Delete(saved);
        Program.RegisterScenes();
        SceneManager.LoadScene(CompositionSystem.ButtonCompositionSceneName);
        try
        {
            Run("--wait", "2", "--drag", "shoot=-140,0", "--tap", "Save");
            Assert.Equal(CompositionSystem.ButtonOverlappedContent, Shown("Content"));
            Assert.False(File.Exists(saved));
            Run("--tap", "Positive", "--drag", "shoot=-400,450", "--type", "ScaleSlider=0.7", "--tap", "Save");
            Assert.Equal(CompositionSystem.SaveSuccessContent, Shown("Content"));
            // Opened again, the editor shows the saved layout.
            SceneManager.LoadScene(CompositionSystem.ButtonCompositionSceneName);
            PlayerLoop.Tick();
            PlayerLoop.Tick();
            Assert.Equal(new Vector2(0f, 190f), ((RectTransform)GameObject.Find("shoot").transform).anchoredPosition);

            SceneManager.LoadScene("Game");
            PlayerLoop.Tick();
            PlayerLoop.Tick();
            UIControl.Control shoot = UIControl.instance.controls[(int)UIControl.ControlID.Circle];
            RectTransform rect = (RectTransform)shoot.controlObject.transform;
            Assert.Equal(new Vector2(0f, 190f), rect.anchoredPosition);
            Assert.Equal(1.2f, rect.localScale.x, 3);
        }
        finally
        {
            File.Delete(saved);
            UnityEngine.Object.DestroyImmediate(GameObject.Find("Game"));
        }
    }
}

// From the lobby: the top bar's settings button (Lua CommonUlities.ShowSetting) opens the settings window (Lua
// SettingWindow), whose layout button loads the editor's scene over the lobby, which its Exit unloads; its vibration,
// music and sound switches turn them off and keep them (the lobby's music muted).
public partial class LobbyScreensTests
{
    [Fact]
    public void SettingsOpenTheLayoutEditorAndSwitchVibrationMusicAndSound()
    {
        try
        {
            Run(() => !GlobalConfigureManager.OPEN_VIBRATION, "--call", "TopMain.OnShowSetting", "--wait", "30", "--tap", "LayoutBtn",
                "--tap", "Exit", "--tap", "VibrateBtn", "--tap", "MusicBtn", "--tap", "SoundBtn");
            Assert.False(SceneManager.GetSceneByName(CompositionSystem.ButtonCompositionSceneName).isLoaded);
            Assert.NotNull(FBGame_Main.instance);
            Assert.Equal(1, PlayerPrefs.GetInt("SetVibrate"));
            Assert.Equal("Vibration: off", GameObject.Find("VibrateBtn").GetComponentInChildren<Text>().text);
            Assert.Equal(1, PlayerPrefs.GetInt("SetBackgroundAudio"));
            Assert.True(AudioManager.Instance.IsMute);
            Assert.Equal(1, PlayerPrefs.GetInt("SetEnvironmentAudio"));
            Assert.Equal("Sound: off", GameObject.Find("SoundBtn").GetComponentInChildren<Text>().text);
        }
        finally
        {
            GlobalConfigureManager.OPEN_VIBRATION = true;
            PlayerPrefs.DeleteKey("SetVibrate");
            PlayerPrefs.DeleteKey("SetBackgroundAudio");
            PlayerPrefs.DeleteKey("SetEnvironmentAudio");
        }
    }
}
