/*
 * Shows one shared, lazily created modal dialog that can display timed text, an OK prompt, an
 * OK/Cancel prompt or a text input. The static Show methods activate the dialog and run the Begin
 * coroutine on it. Begin sets the mode, fades the dialog in and shows the right buttons. It then
 * polls the shared done flag, which OnOkButton, OnCancelButton, Hide or a timer set. After that it
 * passes the result to any callbacks, fades out and deactivates the object. In every method, a
 * non-null m_Hook_ function replaces the C# body entirely, while a non-null m_Fix_ function runs
 * first and the body still follows.
 */
#pragma warning disable 0414
#pragma warning disable 0219
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace FB
{
public class UIDialog : MonoBehaviour
{
	enum Mode
	{
		TEXT,
		OK,
		OK_CANCEL,
		INPUT,
		
	}
	
	private static UIDialog instance = null;
	public static UIDialog Instance
	{
		get
		{
			// The first access loads the dialog prefab, places it under the first Canvas found and
			// caches its UIDialog. Later accesses reuse that cached component.
			if( instance == null )
			{
				GameObject prefab = AssetBundleLoader.LoadPrefab("Assets/FBGame/Res/UIResources/Prefabs/Dialog.prefab");
				GameObject obj = prefab.Instantiate();
				var canvas = FindObjectOfType<Canvas>();
				// With no Canvas in the scene, the new object stays at the scene root.
				if (canvas) obj.transform.SetParent(canvas.transform, false);
				obj.transform.SetAsLastSibling();
				// The dialog starts inactive. Callers activate it before starting Begin because
				// Unity cannot start a coroutine on an inactive GameObject.
				obj.SetActive(false);
				instance = obj.GetComponent<UIDialog>();
			}
			
			return instance;
		}
	}
	
	[SerializeField]
	public Text text;
	
	[SerializeField]
	public GameObject buttonRoot;
	
	[SerializeField]
	public Button okButton;
	
	[SerializeField]
	public Button cancelButton;
	
	[SerializeField]
	public InputField inputField;
	
	/// <summary>
	/// The default runs alpha from 0 to 1 over 0.2 seconds. The time of the last key sets how long
	/// PlayAlphaCurve runs.
	/// </summary>
	[SerializeField]
	private AnimationCurve enableAlphaCurve = AnimationCurve.Linear(0,0,.2f,1);

	[SerializeField]
	private AnimationCurve disableAlphaCurve = AnimationCurve.Linear(0,1,.2f,0);
	
	/// <summary>
	/// The fields mode, done and ok belong to the single instance, so starting a second Begin
	/// overwrites the values the first one is waiting on.
	/// </summary>
	private Mode mode;
	
	private bool done;
	
	private bool ok;
	
	private static LuaInterface.LuaFunction m_Hook_FixedUpdate;

	private static LuaInterface.LuaFunction m_Fix_FixedUpdate;
	private void FixedUpdate(  )
	{
		if(m_Hook_FixedUpdate != null)
		{
			m_Hook_FixedUpdate.Call( this );
			return;
		}
		
		if(m_Fix_FixedUpdate != null)
		{
			m_Fix_FixedUpdate.Call( this );
		}
		// This repeats every physics step so the dialog stays drawn in front of siblings added
		// after it.
		transform.SetAsLastSibling();
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_Begin;

	private static LuaInterface.LuaFunction m_Fix_Begin;
	/// <summary>
	/// This is the coroutine behind every dialog. It returns only after done is set, delivers ok
	/// and the input text, then fades out and deactivates the object.
	/// </summary>
	private System.Collections.IEnumerator Begin( UIDialog.Mode _mode, string _text, float duration, System.Action<bool> _ok, System.Action<string> _inputText ) 
	{

		if(m_Hook_Begin != null)
		{
			object[] param = new object[6];
			param[0] = this;
			param[1] = _mode;
			param[2] = _text;
			param[3] = duration;
			param[4] = _ok;
			param[5] = _inputText;
			
			m_Hook_Begin.Call(param);
			// When the hook replaces the body, the dialog does not fade or deactivate by itself.
			yield break;
		}

		
		if(m_Fix_Begin != null)
		{
			object[] param = new object[6];
			param[0] = this;
			param[1] = _mode;
			param[2] = _text;
			param[3] = duration;
			param[4] = _ok;
			param[5] = _inputText;
			
			m_Fix_Begin.Call(param);
			
		}
		mode = _mode;
		text.text = _text;
		done = false;
		ok = false;
		// The fade-in is not awaited, so a timed TEXT wait counts from the same frame the fade
		// starts.
		StartCoroutine(PlayAlphaCurve(enableAlphaCurve));
		switch( mode )
		{
			case Mode.TEXT:
		{
		
			// 버튼 비활성
			buttonRoot.SetActive(false);
			
			// 시간만큼 기다림
			if( duration > 0 )
				{
				// For example, Show("x") passes 2, so the text stays up about 2 seconds and then
				// fades out over 0.2 seconds. A duration of 0 or less waits for Hide instead.
				yield return new WaitForSeconds(duration);
				}
			// 완료될때까지
			else while(!done) 
				yield return null;
			// If another Begin changed the mode during the wait, this run stops without callbacks
			// or a fade-out and leaves the dialog to the newer run.
			if( mode != Mode.TEXT )
				yield break;
			// Setting done lets the shared wait below pass straight through. A timed TEXT wait is
			// not shortened by Hide.
			done = true;
		}
			break;
			case Mode.OK:
		{
		
			// 버튼 활성
			buttonRoot.SetActive(true);
			
			// 버튼UI 설정
			inputField.gameObject.SetActive(false);
			okButton.gameObject.SetActive(true);
			cancelButton.gameObject.SetActive(false);
		}
			break;
			case Mode.OK_CANCEL:
		{
		
			// 버튼 활성
			buttonRoot.SetActive(true);
			
			// 버튼UI 설정
			inputField.gameObject.SetActive(false);
			okButton.gameObject.SetActive(true);
			cancelButton.gameObject.SetActive(true);
		}
			break;
			case Mode.INPUT:
		{
		
			// 버튼 활성
			buttonRoot.SetActive(true);
			
			// 버튼UI 설정
			inputField.gameObject.SetActive(true);
			okButton.gameObject.SetActive(true);
			cancelButton.gameObject.SetActive(false);
		}
			break;
		}
		
		// 완료될 때까지
		while(!done) 
			yield return null;
		
		// 결과 전달
		if( _ok != null )
			_ok(ok);
		// This reads the field's current text in any mode, not only INPUT.
		if( _inputText != null )
			_inputText(inputField.text);
		
		// 오브젝트 비활성
		yield return StartCoroutine(PlayAlphaCurve(disableAlphaCurve));
		// The object is deactivated only after the fade-out finishes, so the next Show can
		// activate it again.
		gameObject.SetActive(false);
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_PlayAlphaCurve;

	private static LuaInterface.LuaFunction m_Fix_PlayAlphaCurve;
	/// <summary>
	/// The curve needs at least one key and the object needs a CanvasGroup, because both are read
	/// without checks.
	/// </summary>
	private System.Collections.IEnumerator PlayAlphaCurve( UnityEngine.AnimationCurve curve ) 
	{

		if(m_Hook_PlayAlphaCurve != null)
		{
			object[] param = new object[2];
			param[0] = this;
			param[1] = curve;
			
			m_Hook_PlayAlphaCurve.Call(param);
			yield break;
		}

		
		if(m_Fix_PlayAlphaCurve != null)
		{
			object[] param = new object[2];
			param[0] = this;
			param[1] = curve;
			
			m_Fix_PlayAlphaCurve.Call(param);
			
		}
		float time = 0;
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		// Time advances by frame deltas, so the loop can stop short of the curve's end. With a
		// 0.2-second curve at 60 fps it runs about 13 frames.
		while (time <= curve[curve.length-1].time) 
		{
			canvasGroup.alpha = curve.Evaluate(time);
			yield return null;
			time += Time.deltaTime;
		}
		// Setting the end value explicitly makes the final alpha exactly match the curve's end,
		// whatever the frame timing.
		canvasGroup.alpha = curve.Evaluate(curve[curve.length-1].time);
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_OnOkButton;

	private static LuaInterface.LuaFunction m_Fix_OnOkButton;
	public void OnOkButton() 
	{

		if(m_Hook_OnOkButton != null)
		{
			m_Hook_OnOkButton.Call( this );
			return;
		}

		
		if(m_Fix_OnOkButton != null)
		{
			m_Fix_OnOkButton.Call( this );
		}
		// These two flags end Begin's wait and make it report true.
		done = true;
	    ok = true;
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_OnCancelButton;

	private static LuaInterface.LuaFunction m_Fix_OnCancelButton;
	public void OnCancelButton() 
	{

		if(m_Hook_OnCancelButton != null)
		{
			m_Hook_OnCancelButton.Call( this );
			return;
		}

		
		if(m_Fix_OnCancelButton != null)
		{
			m_Fix_OnCancelButton.Call( this );
		}
		// Cancel ends the wait and reports false. Hide also leaves ok false.
		done = true;
	    ok = false;
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_Hide;

	private static LuaInterface.LuaFunction m_Fix_Hide;
	public static void Hide(  ) 
	{

		if(m_Hook_Hide != null)
		{
			m_Hook_Hide.Call(  );
			return;
		}

		
		if(m_Fix_Hide != null)
		{
			m_Fix_Hide.Call(  );
		}
		// Reading the field instead of Instance means Hide never creates the dialog.
		var dlg = instance;
		if (dlg != null)
			dlg.done = true;
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_Show;

	private static LuaInterface.LuaFunction m_Fix_Show;
	public static void Show( string text ) 
	{

		if(m_Hook_Show != null)
		{
			object[] param = new object[1];
			param[0] = text;
			
			m_Hook_Show.Call(param);
			return;
		}

		
		if(m_Fix_Show != null)
		{
			object[] param = new object[1];
			param[0] = text;
			
			m_Fix_Show.Call(param);
			
		}
		var dlg = Instance;
		dlg.gameObject.SetActive(true);
		// The callbacks are null here, so the caller learns no result.
		dlg.StartCoroutine(dlg.Begin(Mode.TEXT, text, 2f, null, null));
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_Show_1;

	private static LuaInterface.LuaFunction m_Fix_Show_1;
	public static void Show( string text, float duration ) 
	{

		if(m_Hook_Show_1 != null)
		{
			object[] param = new object[2];
			param[0] = text;
			param[1] = duration;
			
			m_Hook_Show_1.Call(param);
			return;
		}

		
		if(m_Fix_Show_1 != null)
		{
			object[] param = new object[2];
			param[0] = text;
			param[1] = duration;
			
			m_Fix_Show_1.Call(param);
			
		}
		var dlg = Instance;
		dlg.gameObject.SetActive(true);
		// A duration of 0 or less keeps the text up until Hide is called.
		dlg.StartCoroutine(dlg.Begin(Mode.TEXT, text, duration, null, null));
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_ShowOk;

	private static LuaInterface.LuaFunction m_Fix_ShowOk;
	public static void ShowOk( string text ) 
	{

		if(m_Hook_ShowOk != null)
		{
			object[] param = new object[1];
			param[0] = text;
			
			m_Hook_ShowOk.Call(param);
			return;
		}

		
		if(m_Fix_ShowOk != null)
		{
			object[] param = new object[1];
			param[0] = text;
			
			m_Fix_ShowOk.Call(param);
			
		}
		var dlg = Instance;
		// Only this entry point guards against a missing dialog.
		if (dlg == null)
		{
			return;
		}
		dlg.gameObject.SetActive(true);
		dlg.StartCoroutine(dlg.Begin(Mode.OK, text, 2f, null, null));
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_ShowOkCancel;

	private static LuaInterface.LuaFunction m_Fix_ShowOkCancel;
	public static void ShowOkCancel( string text ) 
	{

		if(m_Hook_ShowOkCancel != null)
		{
			object[] param = new object[1];
			param[0] = text;
			
			m_Hook_ShowOkCancel.Call(param);
			return;
		}

		
		if(m_Fix_ShowOkCancel != null)
		{
			object[] param = new object[1];
			param[0] = text;
			
			m_Fix_ShowOkCancel.Call(param);
			
		}
		var dlg = Instance;
		dlg.gameObject.SetActive(true);
		// The 2-second duration is unused outside TEXT mode, and the OK/Cancel choice is discarded
		// because no callback is passed.
		dlg.StartCoroutine(dlg.Begin(Mode.OK_CANCEL, text, 2f, null, null));
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_ShowInput;

	private static LuaInterface.LuaFunction m_Fix_ShowInput;
	public static void ShowInput( string text ) 
	{

		if(m_Hook_ShowInput != null)
		{
			object[] param = new object[1];
			param[0] = text;
			
			m_Hook_ShowInput.Call(param);
			return;
		}

		
		if(m_Fix_ShowInput != null)
		{
			object[] param = new object[1];
			param[0] = text;
			
			m_Fix_ShowInput.Call(param);
			
		}
		var dlg = Instance;
		dlg.gameObject.SetActive(true);
		dlg.StartCoroutine(dlg.Begin(Mode.INPUT, text, 2f, null, null));
	

		
	}

	private static LuaInterface.LuaFunction m_Hook_ShowInputAndWait;

	private static LuaInterface.LuaFunction m_Fix_ShowInputAndWait;
	public static System.Collections.IEnumerator ShowInputAndWait( string text, System.Action<string> _inputText )
	{

		if(m_Hook_ShowInputAndWait != null)
		{
			object[] param = new object[2];
			param[0] = text;
			param[1] = _inputText;
			// The hook's first return value is used as the enumerator. If it is not one, the
			// caller gets null.
			return m_Hook_ShowInputAndWait.Call(param)[0] as System.Collections.IEnumerator;
		}
		
		if(m_Fix_ShowInputAndWait != null)
		{
			object[] param = new object[2];
			param[0] = text;
			param[1] = _inputText;
			
			m_Fix_ShowInputAndWait.Call(param);
			
		}
		var dlg = Instance;
		dlg.gameObject.SetActive(true);
		// This returns the coroutine without starting it. The caller must yield it or start it, or
		// the text and buttons are never set up.
		return dlg.Begin(Mode.INPUT, text, 2f, null, _inputText);
	

		
	}
}
}
