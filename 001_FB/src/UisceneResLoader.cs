/*
 * Assigns this object's Image a sprite from m_Path on every enable, falling back to the default
 * logo path when that load returns null.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;





public class UisceneResLoader : MonoBehaviour
{

  private Image m_Image;

  public string m_Path = "assets/fblobby/res/images/login/logobig_00";


  #region Unity Editor Method


  void Awake()
  {
    m_Image = GetComponent<Image>();
  }

  void OnEnable()
  {
    m_Image.sprite = AssetBundleLoader.LoadSprite(m_Path);
    if (m_Image.sprite == null)
    {
      m_Image.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/login/logobig_00");
    }
  }

  #endregion
}
