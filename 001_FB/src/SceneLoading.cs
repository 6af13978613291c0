/*
 * Drives the loading screen shown during scene switches. LoadingType picks one of three
 * presentations: a static image, a progress bar with a random hero and skill card, or a black fade
 * overlay. SetLoadingType and OnEnable both hide every root and show the chosen one, and
 * SetProgress then maps a 0–1 value onto that presentation while refreshing a tip. The tip index
 * is rolled on each enable and kept until the next, so every progress call in between shows the
 * same tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

using I2.Loc;

public class SceneLoading : View
{

  public enum LoadingType
  {
    None,
    ProgressBar,
    FadeInOut
  }
  public UnityEngine.UI.Slider loadProgress;
  public Text textProgress;
  public GameObject progressRoot;

  public UnityEngine.UI.Image imageFadeInOut;

  public GameObject gameLoadImg;

  public UnityEngine.UI.Text tipLabel;
  public Text txt_SliderLoadWord;
  public Text txt_LoadWord;
  /// <summary>
  /// Kept between calls so SetProgress knows which widget to update; it holds None until
  /// SetLoadingType runs.
  /// </summary>
  private LoadingType loadingType;
  /// <summary>
  /// Tip index, rerolled in OnEnable to 0 through 22 because the integer Random.Range excludes its
  /// upper bound.
  /// </summary>
  private int _id = 0;
  private bool isfirst;

  public Image[] img_bg;
  public Image img_info;
  public Text txt_introduction;
  public Text txt_fevername;
  public Image img_fever;
  public Text txt_feverdes;

  #region Unity Editor Method
  void OnEnable()
  {
    _id = UnityEngine.Random.Range(0, 23);
    // Repeats SetLoadingType's layout so re-enabling the object restores the right root after it
    // was hidden.
    switch (loadingType)
    {
      case LoadingType.None:
        HideAll();
        gameLoadImg.SetActive(true);
        break;
      case LoadingType.ProgressBar:
        HideAll();
        progressRoot.SetActive(true);
        SetLoadImage();
        break;
      case LoadingType.FadeInOut:
        HideAll();
        imageFadeInOut.gameObject.SetActive(true);
        break;
    }
  }

  #endregion

  public void SetLoadingType(LoadingType type)
  {
    loadingType = type;
    Debug.LogWarning("SetLoadingType 1");
    switch (loadingType)
    {
      case LoadingType.None:
        Debug.LogWarning("SetLoadingType 2");
        this.HideAll();
        Debug.LogWarning("SetLoadingType 3");
        gameLoadImg.SetActive(true);
        Debug.LogWarning("SetLoadingType 4");
        break;
      case LoadingType.ProgressBar:
        Debug.LogWarning("SetLoadingType 5");
        this.HideAll();
        Debug.LogWarning("SetLoadingType 6");
        this.progressRoot.SetActive(true);
        Debug.LogWarning("SetLoadingType 7");
        this.SetLoadImage();

        Debug.LogWarning("SetLoadingType 8");
        break;
      case LoadingType.FadeInOut:
        Debug.LogWarning("SetLoadingType 9");
        this.HideAll();
        Debug.LogWarning("SetLoadingType 10");
        this.imageFadeInOut.gameObject.SetActive(true);
        Debug.LogWarning("SetLoadingType 11");
        break;
      default:
        break;
    }
  }
  public void SetProgress(float progress)
  {
    switch (loadingType)
    {
      case LoadingType.None:
        {
          SetLoadWords();
          break;

        }
      case LoadingType.ProgressBar:
        {
          if (loadProgress != null)
          {
            loadProgress.value = progress;
          }
          if (textProgress != null)
          {
            // Truncates rather than rounds: 0.999 shows 99%, and 0.8333 shows 83%.
            textProgress.text = ((int)(progress * 100)).ToString() + "%";

          }
          SetLoadWords();

          break;
        }
      case LoadingType.FadeInOut:
        {
          // Progress becomes the overlay's alpha on pure black, so 0 is fully transparent and 1
          // fully opaque.
          imageFadeInOut.color = new Color(0f, 0f, 0f, progress);
          SetLoadWords();
          break;
        }
    }
  }



  /// <summary>
  /// Each layout branch calls this first, so exactly one of the three roots stays active once that
  /// branch has run.
  /// </summary>
  private void HideAll()
  {
    Debug.LogWarning("HideAll 1");
    this.progressRoot.SetActive(false);
    Debug.LogWarning("HideAll 2");
    this.imageFadeInOut.gameObject.SetActive(false);
    Debug.LogWarning("HideAll 3");
    gameLoadImg.SetActive(false);
    Debug.LogWarning("HideAll 4");
  }
  private IEnumerator OnShowEffect()
  {
    int cur = 3;
    tipLabel.text = "加载中";
    while (cur >= 0)
    {
      tipLabel.text = tipLabel.text + ".";
      cur--;
      if (cur < 0)
      {
        cur = 3;
        tipLabel.text = "加载中";
      }
      yield return new WaitForSeconds(1f);
    }

  }

  private void SetLoadWords()
  {
    // The bar label and the plain label get the same text; for _id 7 the key is MATCHRESULTTIP7.
    txt_LoadWord.text = txt_SliderLoadWord.text = LocalizationManager.GetTranslation("MATCHRESULTTIP" + _id, true, 0, true, false, null, null);
  }

  private void SetLoadImage()
  {
    Debug.LogWarning("SetLoadImage 1");
    // Index is 0 through 74, so values under 30 pick the first card 30 times in 75 (40%) and the
    // second card the other 60%.
    int index = UnityEngine.Random.Range(0, 75);
    Debug.LogWarning("SetLoadImage 2");
    if (index < 30)
    {

      Debug.LogWarning("SetLoadImage 3");
      HideAllSpriteBG();
      // img_bg needs at least two entries: entry 0 backs the first card and entry 1 the second.
      img_bg[0].gameObject.SetActive(true);
      img_info.sprite = AssetBundleLoader.FindTranslatedSprite("sceneLoading_characterName_alex_00");
      StringBuilder content = new StringBuilder();
      content.Append(CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("HeroStory1005", true, 0, true, false, null, null)));
      txt_introduction.text = CutStringByLength(content.ToString(), 124);
      Debug.LogWarning("SetLoadImage 5");
      txt_fevername.text = LocalizationManager.GetTranslation("SKILLNAME501", true, 0, true, false, null, null);
      string des = LocalizationManager.GetTranslation("SKILLDESC501", true, 0, true, false, null, null) ?? string.Empty;
      // A description may hold several parts separated by '*'; only the second part is shown when
      // there is one, and literal backslash-n sequences become line breaks, so 'A*B\nC' shows B
      // and C on two lines.
      string[] array = des.Split(new char[] { '*' });

      Debug.LogWarning("SetLoadImage 6");
      txt_feverdes.text = array.Length > 1 ? array[1].Replace("\\n", "\n") : des.Replace("\\n", "\n");
      Debug.LogWarning("SetLoadImage 7");
      img_fever.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/skill_{0}.png", 501));
      Debug.LogWarning("SetLoadImage 8");
    }
    else
    {
      Debug.LogWarning("SetLoadImage 9");
      HideAllSpriteBG();
      Debug.LogWarning("SetLoadImage 10");
      img_bg[1].gameObject.SetActive(true);
      img_info.sprite = AssetBundleLoader.FindTranslatedSprite("sceneLoading_characterName_nill_00");
      StringBuilder content = new StringBuilder();
      content.Append(CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("HeroStory1013", true, 0, true, false, null, null)));
      txt_introduction.text = CutStringByLength(content.ToString(), 124);


      Debug.LogWarning("SetLoadImage 12");
      txt_fevername.text = LocalizationManager.GetTranslation("SKILLNAME108", true, 0, true, false, null, null);
      string des = LocalizationManager.GetTranslation("SKILLDESC108", true, 0, true, false, null, null) ?? string.Empty;
      string[] array = des.Split(new char[] { '*' });
      txt_feverdes.text = array.Length > 1 ? array[1].Replace("\\n", "\n") : des.Replace("\\n", "\n");
      Debug.LogWarning("SetLoadImage 13");
      img_fever.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/skill_{0}.png", 108));
      Debug.LogWarning("SetLoadImage 14");
    }

  }


  /// <summary>
  /// Adds characters while the built string has at most len characters, which lets one extra
  /// through: a 200-character text with len 124 yields 125 characters plus '...', while a text of
  /// exactly 124 is returned whole with no ellipsis.
  /// </summary>
  private string CutStringByLength(string targetStr, int len)
  {
    if (string.IsNullOrEmpty(targetStr))
    {
      return string.Empty;
    }
    string targetString1 = string.Empty;
    char[] chArr = targetStr.ToCharArray();
    if (chArr.Length > 0)
    {
      string target = string.Empty;

      if (chArr.Length > len)
      {
        target = "...";
      }

      foreach (char ch in chArr)
      {
        if (targetString1.ToCharArray().Length <= len)
          targetString1 = targetString1 + ch;
      }
      targetString1 += target;
    }
    return targetString1;
  }

  void HideAllSpriteBG()
  {
    for (int i = 0; i < img_bg.Length; i++)
    {
      img_bg[i].gameObject.SetActive(false);
    }
  }

  void OnDestroy()
  {
    this.textProgress = null;
    this.tipLabel = null;
    this.txt_SliderLoadWord = null;
    this.txt_introduction = null;
    this.txt_fevername = null;
    this.txt_feverdes = null;
  }

}
