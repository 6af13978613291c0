/*
 * Caches this object's Image component and that Image's main texture when the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI渐隐渐现
/// </summary>
public class UIColorFlash : MonoBehaviour {
	
	Image m_Image;
	Texture m_Texture;

	void Awake(){
		m_Image = GetComponent<Image> ();
		m_Texture = m_Image.mainTexture;
	}
}
