/*
 * A share popup whose context carries a file name, which Open copies into the window. OnClickClose
 * closes the popup and reports End_Share twice: once through the facade command and once to the
 * Lua Game.EventSendMessage function.
 */
using LuaFramework;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;


	internal class ShareWinContext:WUIContext
	{
		public string fileName;
		public ShareWinContext(string _fileName)
			: base("assets/fblobby/res/prefab/popwin/popwini/ShareWin.prefab",new string[]{"FBGame_Main/POP"})
		{
			fileName = _fileName;
		}
	}

	public class ShareWin:FEWINUIBehaviour
	{
		public GameObject qqBtn;

		public GameObject weiboBtn;

		public GameObject wxBtn;

		public GameObject wxFriendBtn;

		public GameObject yxBtn;

		public GameObject yxFriendBtn;

		private string fileName = string.Empty;
		
		public override void Open()
		{
			base.Open ();
			// The window must be opened with a ShareWinContext. Any other context makes the cast
			// null, and this line then throws.
			fileName = (context as ShareWinContext).fileName;
		}

		public override void Close()
		{
			base.Close ();
		}
		
		public void OnClickQQShare()
		{
		}
		
		public void OnClickWBShare()
		{
		}
		
		public void OnClickWXShare()
		{
			StartCoroutine(Share (102));
		}

		public void OnClickWXFriendShare()
		{
			StartCoroutine(Share (101));
		}
		
		public void OnClickYXShare()
		{
			StartCoroutine(Share (104));
		}

		public void OnClickYXFriendShare()
		{
			StartCoroutine(Share (103));
		}
		
		private IEnumerator Share(int channel)
		{
			yield return new WaitForEndOfFrame();
		}
		
		public bool CheckHasPlatform(int channel)
		{
			return true;
		}
		
		public void OnClickClose()
		{
            FEPOPWINMgr.ClosePOPWIN(context);
				facade.SendMessageCommand("End_Share", false);
				Util.CallMethod("Game","EventSendMessage", "End_Share");
		}
	}
