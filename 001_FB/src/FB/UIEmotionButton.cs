/*
 * Swaps an emotion button's sprite and shrinks its label while it is hovered, then restores both
 * afterwards. Awake caches the Image, the child Text and the label's original font size. Reset and
 * OnHover(false) restore those values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    // 초월, 감정버튼
    [RequireComponent(typeof(Image))]
    public class UIEmotionButton : MonoBehaviour
    {
        public Sprite defaultSprite;
        public Sprite onHoverSprite;

        private Image image;
        private Text text;
        
        private int defaultSize;

        private static LuaInterface.LuaFunction m_Hook_Awake = null;

        private static LuaInterface.LuaFunction m_Fix_Awake;
		public void Awake()
        {
		
            if(m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }
			
			if(m_Fix_Awake != null)
			{
				m_Fix_Awake.Call( this );
			}
			image = GetComponent<Image>();
            text = GetComponentInChildren<Text>();
            // This stores the baseline that Reset and OnHover(false) return to. It needs a Text in
            // the children, otherwise this line throws.
            defaultSize = text.fontSize;
        }

        private static LuaInterface.LuaFunction m_Hook_Reset;

		private static LuaInterface.LuaFunction m_Fix_Reset;
		public void Reset()
        {

            if(m_Hook_Reset != null)
            {
                m_Hook_Reset.Call(this);
                return;
            }

			if(m_Fix_Reset != null)
			{
				m_Fix_Reset.Call( this );
			}
            text.fontSize = defaultSize;
            image.sprite = defaultSprite;
        }

        private static LuaInterface.LuaFunction m_Hook_OnHover;

		private static LuaInterface.LuaFunction m_Fix_OnHover;
		public void OnHover(bool active)
        {

            if(m_Hook_OnHover != null)
            {
				object[] param = new object[2];
				param[0] = this;
				param[1] = active;
				
				m_Hook_OnHover.Call(param);
                return;
            }

			if(m_Fix_OnHover != null)
			{
				object[] param = new object[2];
				param[0] = this;
				param[1] = active;
				
				m_Fix_OnHover.Call(param);
			}
			if (active)
            {
				// The new size scales the current size, not the stored default, so repeated true
				// calls compound. For example, 30 becomes 24, then 19 after int truncation.
				text.fontSize = (int)(text.fontSize * 0.8f);
                image.sprite = onHoverSprite;
            }
            else
            {
                text.fontSize = defaultSize;
                image.sprite = defaultSprite;
            }
        }
    }
}
