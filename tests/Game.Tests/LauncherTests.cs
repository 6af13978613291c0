/*
 * Each test writes a patch server folder and a client state into the persistent data path, loads
 * the launcher scene and runs frames until the launcher reaches a given state or shows its message
 * box. StartLauncher depends on OpenLauncher having already run the scene up to its first
 * OkButton. Pressing that button starts the download, and the tests then read the patch manager's
 * result and the files it left behind. The last test checks the tracked download event's time
 * through the log.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using FB.Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The launcher scene as the start builds it, patching from a file:// patch folder written by each test.
[Collection("Unity")]
public class LauncherTests
{
    /// <summary>
    /// The server folder and the client both use these texts. Only a.txt is new, so NEW's length is
    /// the expected download size.
    /// </summary>
    const string KEPT = "kept file", NEW = "new file";

    static string Local(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    /// <summary>
    /// Builds one patch list entry. filesize is text.Length, which matches the byte count only
    /// because these texts are ASCII; for example, b.txt with KEPT gives a filesize of 9.
    /// </summary>
    static string Entry(string name, string text, string checksum)
    {
        return string.Format("{{\"filename\":\"{0}\",\"filesize\":{1},\"checksum1\":\"{2}\"}}", name, text.Length, checksum);
    }

    /// <summary>
    /// The checksum is the lower-case hex MD5 of the UTF-8 bytes, the form written into both patch
    /// lists.
    /// </summary>
    static string Md5(string text)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }

    // Server at game version 2 lists a.txt (new) and b.txt; the client holds version 1 with b.txt unchanged.
    static void StartLauncher(string listedChecksumOfA)
    {
        // The engine version is the same on both sides, so the launcher offers a patch rather than
        // a reinstall.
        OpenLauncher(listedChecksumOfA, "1723");
        // b.txt has the same checksum in both lists, so only a.txt counts: 8 bytes.
        Assert.Equal(NEW.Length, PatchMgr.Inst.NeedDownloadSize);
        GameObject.Find("OkButton").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => PatchMgr.Inst.Status == EnumPatchStatus.Done);
    }

    // Runs the launcher until its first message box; the package server is the patch folder, which holds no package URL.
    static void OpenLauncher(string listedChecksumOfA, string serverEngineVersion)
    {
        // Each call gets a fresh folder, so one test never reads another's files.
        string server = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(server + "/test/files");
        File.WriteAllText(server + "/test/files/a.txt", NEW);
        File.WriteAllText(server + "/test/files/b.txt", KEPT);
        File.WriteAllText(server + "/test/version.json", "{\"engineVersion\":\"" + serverEngineVersion + "\",\"gameVersion\":\"2\"}");
        File.WriteAllText(server + "/test/patchlist.json", "[" + Entry("a.txt", NEW, listedChecksumOfA) + "," + Entry("b.txt", KEPT, Md5(KEPT)) + "]");
        Directory.CreateDirectory(Application.persistentDataPath);
        // The client is at game version 1, below the server's 2, so there is a patch to fetch.
        File.WriteAllText(Local("version.json"), "{\"engineVersion\":\"1723\",\"gameVersion\":\"1\"}");
        File.WriteAllText(Local("patchlist.json"), "[" + Entry("b.txt", KEPT, Md5(KEPT)) + "]");
        // Deleting a.txt stops a copy left by an earlier test from passing the file checks.
        File.Delete(Local("a.txt"));
        Directory.CreateDirectory(Application.streamingAssetsPath);
        // The patch and package URLs both point at the folder; it holds no package, so the
        // reinstall download fails.
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, PatchMgr.BUILD_CONFIG_FILE), "OPEN_LOG=1\nPATCH_URL=file://" + server + "/\nCHANNEL=test\nPACKAGE_URL=file://" + server + "/\n");

        Program.RegisterScenes();
        SceneManager.LoadScene("launcher");
        RunUntil(() => GameObject.Find("OkButton") != null);
    }

    static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            // The frame cap makes a stuck launcher fail the test instead of hanging it.
            Assert.True(frame < 1000, "frame limit");
            PlayerLoop.Run(1);
        }
    }

    [Fact]
    public void PatchDownloadsOnlyChangedFilesThenLaunchesTitle()
    {
        StartLauncher(Md5(NEW));
        Assert.Equal(EnumPatchResult.Succeeded, PatchMgr.Inst.Result);
        Assert.Equal(NEW, File.ReadAllText(Local("a.txt")));
        Assert.False(File.Exists(Local("b.txt")));
        RunUntil(() => SceneManager.GetActiveScene().name == Launcher.TITLE_SCENE);
    }

    [Fact]
    public void PatchWithWrongChecksumIsNotKeptAndOffersRetry()
    {
        StartLauncher(Md5("other"));
        Assert.Equal(EnumPatchResult.FailedDownloadPatch, PatchMgr.Inst.Result);
        Assert.False(File.Exists(Local("a.txt")));
        // One more frame lets the message box show its text.
        PlayerLoop.Tick();
        Assert.Equal("Download update file error, retry", GameObject.Find("MessageText").GetComponent<Text>().text);
    }

    [Fact]
    public void TooOldClientAsksAgainWhenThePackageUrlFails()
    {
        OpenLauncher(Md5(NEW), "1724");
        RunUntil(() => PatchMgr.Inst.Result == EnumPatchResult.FailedNeedReinstall && GameObject.Find("OkButton") != null);
        GameObject.Find("OkButton").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => GameObject.Find("OkButton") != null);
        Assert.Equal("The current client version is too old, please re-download the new version.", GameObject.Find("MessageText").GetComponent<Text>().text);
    }

    // The launcher's download event, tracked in zones that keep summer time (Sydney October to April, Berlin March to
    // October, so one of them is in it on any date), carries the Unix seconds of now.
    [Theory]
    [InlineData("Australia/Sydney")]
    [InlineData("Europe/Berlin")]
    public void DownloadEventTimeIsUnixSeconds(string zone)
    {
        string tracked = null;
        Application.LogCallback keep = (condition, stackTrace, type) => { if (condition.Contains("\"download\"")) tracked = condition; };
        string localZone = Environment.GetEnvironmentVariable("TZ");
        Application.logMessageReceived += keep;
        Environment.SetEnvironmentVariable("TZ", zone);
        // Clearing the cache makes TimeZoneInfo pick up the changed TZ.
        TimeZoneInfo.ClearCachedData();
        try
        {
            SdkCallBack.DownLoad_ForTrack(1);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", localZone);
            TimeZoneInfo.ClearCachedData();
            Application.logMessageReceived -= keep;
        }
        // The event time must lie within the last 60 seconds of UTC now. A local-time value would
        // be off by hours in either zone.
        long eventTime = long.Parse(System.Text.RegularExpressions.Regex.Match(tracked, "\"event_time\":(\\d+)").Groups[1].Value);
        Assert.InRange(eventTime, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }
}
