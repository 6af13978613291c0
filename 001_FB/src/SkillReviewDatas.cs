/*
 * Reads the skill preview CSV once, on first access to instance, and indexes it by character id.
 * Each data row adds one AnimationItem to its character's list, with the key command text split
 * into SkillKeyCmd entries. GetAnimItemClipBySkillID and GetCharBodyTypeByID then look up by
 * character.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 技能预览表（skillreview.csv）：每个球员的体型、模型编号，以及每个技能的预览动画与按键演示。
/// 列：charId, bodyType, modelIndex, skillId, clipName, type, offsetX, offsetY, offsetZ, time, animLength, cmds
/// cmds 形如 "l:Up:0.5|a::0.3"（按键:摇杆方向:时长）
/// </summary>
public class SkillReviewDatas
{
    public enum AnimationType
    {
        Dunk,
        Layup,
        Pass,
        JumpShot,
        CrowdControl,
        Rebound,
        ChipOut,
        PassAlleyoop,
    }

    public class SkillKeyCmd
    {
        public char cmd;
        public KeysIcon.Direction dir;
        public float duration;
    }

    public class AnimationItem
    {
        public int skillId;
        public string clipName;
        public AnimationType type;
        public Vector3 offset;
        public float time;
        public float animLength;
        public List<SkillKeyCmd> cmds = new List<SkillKeyCmd>();
    }

    public class CharacterItem
    {
        public int charId;
        public string type;
        public string modelIndex;
        public List<AnimationItem> animations = new List<AnimationItem>();
    }

    static SkillReviewDatas _instance;
    public static SkillReviewDatas instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkillReviewDatas();
                // Load runs only here; if the asset is missing, characters stays empty and is
                // never reloaded.
                _instance.Load();
            }
            return _instance;
        }
    }

    public Dictionary<int, CharacterItem> characters = new Dictionary<int, CharacterItem>();

    public static int string2int(string str)
    {
        // A string that fails to parse yields 0, so "abc" or an empty cell reads as 0.
        int value;
        int.TryParse(str, out value);
        return value;
    }

    static float string2float(string str)
    {
        float value;
        // Invariant culture keeps "0.5" meaning one half on any device locale; text that fails to
        // parse yields 0.
        float.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
        return value;
    }

    void Load()
    {
        TextAsset text = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "skillreview.csv");
        if (text == null) return;
        using (CsvFile.CsvFileReader reader = new CsvFile.CsvFileReader(new MemoryStream(Encoding.UTF8.GetBytes(text.text)), CsvFile.EmptyLineBehavior.NoColumns))
        {
            List<string> row = new List<string>();
            // Discards the header row.
            reader.ReadRow(row);
            while (reader.ReadRow(row))
            {
                // Rows with fewer than the 12 listed columns are skipped.
                if (row.Count < 12) continue;
                int charId = string2int(row[0]);
                CharacterItem ch;
                // Body type and model index come from a character's first row; later rows for that
                // character repeat them without effect.
                if (!characters.TryGetValue(charId, out ch))
                {
                    ch = new CharacterItem { charId = charId, type = row[1], modelIndex = row[2] };
                    characters.Add(charId, ch);
                }
                AnimationItem anim = new AnimationItem();
                anim.skillId = string2int(row[3]);
                anim.clipName = row[4];
                // Numeric cast in declaration order: 0 is Dunk and 7 is PassAlleyoop.
                anim.type = (AnimationType)string2int(row[5]);
                anim.offset = new Vector3(string2float(row[6]), string2float(row[7]), string2float(row[8]));
                anim.time = string2float(row[9]);
                anim.animLength = string2float(row[10]);
                foreach (string c in row[11].Split('|'))
                {
                    string[] parts = c.Split(':');
                    // Trace of "l:Up:0.5|a::0.3": first 'l' with Up for 0.5, then 'a' with dir
                    // left at its default for 0.3. An empty cmds cell splits into one empty piece,
                    // which this check skips.
                    if (parts.Length < 3 || parts[0].Length == 0) continue;
                    SkillKeyCmd cmd = new SkillKeyCmd { cmd = parts[0][0], duration = string2float(parts[2]) };
                    // Enum.Parse is case-sensitive here and throws on a name not in
                    // KeysIcon.Direction.
                    if (parts[1].Length > 0) cmd.dir = (KeysIcon.Direction)System.Enum.Parse(typeof(KeysIcon.Direction), parts[1]);
                    anim.cmds.Add(cmd);
                }
                ch.animations.Add(anim);
            }
        }
    }

    public AnimationItem GetAnimItemClipBySkillID(int charId, int skillId)
    {
        CharacterItem ch;
        // Null for an unknown character or skill; with duplicate skill ids, the first row wins.
        return characters.TryGetValue(charId, out ch) ? ch.animations.Find(x => x.skillId == skillId) : null;
    }

    public string GetCharBodyTypeByID(int charId)
    {
        CharacterItem ch;
        return characters.TryGetValue(charId, out ch) ? ch.type : string.Empty;
    }
}
