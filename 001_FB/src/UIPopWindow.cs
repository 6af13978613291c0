/*
 * Shows a shared confirm dialog with an optional currency amount and either one OK button or an OK
 * and Cancel pair. The singleton is found in the scene or loaded from the prefab with its camera
 * hidden, and OnDestroy clears it so the next access loads again. Each Show call first runs
 * HideAll, which plays the in-tweens, empties the text, hides the icon, amount and buttons, resets
 * the button captions and drops both callbacks. The Show call then turns on only what it needs.
 * The click handlers play the out-tweens, hide the camera and run the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class UIPopWindow : MonoBehaviour {

    private static UIPopWindow _Instance;
    public static UIPopWindow Instance 
	{
        get 
		{
            if (null == _Instance)
            {
                _Instance = FindObjectOfType(typeof(UIPopWindow)) as UIPopWindow;

                if (null == _Instance)
                {
                    GameObject prefab = AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/popwin/popwinii/UIPopWindow.prefab");
                    GameObject go = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                    _Instance = go.GetComponent<UIPopWindow>();
                    if (null != _Instance.rootCamera && _Instance.rootCamera.gameObject.activeSelf)
                    {
                        _Instance.rootCamera.SetActive(false);
                    }
                }
            }

            return _Instance;
        }
    }
    /// <summary>
    /// This is a GameObject rather than a Camera component, and hiding it hides the whole dialog.
    /// </summary>
    public GameObject rootCamera;
    public Text descLabel;
    public Text metalLabel;
    /// <summary>
    /// Gets the amount text on every Show with a non-zero metal, but its active state is never
    /// toggled here.
    /// </summary>
    public Text realMetalLabel;
    public Image metalImg;
    public GameObject singleOKBtn;
    public GameObject doubleOKBtn;
    public GameObject doubleCancelBtn;
    public Text singleOKBtnLabel;
    public Text doubleOKBtnLabel;
	
	private System.Action okAction;
	private System.Action cancelAction;
    public void ShowOK(string desc, int metal = 0, MetalType metalType = MetalType.Cash, string _btnLabel = "", System.Action _okAction = null)
	{
        HideAll();
        if (null != rootCamera && !rootCamera.activeSelf)
        {
            rootCamera.SetActive(true);
        }
        if (null != descLabel)
        {
            descLabel.text = desc;
        }
        // A metal of 0 skips the icon and amount, which stay hidden from HideAll. ShowOK("Buy?",
        // 50, MetalType.Coin) shows the coin icon and 50 in both amount labels.
        if (metal != 0)
        {
            // The sprite loads only while the icon is inactive. That is always the case right
            // after HideAll, so the icon for the requested metal type is loaded on each call.
            if (null != metalImg && !metalImg.gameObject.activeSelf)
            {
                metalImg.sprite = AssetBundleLoader.LoadSprite(MetalPath(metalType));
                metalImg.gameObject.SetActive(true);
            }
            if (null != metalLabel)
            {
                metalLabel.text = metal.ToString();
                if (!metalLabel.gameObject.activeSelf)
                {
                    metalLabel.gameObject.SetActive(true);
                }
            }
            if (null != realMetalLabel)
            {
                realMetalLabel.text = metal.ToString();
            }
        }
        // An empty label keeps the localized default caption set in HideAll.
        if (null != singleOKBtnLabel && !string.IsNullOrEmpty(_btnLabel))
        {
            singleOKBtnLabel.text = _btnLabel;
        }
        if (null != singleOKBtn && !singleOKBtn.gameObject.activeSelf)
        {
            singleOKBtn.gameObject.SetActive(true);
        }
        // This must come after HideAll, which nulls both callbacks.
        okAction = _okAction;
	}
	
    /// <summary>
    /// Same steps as ShowOK, but this shows the OK and Cancel pair and also stores a cancel
    /// callback.
    /// </summary>
    public void ShowOKCancel(string desc, int metal = 0, MetalType metalType = MetalType.Cash, string _btnLabel = "", System.Action _okAction = null, System.Action _cancelAction = null)
    {
        HideAll();
        if (null != rootCamera && !rootCamera.activeSelf)
        {
            rootCamera.SetActive(true);
        }
        if (null != descLabel)
        {
            descLabel.text = desc;
        }
        if (metal != 0)
        {
            if (null != metalImg && !metalImg.gameObject.activeSelf)
            {
                metalImg.sprite = AssetBundleLoader.LoadSprite(MetalPath(metalType));
                metalImg.gameObject.SetActive(true);
            }
            if (null != metalLabel)
            {
                metalLabel.text = metal.ToString();
                if (!metalLabel.gameObject.activeSelf)
                {
                    metalLabel.gameObject.SetActive(true);
                }
            }
            if (null != realMetalLabel)
            {
                realMetalLabel.text = metal.ToString();
            }
        }
        if (null != doubleOKBtnLabel && !string.IsNullOrEmpty(_btnLabel))
        {
            doubleOKBtnLabel.text = _btnLabel;
        }
        if (null != doubleOKBtn && !doubleOKBtn.gameObject.activeSelf)
        {
            doubleOKBtn.gameObject.SetActive(true);
        }
        if (null != doubleCancelBtn && !doubleCancelBtn.gameObject.activeSelf)
        {
            doubleCancelBtn.gameObject.SetActive(true);
        }
        okAction = _okAction;
        cancelAction = _cancelAction;
    }
	
	/// <summary>
	/// The out-tweens start and the window hides before the callback, so the callback can show the
	/// next dialog. The callbacks are not cleared here and stay set until the next HideAll.
	/// </summary>
	public void OnClickOK()
	{
        CommonFunc.HOTweenRestartById("UIPopWinOut", null);
        CommonFunc.HOTweenRestartById("ColPopWinOut", null);
			if (null != rootCamera && rootCamera.activeSelf)
			{
				rootCamera.SetActive(false);
			}
			if (okAction != null)
			{
				okAction();
			}
	}
	public void OnClickCancel()
	{
        CommonFunc.HOTweenRestartById("UIPopWinOut", null);
        CommonFunc.HOTweenRestartById("ColPopWinOut", null);

			if (null != rootCamera && rootCamera.activeSelf)
			{
				rootCamera.SetActive(false);
			}
			if (cancelAction != null)
			{
				cancelAction();
			}
	}
    private void HideAll()
    {
        // Restarting the in-tweens here makes every Show call replay the opening animation.
        CommonFunc.HOTweenRestartById("UIPopWinIn", null);
        CommonFunc.HOTweenRestartById("ColPopWinIn", null);
        if (null != descLabel)
        {
            descLabel.text = string.Empty;
        }
        if (null != metalImg && metalImg.gameObject.activeSelf)
        {
            metalImg.gameObject.SetActive(false);
        }
        if (null != metalLabel && metalLabel.gameObject.activeSelf)
        {
            metalLabel.gameObject.SetActive(false);
        }
        if (null != realMetalLabel)
        {
            realMetalLabel.text = string.Empty;
        }
        if (null != singleOKBtn && singleOKBtn.gameObject.activeSelf)
        {
            singleOKBtn.gameObject.SetActive(false);
        }
        if (null != doubleCancelBtn && doubleCancelBtn.gameObject.activeSelf)
        {
            doubleCancelBtn.gameObject.SetActive(false);
        }
        if (null != doubleOKBtn && doubleOKBtn.gameObject.activeSelf)
        {
            doubleOKBtn.gameObject.SetActive(false);
        }
        if (null != singleOKBtnLabel)
        {
            // Both captions go back to the same localized default, so a custom caption lasts for
            // only one Show.
            singleOKBtnLabel.text = LocalizationManager.GetTranslation("mainmenu_matching_confirm");
        }
        if (null != doubleOKBtnLabel)
        {
            doubleOKBtnLabel.text = LocalizationManager.GetTranslation("mainmenu_matching_confirm");
        }
		okAction = null;
		cancelAction = null;
    }

    /// <summary>
    /// Maps each currency to its icon path. Any other value yields an empty string, which is then
    /// passed to LoadSprite.
    /// </summary>
    private string MetalPath(MetalType metal)
    {
        switch (metal)
        {
            case MetalType.Coin:
                {
                    return "assets/fblobby/res/images/common/button/goldMoneyIcon_01.png";
                }
            case MetalType.Cash:
                {
                    return "assets/fblobby/res/images/common/button/diamondMoneyIcon_01.png";
                }
            case MetalType.GameCoin:
                {
                    return "assets/fblobby/res/unpackedimages/toolicon/icon_cash_0.png";
                }
        }
        return string.Empty;
    }

    void OnDestroy()
    {
        // Clears the static reference so the Instance getter searches or loads again instead of
        // returning a destroyed object.
        _Instance = null;
    }
}
