/*
 * Edits one character's test ability values at one level. Init loads the attribute table for the
 * character, hooks level edits, takes the current level from FB_GameTool and calls LoadData.
 * LoadData shows the values saved in PlayerPrefs for that character and level if there are any;
 * otherwise it shows table values plus training bonuses. The add and reduce buttons step the
 * fields of checked toggles by one within limits, and save writes all fields as one '&'-joined
 * key=value string. Closing passes the level back to the current player info.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;
using I2.Loc;

public class GameToolHeroAbility : MonoBehaviour
{
    public ToggleGroup togglegroup;
    public InputField levelInput;
    public InputField dunkInput;
    public InputField closeshotInput;
    public InputField farshotInput;
    public InputField threepointInput;
    public InputField stealInput;
    public InputField blockInput;
    public InputField backboardInput;
    public InputField physialInput;
    public InputField dribbleInput;
    public InputField passInput;
    public InputField jumpInput;
    public InputField runInput;
    public InputField recoveryInput;
    public InputField consumeInout;

    /// <summary>
    /// Maps keys in the saved string to child paths of the input fields, and LoadSaveData finds the
    /// fields through these paths. The key "physial" maps to the path segment "physical".
    /// </summary>
    private Dictionary<string, string> pathDict = new Dictionary<string, string>()
    {
        { "dunk", "ability/dunk/InputField" },
        { "closeshot", "ability/closeshot/InputField" },
        { "farshot", "ability/farshot/InputField" },
        { "threepoint", "ability/threepoint/InputField" },
        { "steal", "ability/steal/InputField" },
        { "block", "ability/block/InputField" },
        { "backboard", "ability/backboard/InputField" },
        { "physial", "ability/physical/InputField" },
        { "dribble", "ability/dribble/InputField" },
        { "pass", "ability/pass/InputField" },
        { "jump", "ability/jump/InputField" },
        { "run", "ability/run/InputField" },
        { "recovery", "ability/recovery/InputField" },
        { "consume", "ability/consume/InputField" }
    };

    private CharacterData data;

    private int heroLevel;

    private PlayerAttributeData heroData;

    /// <summary>
    /// Indexed by LevelLimit's return code minus one.
    /// </summary>
    private string[] levelLimitStr = new string[]
    {
        "等级不能为空",
        "等级不能小于1",
        "等级不能大于50"
    };

    /// <summary>
    /// Indexed by ToggleLimit's return code minus one.
    /// </summary>
    private string[] AbilityLimitStr = new string[]
    {
        "能力值不能为空,请先读取配置表数据",
        "能力值已到最小值",
        "能力值已到最大值"
    };

    public void Init(CharacterData data)
    {
        gameObject.SetActive(true);
        this.data = data;
        SingletonNoMono<PlayerAttributeDataMgr>.instance.LoadPlayerAttribute(data.characterID);
        // The listener is added before the text is set below. Because heroLevel already equals the
        // new text, that change does not reload, and LoadData runs once, explicitly.
        levelInput.onValueChanged.AddListener(LevelInputValueChange);
        heroLevel = FB_GameTool.instance.CurrentPlayerInfo.heroLevel;
        levelInput.text = heroLevel.ToString();
        LoadData();
        heroLevel = int.Parse(levelInput.text);
    }

    public void LevelInputValueChange(string text)
    {
        // Empty or non-numeric text is ignored and heroLevel stays as it was. Any other new number
        // reloads, even one out of range, which LoadLocalData then rejects.
        if (!string.IsNullOrEmpty(text))
        {
            int lv = 0;
            if (int.TryParse(text, out lv))
            {
                if (!heroLevel.Equals(lv))
                {
                    heroLevel = lv;
                    LoadData();
                }
            }
        }
    }

    private void LoadData()
    {
        //先读保存
        if (GameToolPlayerPrefs.TestPlayerAbilityHasSave(string.Format("{0}_{1}", data.characterID,heroLevel)))
        {
            LoadSaveData();
        }
        else
        {
            LoadLocalData();
        }
    }

    public void OnClickLocationBtn()
    {
        if (GameToolPlayerPrefs.TestPlayerAbilityHasSave(string.Format("{0}_{1}", data.characterID, heroLevel)))
        {
            LoadSaveData();
        }
        else
        {
            // With no save for this character and level, a localized notice is shown and the
            // fields are left unchanged.
            FEPOPWindowUI.instance.ShowOk(LocalizationManager.GetTranslation("CustomizeInfo15"),gameObject);
        }
    }

    public void OnClickReadFromTableBtn()
    {
        LoadLocalData();
    }

   
    private void LoadLocalData()
    {
        // 0 means the level text is valid; codes 1 to 3 pick a message from levelLimitStr.
        int check = LevelLimit();
        if (check == 0)
        {
            // Level 1 or below, or a level missing from the table, falls back to the initial
            // attribute set.
            if (heroLevel <= 1 || !SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic.ContainsKey(heroLevel))
            {
                heroData = SingletonNoMono<PlayerAttributeDataMgr>.instance.initialPlayerAttributeData;
            }
            else {
                heroData = SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic[heroLevel];
            }

            // Each shown value is the table attribute plus the character's training bonus under a
            // fixed training ID for that field, e.g. dunk adds ID 12 and physical adds ID 1.
            dunkInput.text = (heroData.dunk+UsersDataManager.instance.GetTrainDatByID(data.characterID, 12)).ToString();
            closeshotInput.text = (heroData.layInShot+UsersDataManager.instance.GetTrainDatByID(data.characterID, 3)).ToString();
            farshotInput.text = (heroData.perimeterShot + UsersDataManager.instance.GetTrainDatByID(data.characterID, 6)).ToString();
            threepointInput.text = (heroData.threepointShot + UsersDataManager.instance.GetTrainDatByID(data.characterID, 7)).ToString();
            stealInput.text = (heroData.steal + UsersDataManager.instance.GetTrainDatByID(data.characterID, 14)).ToString();
            blockInput.text = (heroData.block + UsersDataManager.instance.GetTrainDatByID(data.characterID, 4)).ToString();
            backboardInput.text = (heroData.rebound + UsersDataManager.instance.GetTrainDatByID(data.characterID, 8)).ToString();
            physialInput.text = (heroData.body + UsersDataManager.instance.GetTrainDatByID(data.characterID, 1)).ToString();
            dribbleInput.text = (heroData.dribble + UsersDataManager.instance.GetTrainDatByID(data.characterID, 2)).ToString();
            passInput.text = (heroData.pass + UsersDataManager.instance.GetTrainDatByID(data.characterID, 13)).ToString();
            jumpInput.text = (heroData.jump + UsersDataManager.instance.GetTrainDatByID(data.characterID, 10)).ToString();
            runInput.text = (heroData.speed + UsersDataManager.instance.GetTrainDatByID(data.characterID, 11)).ToString();
            recoveryInput.text = (heroData.spirit + UsersDataManager.instance.GetTrainDatByID(data.characterID, 9)).ToString();
            consumeInout.text = (heroData.consume + UsersDataManager.instance.GetTrainDatByID(data.characterID, 5)).ToString();
        }
        else
        {
            FEPOPWindowUI.instance.ShowOk(levelLimitStr[check - 1], gameObject);
        }
    }

    private int LevelLimit()
    {
        // Returns 1 for empty text, 2 below 1, 3 above 50, else 0. int.Parse throws on text that
        // is not a whole number.
        if (string.IsNullOrEmpty(levelInput.text))
        {
            return 1;
        }
        else {

            int lv = int.Parse(levelInput.text);
            if (lv < 1)
            {
                return 2;
            }
            else if (lv > 50) {
                return 3;
            }
            return 0;
        }
    }

    private void SaveData()
    {
        // Builds e.g. "dunk=80&closeshot=75&...&consume=10" with no trailing '&'. The keys match
        // pathDict so that LoadSaveData can map them back to fields.
        StringBuilder sbuilder = new StringBuilder();
        sbuilder.Append("dunk=").Append(dunkInput.text+"&");
        sbuilder.Append("closeshot=").Append(closeshotInput.text + "&");
        sbuilder.Append("farshot=").Append(farshotInput.text + "&");
        sbuilder.Append("threepoint=").Append(threepointInput.text + "&");
        sbuilder.Append("steal=").Append(stealInput.text + "&");
        sbuilder.Append("block=").Append(blockInput.text + "&");
        sbuilder.Append("backboard=").Append(backboardInput.text + "&");
        sbuilder.Append("physial=").Append(physialInput.text + "&");
        sbuilder.Append("dribble=").Append(dribbleInput.text + "&");
        sbuilder.Append("pass=").Append(passInput.text + "&");
        sbuilder.Append("jump=").Append(jumpInput.text + "&");
        sbuilder.Append("run=").Append(runInput.text +"&");
        sbuilder.Append("recovery=").Append(recoveryInput.text + "&");
        sbuilder.Append("consume=").Append(consumeInout.text);
        GameToolPlayerPrefs.SetTestPlayerAbilityData(string.Format("{0}_{1}", data.characterID, heroLevel), sbuilder.ToString());
    }

    private void LoadSaveData()
    {
        string json = GameToolPlayerPrefs.GetTestPlayerAbilityData(string.Format("{0}_{1}", data.characterID, heroLevel));
        Debug.Log( "******************** "+json);
        if (!string.IsNullOrEmpty(json))
        {
            // Pairs are split on '&' and then '='. A part that does not split into exactly two
            // pieces is skipped, and so is an unknown key.
            string[] arrays = json.Split('&');
            for (int i = 0, Length = arrays.Length; i < Length; i++)
            {
                string[] element = arrays[i].Split('=');
                int Count = element.Length;
                if (Count == 2)
                {
                    string key = element[0];
                    string value = element[1];
                    if (pathDict.ContainsKey(key))
                    {
                        string path = pathDict[key];
                        // Looks up the field by path under this transform for every pair.
                        InputField input = transform.FindChild(path).GetComponent<InputField>();
                        input.text = value;
                    }
                }
            }
        }
    }

    public void OnClickSaveBtn()
    {
        SaveData();
    }

    public void OnClickAddBtn()
    {
        IEnumerable<Toggle> actives = togglegroup.ActiveToggles();
        // Each active toggle's child InputField is checked and stepped on its own; a limit hit
        // shows a message for that toggle only.
        foreach (Toggle toggle in actives)
        {
            InputField input = toggle.transform.FindChild("InputField").GetComponent<InputField>();
            // The limit is checked before stepping, so 99 becomes 100 but 100 is refused; when
            // reducing, 1 becomes 0 but 0 is refused.
            int code = ToggleLimit(input, "+");
            if (code == 0)
            {
                int a = 0;
                // Text that is not a number passes ToggleLimit with code 0 and is then left
                // unchanged here.
                if (int.TryParse(input.text, out a))
                {
                    input.text = (a+1).ToString();
                }
            }
            else
            {
                FEPOPWindowUI.instance.ShowOk(AbilityLimitStr[code-1],gameObject);
            }
        }
    }

    public void OnClickReduceBtn()
    {
        IEnumerable<Toggle> actives = togglegroup.ActiveToggles();
        foreach (Toggle toggle in actives)
        {
            InputField input = toggle.transform.FindChild("InputField").GetComponent<InputField>();
            int code = ToggleLimit(input, "-");
            if (code == 0)
            {
                int a = 0;
                if (int.TryParse(input.text, out a))
                {
                    input.text = (a-1).ToString();
                }
            }
            else
            {
                FEPOPWindowUI.instance.ShowOk(AbilityLimitStr[code-1],gameObject);
            }
        }
    }


    private int ToggleLimit(InputField input,string operate)
    {
        // Codes: 1 for empty text, 2 at or below 0 when reducing, 3 at or above 100 when adding,
        // otherwise 0, which includes text that does not parse.
        if (string.IsNullOrEmpty(input.text))
        {
            return 1;
        }
        else {
            int value = 0;
            if (int.TryParse(input.text, out value))
            {
                if (value <= 0 && operate.Equals("-"))
                {
                    return 2;
                }
                else if (value >= 100 && operate.Equals("+"))
                {
                    return 3;
                }
            }
            return 0;
        }
    }
    public void OnClickCloseBtn()
    {
        // Sends the edited level back to the player slot, which redraws its label. The ability
        // values are stored only by the save button.
        FB_GameTool.instance.CurrentPlayerInfo.SetHeroLevel(heroLevel);
        gameObject.SetActive(false);
    }
}
