/*
 * Keeps the match's effect catalogue: Initialize creates the root for world effects and copies
 * every file name from the FX table, and Get loads a prefab through the asset bundle loader on
 * first request and caches it by name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    /// <summary>
    /// The match's effect prefabs, one a row of fx.csv, loaded once by name; world-space
    /// effects hang under worldEffectRoot.
    /// </summary>
    public class GameEffect
    {
        public const string PATH = "assets/fbgame/res/fx/";

        public Transform worldEffectRoot;
        public List<string> names = new List<string>();
        private Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public bool Initialize()
        {
            worldEffectRoot = new GameObject("WorldEffectRoot").transform;
            List<FXTable.Row> rows = FXTable.GetRowList();
            for (int i = 0; i < rows.Count; i++)
            {
                names.Add(rows[i].fileName);
            }
            return true;
        }

        public Object Get(string name)
        {
            Object prefab;
            if (!prefabs.TryGetValue(name, out prefab))
            {
                FXTable.Row row = FXTable.Find_fileName(name);
                // The extension is the row's fileFormat, else prefab; a name with no row or no
                // format, say hit, loads assets/fbgame/res/fx/hit.prefab.
                prefab = AssetBundleLoader.LoadPrefab(PATH + name + "." + (row != null && !string.IsNullOrEmpty(row.fileFormat) ? row.fileFormat : "prefab"));
                // A null result is cached too, so a failed load is not retried.
                prefabs[name] = prefab;
            }
            return prefab;
        }
    }
}
