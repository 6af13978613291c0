/*
 * When a font's texture is rebuilt, the next LateUpdate tells every Text using that font that its
 * texture changed and logs the font's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFontDirty : MonoBehaviour {
	
	private  bool isDirty;
	private  Font dirtyFont;
	void Awake(){
		Font.textureRebuilt += (Font font1)=>{
			isDirty=true;
			dirtyFont=font1;
		};
	}
	void LateUpdate(){
		if(isDirty){
			isDirty=false;
			// Only the last font rebuilt before this LateUpdate is handled.
			Text[] Texts=FindObjectsOfType <Text>();
			foreach(Text text1 in Texts){
				if(text1.font==dirtyFont){
					text1.FontTextureChanged();
				}
			}
			print(dirtyFont.name);
			dirtyFont=null;
		}
		
		
	}
	
}
