/*
 * Shows a rules popup. GameRuleContext carries three strings, along with the prefab path and the
 * two layer names it hands to its base. On Open, GameRule reads that context and passes the
 * strings to a Lua "Open" method. UpdateUI fills the text fields directly, then waits until the
 * end of the frame to size the layout element to the content. The close button closes the popup
 * and plays two named tweens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameRuleContext : WUIContext
{
	public string contentLocationString;

	public string titleLocationString;

	public string ruleTitleString;

	/// <summary>
	/// With this constructor, all three strings stay null.
	/// </summary>
	public GameRuleContext()
		: base("assets/fblobby/res/prefab/popwin/popwini/GameRulePanel.prefab", new string[2]
		{
			"FBGame_Main/POP2",
			"Client/layer2"
		})
	{
	}

	public GameRuleContext(string titleString, string ruleTitleString, string contentString)
		: base("assets/fblobby/res/prefab/popwin/popwini/GameRulePanel.prefab", new string[2]
		{
			"FBGame_Main/POP2",
			"Client/layer2"
		})
	{
		contentLocationString = contentString;
		titleLocationString = titleString;
		this.ruleTitleString = ruleTitleString;
	}
}
public class GameRule : FEWINUIBehaviour
{
	private GameRuleContext grcontent;

	public Text title;

	public Text ruleTitleFitter;

	public Text ruleTitle;

	public Text ruleContent;

	public LayoutElement ruleLayoutElement;

	public LuaTarget luatarget;

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void Open()
	{
		base.Open();
		// Open needs the context to be a GameRuleContext, because the as cast gives null for any
		// other type.
		grcontent = context as GameRuleContext;
		luatarget.InvokeLuaMethod("Open", grcontent.titleLocationString, grcontent.ruleTitleString, grcontent.contentLocationString);
	}

	private void UpdateUI()
	{
		// The title strings are shown as given, while the content goes through
		// CommonFunc.ReadStringHandle first.
		title.text = grcontent.titleLocationString;
		ruleTitleFitter.text = ruleTitle.text = grcontent.ruleTitleString;
		ruleContent.text = CommonFunc.ReadStringHandle(grcontent.contentLocationString);
		StartCoroutine(DelayGetPreferredHeight());
	}

	private IEnumerator DelayGetPreferredHeight()
	{
		// Waiting until the end of the frame lets the UI layout process the new text, so
		// preferredHeight reflects the content just set.
		yield return new WaitForEndOfFrame();
		float cHeightPre = ruleContent.preferredHeight;
		ruleLayoutElement.preferredHeight = cHeightPre;
	}

	public void OnClickCloseBtn()
	{
		// The popup is closed through the manager using its own context, and then the exit tweens
		// play.
		FEPOPWINMgr.ClosePOPWIN(context);
		CommonFunc.DoTween("GameRulePanelOut", "GameRulePanelColOut");
	}
}
