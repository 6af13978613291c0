/*
 * Fills one row of a player's often-used heroes from a FrequentHeroData: hero icon, name, battle
 * count and a win rate colored by range, while the optional text fields are filled only when
 * assigned. Each of the three methods first checks a static Lua hook that replaces its body, or a
 * Lua fix that runs before it.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class FrequentHeroSlot : MonoBehaviour {
    private static LuaFunction m_Hook_SetData = null;
    private static LuaFunction m_Fix_SetData;
    private static LuaFunction m_Hook_UpdateUI;
    private static LuaFunction m_Fix_UpdateUI;
    private static LuaFunction m_Hook_rateColor;
    private static LuaFunction m_Fix_rateColor;

    public Image heroIcon;
    public Text heroName;
    public Text heroBattleCount;
    public Text heroSuccessRate;
	public Text heroBattleMeshCount;
	public Text heroSuccessMeshRate;
	
    FrequentHeroData data;

    public void SetData(FrequentHeroData data_)
    {
        if (m_Hook_SetData != null)
        {
            m_Hook_SetData.Call(this, data_);
            return;
        }
        if (m_Fix_SetData != null)
        {
            m_Fix_SetData.Call(this, data_);
        }

        this.data = data_;
        // UpdateUI reads the stored data, so it depends on SetData having run first.
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (m_Hook_UpdateUI != null)
        {
            m_Hook_UpdateUI.Call(this);
            return;
        }
        if (m_Fix_UpdateUI != null)
        {
            m_Fix_UpdateUI.Call(this);
        }

        // The icon path uses the id that GetIDByID returns for the hero, not heroID itself.
        AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", CharacterDataManager.instance.GetIDByID(data.heroID)), heroIcon);
        this.heroName.text = CharacterDataManager.instance.GetCharacterNameByID(data.heroID);

        if (null != heroBattleCount)
        {
            this.heroBattleCount.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("USERINFO17"), data.total);
        }
        if(null != heroSuccessRate)
        {
            this.heroSuccessRate.text = I2.Loc.LocalizationManager.GetTranslation("PlayerRate") + ":" + rateColor(data.rate);
        }
        if (null != heroBattleMeshCount)
        {
            this.heroBattleMeshCount.text = data.total.ToString();
        }
        if (null != heroSuccessMeshRate)
        {
            this.heroSuccessMeshRate.text = data.rate.ToString();
        }
    }

    public string rateColor(float rate)
	{
        if (m_Hook_rateColor != null)
        {
            // The hook's first return value becomes the returned string.
            return System.Convert.ToString(m_Hook_rateColor.Call(this, rate)[0]);
        }
        if (m_Fix_rateColor != null)
        {
            m_Fix_rateColor.Call(this, rate);
        }

		string fRate = string.Empty;
		// Picks a format by range: below 40 uses WININFOCOLOR01, up to under 70 uses 02, under 90
		// uses 03, under 100 uses 04 and exactly 100 uses 05, so 75.5 gets 03. Values above 100 or
		// NaN match no branch and give an empty string.
		if (rate < 40)
		{
			fRate = string.Format(I2.Loc.LocalizationManager.GetTranslation("WININFOCOLOR01"), rate);
		}
		else if (rate < 70)
		{
			fRate = string.Format(I2.Loc.LocalizationManager.GetTranslation("WININFOCOLOR02"), rate);
		}
		else if (rate < 90)
		{
			fRate = string.Format(I2.Loc.LocalizationManager.GetTranslation("WININFOCOLOR03"), rate);
		}
		else if (rate < 100)
		{
			fRate = string.Format(I2.Loc.LocalizationManager.GetTranslation("WININFOCOLOR04"), rate);
		}
		else if (rate == 100)
		{
			fRate = string.Format(I2.Loc.LocalizationManager.GetTranslation("WININFOCOLOR05"), rate);
		}
		return fRate;
	}
}
