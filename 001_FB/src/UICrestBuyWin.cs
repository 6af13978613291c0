/*
 * A crest purchase popup whose content is drawn by Lua. Awake caches the LuaTarget, and Open
 * passes the context's paras object to the Lua ShowBuyInfo method. The open and close animations
 * run the base animation first and then restart this window's two tweens.
 */
using UnityEngine;
using UnityEngine.UI;

	public class UICrestBuyWinContext:WUIContext
	{
		public object paras;

		public UICrestBuyWinContext()
			: base("assets/fblobby/res/prefab/popwin/popwini/UICrestBuyWin.prefab",new string[]{"FBGame_Main/POP"})
		{
		}

		public UICrestBuyWinContext(object _paras)
			: base("assets/fblobby/res/prefab/popwin/popwini/UICrestBuyWin.prefab",new string[]{"FBGame_Main/POP"})
		{
			paras = _paras;
		}
	}

	public class UICrestBuyWin:FEWINUIBehaviour
	{
		private LuaTarget luaTarget;
		private UICrestBuyWinContext wContext;
		
		public UICrestBuyWin()
		{
			
		}

		private void Awake()
		{
			luaTarget = gameObject.GetComponent<LuaTarget>();
		}
		
		public override void Open()
		{
			base.Open();
			wContext = context as UICrestBuyWinContext;
			// The parameterless context leaves paras null, and that null is passed on to Lua as it
			// is.
			luaTarget.InvokeLuaMethod("ShowBuyInfo", wContext.paras);
		}

		public override void PlayOpenAni()
		{
			base.PlayOpenAni();
            CommonFunc.HOTweenRestartById("BuyCrestWinColIn", null);
            CommonFunc.HOTweenRestartById("BuyCrestWinIn", null);
		}
		
		public override void PlayCloseAni()
		{
			base.PlayCloseAni();
            CommonFunc.HOTweenRestartById("BuyCrestWinColOut", null);
            CommonFunc.HOTweenRestartById("BuyCrestWinOut", null);
		}
	}
