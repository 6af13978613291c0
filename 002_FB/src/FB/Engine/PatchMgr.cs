/*
 * Downloads resource patches and records which patch is installed. LoadBuildConfig must run first,
 * because PatchUrl is built from its PATCH_URL and CHANNEL keys. The StartUp coroutine fetches the
 * remote version and compares it with LocalMeta, then diffs the remote and local patch lists. It
 * waits for ConfirmDownloadPatch when files are needed, downloads and verifies each one, and only
 * then writes the new list and version; every outcome ends in Finish, which sets Result and sets
 * Status to Done. Callers poll Status and the size counters, and RemoveGameCacheIfNeeded deletes
 * files left by a different client build.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using LitJson;

/// <summary>
/// The steps StartUp moves through; any failure, or a run with nothing to update, jumps straight to
/// Done.
/// </summary>
public enum EnumPatchStatus
{
    CheckVersion,
    CheckPatchList,
    ConfirmDownloadPatch,
    DownloadPatch,
    Done,
}

/// <summary>
/// Result means something only once Status is Done.
/// </summary>
public enum EnumPatchResult
{
    Succeeded,
    FailedNeedReinstall,
    FailedDownloadRemoteVersion,
    FailedDownloadPatchList,
    FailedParsePatchList,
    FailedDownloadPatch,
    FailedUnknown,
}

// Versions of a package: engineVersion is the client build (CClientVersion), gameVersion the resources patched onto it.
[Serializable]
public class PackageMetaInfo
{
    public string engineVersion;
    public string gameVersion;
}

namespace FB.Engine
{
    // Patches the client from the patch server named by the build config (PATCH_URL, CHANNEL):
    // <PATCH_URL><CHANNEL>/version.json is the server's PackageMetaInfo, <PATCH_URL><CHANNEL>/patchlist.json its
    // CheckSumData list, and <PATCH_URL><CHANNEL>/files/<filename> the files. Files go to Application.persistentDataPath,
    // beside the local copies of version.json and patchlist.json written once a patch has succeeded.
    public class PatchMgr
    {
        public const string BUILD_CONFIG_FILE = "buildconfig.txt";
        const string VERSION_FILE = "version.json";
        const string PATCH_LIST_FILE = "patchlist.json";

        static PatchMgr s_Inst;
        public static PatchMgr Inst
        {
            get
            {
                if (s_Inst == null)
                {
                    s_Inst = new PatchMgr();
                }
                return s_Inst;
            }
        }

        /// <summary>
        /// Filled by LoadBuildConfig; until then every key reads as an empty string, so PatchUrl is
        /// just "/".
        /// </summary>
        Dictionary<string, string> m_BuildConfig = new Dictionary<string, string>();
        /// <summary>
        /// Cached parse of the local version.json, read lazily by LocalMeta; StartUp resets it so
        /// each run reads the file again.
        /// </summary>
        PackageMetaInfo m_LocalMeta;

        public EnumPatchStatus Status { get; private set; }
        public EnumPatchResult Result { get; private set; }
        /// <summary>
        /// The sum of filesize over files to fetch; DownloadedSize grows by each file's filesize as
        /// that file is written.
        /// </summary>
        public long NeedDownloadSize { get; private set; }
        public long DownloadedSize { get; private set; }

        public DateTime StartGameTime { get; set; }
        public DateTime UpdateSuccessTime { get; set; }
        public DateTime UpdateFailTime { get; set; }

        public string EngineVersion
        {
            get { return CClientVersion.g_VersionInfo; }
        }

        public string GameVersion
        {
            // Returns "0" when no patch for this client build is installed.
            get { return LocalMeta != null ? LocalMeta.gameVersion : "0"; }
        }

        string PatchUrl
        {
            get { return GetBuildConfig("PATCH_URL") + GetChannelName() + "/"; }
        }

        // The patch data on disk, valid only for the client build that downloaded it.
        PackageMetaInfo LocalMeta
        {
            get
            {
                if (m_LocalMeta == null)
                {
                    string text = ReadLocal(VERSION_FILE);
                    m_LocalMeta = text == null ? null : JsonMapper.ToObject<PackageMetaInfo>(text);
                }
                // A file written under another engineVersion counts as absent here, though
                // m_LocalMeta still holds it for the log line in RemoveGameCacheIfNeeded.
                return m_LocalMeta != null && m_LocalMeta.engineVersion == EngineVersion ? m_LocalMeta : null;
            }
        }

        #region BuildConfig

        public IEnumerator LoadBuildConfig()
        {
            WWW www = new WWW(PluginCommonInfo.WWW_PREFIX + Application.streamingAssetsPath + "/" + BUILD_CONFIG_FILE);
            yield return www;
            // On failure the previous config is kept, because Clear runs only after a successful
            // read.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("PatchMgr: no build config: " + www.error);
                yield break;
            }
            m_BuildConfig.Clear();
            foreach (string line in www.text.Split('\n'))
            {
                // Lines are KEY=VALUE, split at the first '=', so "CHANNEL = abc" stores abc under
                // CHANNEL. Lines with no key before '=', or with '#' as the very first character,
                // are skipped, and a later duplicate key overwrites the earlier one.
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.StartsWith("#"))
                {
                    m_BuildConfig[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            // The package server of this build replaces the ones the patch window names.
            if (GetBuildConfig("PACKAGE_URL") != string.Empty)
            {
                // The primary and backup templates both point at this build's package server, and
                // the {0} placeholder stays in the string.
                CLaunchPatchWnd.PUBLIC_NEW_VERSION_URL_TEMPLATE = GetBuildConfig("PACKAGE_URL") + "get_channel_package_url?channel={0}";
                CLaunchPatchWnd.BACKUP_PUBLIC_NEW_VERSION_URL_TEMPLATE = CLaunchPatchWnd.PUBLIC_NEW_VERSION_URL_TEMPLATE;
            }
        }

        public string GetBuildConfig(string key)
        {
            string value;
            // A missing key gives an empty string, never null.
            return m_BuildConfig.TryGetValue(key, out value) ? value : string.Empty;
        }

        public string GetChannelName()
        {
            return GetBuildConfig("CHANNEL");
        }

        #endregion

        #region Patch

        public IEnumerator StartUp(CLaunchPatchWnd wnd)
        {
            NeedDownloadSize = 0;
            DownloadedSize = 0;
            // Clearing the cache makes LocalMeta read version.json from disk again.
            m_LocalMeta = null;
            Status = EnumPatchStatus.CheckVersion;
            Debug.Log("PatchMgr: checking version at " + PatchUrl);

            WWW www = new WWW(PatchUrl + VERSION_FILE);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Finish(EnumPatchResult.FailedDownloadRemoteVersion, www.error);
                yield break;
            }
            PackageMetaInfo remote;
            bool tooOld;
            try
            {
                remote = JsonMapper.ToObject<PackageMetaInfo>(www.text);
                // Engine versions are compared as integers; a non-numeric version or unreadable
                // JSON ends in the catch and is reported as FailedDownloadRemoteVersion.
                tooOld = int.Parse(EngineVersion) < int.Parse(remote.engineVersion);
            }
            catch (Exception e)
            {
                Finish(EnumPatchResult.FailedDownloadRemoteVersion, e.Message);
                yield break;
            }
            // A remote engine newer than this build cannot be patched; for example, client 5
            // against remote 6 ends with FailedNeedReinstall, while an older remote engine
            // continues.
            if (tooOld)
            {
                Finish(EnumPatchResult.FailedNeedReinstall, "client " + EngineVersion + " < " + remote.engineVersion);
                yield break;
            }
            // The same game version for this build means nothing is downloaded and no files are
            // rewritten.
            if (LocalMeta != null && LocalMeta.gameVersion == remote.gameVersion)
            {
                Finish(EnumPatchResult.Succeeded, "up to date, game version " + remote.gameVersion);
                yield break;
            }

            Status = EnumPatchStatus.CheckPatchList;
            www = new WWW(PatchUrl + PATCH_LIST_FILE);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Finish(EnumPatchResult.FailedDownloadPatchList, www.error);
                yield break;
            }
            string listText = www.text;
            CheckSumData[] remoteList;
            try
            {
                remoteList = JsonMapper.ToObject<CheckSumData[]>(listText);
            }
            catch (Exception e)
            {
                Finish(EnumPatchResult.FailedParsePatchList, e.Message);
                yield break;
            }

            List<CheckSumData> downloads = new List<CheckSumData>();
            // Without a valid LocalMeta every remote file counts as new. The local list is sorted
            // so that BinarySearch works, and the search relies on CheckSumData's own ordering.
            List<CheckSumData> localList = LocalMeta == null ? new List<CheckSumData>() : new List<CheckSumData>(JsonMapper.ToObject<CheckSumData[]>(ReadLocal(PATCH_LIST_FILE)));
            localList.Sort();
            foreach (CheckSumData data in remoteList)
            {
                // Deleted entries remove the local file at once, before any download is confirmed,
                // and do not count toward the sizes.
                if (data.IsDeleted)
                {
                    File.Delete(LocalPath(data.filename));
                    continue;
                }
                int i = localList.BinarySearch(data);
                // A file is fetched when it is absent locally or its size or checksum1 differs;
                // for example, the same size with a new checksum1 is still downloaded.
                if (i < 0 || localList[i].filesize != data.filesize || localList[i].checksum1 != data.checksum1)
                {
                    downloads.Add(data);
                    NeedDownloadSize += data.filesize;
                }
            }

            if (downloads.Count > 0)
            {
                Status = EnumPatchStatus.ConfirmDownloadPatch;
                Debug.Log(string.Format("PatchMgr: {0} files ({1} bytes) to download, waiting for confirmation", downloads.Count, NeedDownloadSize));
                // Checks once per frame until ConfirmDownloadPatch changes Status; there is no
                // timeout, so without that call the coroutine waits forever.
                while (Status == EnumPatchStatus.ConfirmDownloadPatch)
                {
                    yield return null;
                }

                // Files are fetched one at a time. The first bad file stops the run, and files
                // already written stay on disk alongside the old list and version.
                foreach (CheckSumData data in downloads)
                {
                    www = new WWW(PatchUrl + "files/" + data.filename);
                    yield return www;
                    string error = www.error;
                    if (string.IsNullOrEmpty(error))
                    {
                        // Size is checked before the MD5 checksum, so a truncated download is
                        // reported by size.
                        if (www.bytes.Length != data.filesize)
                        {
                            error = "size " + www.bytes.Length + " != " + data.filesize;
                        }
                        else if (CheckSum(www.bytes) != data.checksum1)
                        {
                            error = "checksum " + CheckSum(www.bytes) + " != " + data.checksum1;
                        }
                    }
                    if (!string.IsNullOrEmpty(error))
                    {
                        Finish(EnumPatchResult.FailedDownloadPatch, data.filename + ": " + error);
                        yield break;
                    }
                    string path = LocalPath(data.filename);
                    // Creates any folders named in filename before writing.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, www.bytes);
                    DownloadedSize += data.filesize;
                    Debug.Log(string.Format("PatchMgr: downloaded {0} ({1}/{2} bytes)", data.filename, DownloadedSize, NeedDownloadSize));
                }
            }

            // Stamping the saved copy with this build's engine version is what makes LocalMeta
            // accept it later.
            remote.engineVersion = EngineVersion;
            // The list and version are written only after every file succeeds, so after a failed
            // run the next run compares against the old list again.
            File.WriteAllText(LocalPath(PATCH_LIST_FILE), listText);
            File.WriteAllText(LocalPath(VERSION_FILE), JsonMapper.ToJson(remote));
            m_LocalMeta = remote;
            Finish(EnumPatchResult.Succeeded, "game version " + remote.gameVersion);
        }

        public void ConfirmDownloadPatch()
        {
            // Ignored unless StartUp is waiting, so an early or repeated call has no effect.
            if (Status == EnumPatchStatus.ConfirmDownloadPatch)
            {
                Status = EnumPatchStatus.DownloadPatch;
            }
        }

        void Finish(EnumPatchResult result, string detail)
        {
            Debug.Log(string.Format("PatchMgr: {0} ({1})", result, detail));
            Result = result;
            Status = EnumPatchStatus.Done;
        }

        // Patch data left by another client build is removed before the game uses it.
        public void RemoveGameCacheIfNeeded()
        {
            // Returns when the data matches this build or no version.json exists; otherwise it
            // belongs to another build. Reading LocalMeta also fills m_LocalMeta, which the log
            // line below uses.
            if (LocalMeta != null || ReadLocal(VERSION_FILE) == null)
            {
                return;
            }
            Debug.Log("PatchMgr: removing patch data of client " + m_LocalMeta.engineVersion);
            // A missing patch list counts as empty, so only the two record files are deleted.
            foreach (CheckSumData data in JsonMapper.ToObject<CheckSumData[]>(ReadLocal(PATCH_LIST_FILE) ?? "[]"))
            {
                File.Delete(LocalPath(data.filename));
            }
            File.Delete(LocalPath(PATCH_LIST_FILE));
            File.Delete(LocalPath(VERSION_FILE));
            m_LocalMeta = null;
        }

        static string LocalPath(string filename)
        {
            return Path.Combine(Application.persistentDataPath, filename);
        }

        static string ReadLocal(string filename)
        {
            string path = LocalPath(filename);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        static string CheckSum(byte[] bytes)
        {
            // Lowercase hex MD5 with no separators, the form checksum1 is compared against.
            return BitConverter.ToString(MD5.HashData(bytes)).Replace("-", "").ToLowerInvariant();
        }

        #endregion

        public static AssetBundle AssetBundleFromWWW(WWW www)
        {
            // Returns null with a warning when the request failed, before assetBundle is read.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("PatchMgr: no bundle at " + www.url + ": " + www.error);
                return null;
            }
            return www.assetBundle;
        }
    }
}
