/*
 * Loads the item table CSV from an asset bundle and rebuilds PublicGameData.bpdataList from it,
 * which the backpack parser uses to look up items by id. The load runs through a callback, so the
 * list is empty from the start until the rows arrive. The first two rows are headers, rows marked
 * with "//" are skipped, and each other row becomes one BackPackData.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class FEBackpackLocalData 
{

    private static Action<UnityEngine.Object[]> backPack_CallBack;
    public static void LoadData() {

        // Empties the existing list right away; if the asset then fails to load, it stays empty.
        if (PublicGameData.bpdataList != null) { PublicGameData.bpdataList.Clear(); }
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/tables/ch_items.csv", (objs) => {
                if (objs == null || objs.Length <= 0)
                    return;

                TextAsset itemtext = objs[0] as TextAsset;
                BackPackData tmpData = null;
                // The callback replaces the list with a fresh one rather than reusing the cleared
                // one.
                PublicGameData.bpdataList = new List<BackPackData>();
                MemoryStream stream = new MemoryStream(itemtext.bytes);
                stream.Seek(0, 0);

                using (CsvFile.CsvFileReader reader = new CsvFile.CsvFileReader(stream, CsvFile.EmptyLineBehavior.NoColumns))
                {
                    List<string> row = new List<string>();
                    // The two rows read here are headers and are discarded.
                    reader.ReadRow(row);
                    reader.ReadRow(row);

                    while (reader.ReadRow(row))
                    {
                        // A row whose first or second cell starts with "//" is a commented-out
                        // entry.
                        if (row[0].StartsWith("//") || row[1].StartsWith("//"))
                        {
                            continue;
                        }

                        tmpData = new BackPackData();
                        tmpData.id = int.Parse(row[0].Trim());
                        tmpData.RewardType = (REWARDTYPE)int.Parse(row[1].Trim());
                        tmpData.RewardKey = int.Parse(row[2].Trim());
                        tmpData.param = int.Parse(row[3].Trim());
                        tmpData.RewardValue = int.Parse(row[4].Trim());
                        string tmpstring = row[5].Trim();
                        // Column 5 serves as description, name and usage text at once.
                        tmpData.des = tmpData.name = tmpData.useway = tmpstring;
                        tmpData.icon = row[6].Trim();
                        tmpData.sell = int.Parse(row[7].Trim());

                        // Duplicate filtering depends on how BackPackData defines equality.
                        if (!PublicGameData.bpdataList.Contains(tmpData))
                        {
                            PublicGameData.bpdataList.Add(tmpData);
                        }
                    }
                }

            }
        );
    }

    /// <summary>
    /// Unlike LoadData there is no null check here, so bpdataList must already exist.
    /// </summary>
    public static void ClearAll() {
        PublicGameData.bpdataList.Clear();
    }
}
