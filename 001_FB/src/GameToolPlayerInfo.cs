/*
 * One player slot in the game tool. When empty it shows the setPlayer button, and with a character
 * it shows the head icon and level. The empty button and the head button both ask FB_GameTool to
 * open hero selection for this slot, while the level and skill buttons open the ability and skill
 * editors for it. FB_GameTool then fills the slot through SetPlayerData or SetHeroLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameToolPlayerInfo : MonoBehaviour
{

    public GameObject setPlayer;

    public GameObject  heroinfo;

    public Image heroIcon;

    public Text level;

    public Text skill;

    public Text actionMode;

    private Button heroBtn;

    private Button levelBtn;

    private Button skillBtn;

    private Button actionBtn;

    private CharacterData data;

    public int heroLevel;


    public CharacterData Data {

        get {
            return data;
        }
        set {
            data = value;
        }
    }



    void Awake() 
    {
        // setPlayer's own Button opens hero selection, the same as the head button below.
        Button deleteBtn = setPlayer.GetComponent<Button>();
        deleteBtn.onClick.AddListener(OnClickSetPlayerBtn);

        heroBtn = transform.FindChild("info/playerhead/Button").GetComponent<Button>();
        levelBtn = transform.FindChild("info/levelbtn").GetComponent<Button>();
        skillBtn = transform.FindChild("info/skillbtn").GetComponent<Button>();
        // actionBtn is looked up but gets no listener here.
        actionBtn = transform.FindChild("info/actionbtn").GetComponent<Button>();
        heroBtn.onClick.AddListener(OnClickSetPlayerBtn);
        levelBtn.onClick.AddListener(OnClickAbilityBtn);
        skillBtn.onClick.AddListener(OnClickSkillBtn);
    }

    private void UpdateUI()
    {
        // The two objects are always opposite: setPlayer shows when there is no character and
        // heroinfo shows otherwise.
        setPlayer.SetActive(data == null);
        heroinfo.SetActive(!(data == null));
        if (data != null)
        {
            AssetBundleLoader.LoadSprite("assets/fbshare/images/headicon/" + "Player_" + CharacterDataManager.instance.GetIDByID(data.characterID) + ".png", heroIcon);
            level.text = "Lv."+heroLevel;
        }
    }

	/// <summary>
	/// lv defaults to 1 when the caller gives no level.
	/// </summary>
	public void SetPlayerData(CharacterData data,int lv = 1)
    {
        this.data = data;
        heroLevel = lv;
        UpdateUI();
    }

    public void SetHeroLevel(int lv)
    {
        heroLevel = lv;
        UpdateUI(); 
    }

    private void OnClickSetPlayerBtn()
    {
        FB_GameTool.instance.OnClickHeroSelect(this);
    }

    private void OnClickAbilityBtn()
    {
        FB_GameTool.instance.OnClickSetAbility(this);
    }

    private void OnClickSkillBtn()
    {
        FB_GameTool.instance.OnClickSetSkill(this);
    }

    public void OnClickDeleteBtn()
    {
        // Clearing swaps the objects directly instead of calling UpdateUI, and heroLevel is kept.
        if (data != null)
        {
            setPlayer.SetActive(true);
            heroinfo.SetActive(false);
            data = null;
        }
        else
        {
            Debug.LogWarning("请先设置角色");
        }
    }

}
