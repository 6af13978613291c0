/*
 * Stores player settings in PlayerPrefs under fixed keys: a recent-server list kept as a
 * comma-separated string, a credit-prompt value, a server id and a language enum. Each property
 * reads PlayerPrefs on every access, so nothing is cached in memory, and SetLoginServerList
 * rebuilds the list from the stored string before writing it back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FE
{
    /// <summary>
    /// 本地保存的玩家设置（PlayerPrefs）：最近登录的服务器、语言、信用分提示等
    /// </summary>
    public static class LocalUserData
    {
        public enum Language
        {
            chinese,
            korean,
            english,
        }

        const int MaxLoginServer = 4;

        /// <summary>最近登录过的服务器ID，最近的在前</summary>
        public static List<int> LoginServerList
        {
            get
            {
                List<int> list = new List<int>();
                // Entries that fail int.TryParse are skipped, including the empty string from an
                // unset key, so a missing key yields an empty list.
                foreach (string s in PlayerPrefs.GetString("LoginServerList", string.Empty).Split(','))
                {
                    int id;
                    if (int.TryParse(s, out id)) list.Add(id);
                }
                return list;
            }
        }

        public static void SetLoginServerList(int serverID)
        {
            List<int> list = LoginServerList;
            // Removing before inserting keeps each id once and moves it to the front, e.g. stored
            // 3,7,5 with serverID 5 becomes 5,3,7; with five distinct ids the oldest is dropped.
            list.Remove(serverID);
            list.Insert(0, serverID);
            if (list.Count > MaxLoginServer) list.RemoveRange(MaxLoginServer, list.Count - MaxLoginServer);
            PlayerPrefs.SetString("LoginServerList", string.Join(",", list));
            // Only this method calls Save; the property setters below do not.
            PlayerPrefs.Save();
        }

        public static int FirstShowCredit
        {
            get { return PlayerPrefs.GetInt("FirstShowCredit", 0); }
            set { PlayerPrefs.SetInt("FirstShowCredit", value); }
        }

        public static int server
        {
            get { return PlayerPrefs.GetInt("Server", 0); }
            set { PlayerPrefs.SetInt("Server", value); }
        }

        public static Language language
        {
            // An unset key falls back to chinese; a stored int outside the enum still casts
            // without error.
            get { return (Language)PlayerPrefs.GetInt("Language", (int)Language.chinese); }
            set { PlayerPrefs.SetInt("Language", (int)value); }
        }
    }
}
