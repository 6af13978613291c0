/*
 * Shows a non-negative integer as digit sprites, one Image per digit, with images[0] holding the
 * ones digit and later images the higher digits. Awake records each image's starting x so that
 * SetNumber, when IsOmit is set, can either hide a zero in the last image and move images[0] to x
 * 0, or put every image back at its recorded x.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FB{
	public class NumberImage : MonoBehaviour {
		public List<Image> images;
		public List<Sprite> sprites;
		public int number;
		public bool IsOmit;

		private List<float> originalX = new List<float>();

		void Awake(){
			// 起動時点の値を保存しておく
			originalX.Clear();
			foreach (Image image in images) {
				originalX.Add(image.rectTransform.anchoredPosition.x);
			}
		}

		public void SetNumber( float _number ){
			SetNumber( Mathf.RoundToInt(_number) );
		}

		/// <summary>
		/// Example with two images and IsOmit set: 7 gives images[0] the 7 sprite and hides
		/// images[1], which got digit 0; 42 shows both. Digits beyond the image count are dropped,
		/// and a value equal to number returns without touching the images.
		/// </summary>
		public void SetNumber( int _number ){
			if (_number < 0) {
				return;
			}
			if( number != _number ){
				number = _number;
				bool isNullOmit = false;
				foreach( Image image in images ){
					int index = _number % 10;
					image.enabled = true;
					if( index == 0 
					   && IsOmit && images.IndexOf(image) == images.Count - 1 ){
						image.enabled = false;
						isNullOmit = true;
					}
					image.sprite = sprites[index];

					_number /= 10;
				}
				if( IsOmit && isNullOmit ){
					images [0].rectTransform.anchoredPosition = 
						new Vector2 (0f, images [0].rectTransform.anchoredPosition.y);
				} else if ( IsOmit && !isNullOmit ) {
					// Positions come from the Awake snapshot, matched to each image by index.
					int counter = 0;
					foreach (Image image in images){
						image.enabled = true;
						image.rectTransform.anchoredPosition = 
							new Vector2 (originalX [counter], images [0].rectTransform.anchoredPosition.y);
						counter++;
					}
				}
			}
		}

	}
}
