using UnityEngine;

public class NativeUtility : MonoBehaviour {

	public static NativeUtility instance_ = null;
	/// <summary>
	/// The first access finds or adds an AndroidUtility component and calls Initialize on it once.
	/// </summary>
	public static NativeUtility instance{
		get{
			// アプリで他のインスタンスがないのでget()にしてlazyなアクセスにしておく
			if( instance_ == null ){
				instance_ = (NativeUtility)GameObject.FindObjectOfType(typeof(AndroidUtility));
				if( instance_ == null ){
					GameObject obj = new GameObject("NativeUtility");
					instance_ = (NativeUtility)obj.AddComponent( typeof(AndroidUtility));
				}
				if( instance_ != null ){
					instance_.Initialize();
				}
			}
			return instance_;
		}
	}

	/// <summary>
	/// バイブレーションオプションの状態を返す
	/// </summary>
	/// <value><c>true</c> if enable vibrate; otherwise, <c>false</c>.</value>
	public bool enableVibrate{
		get{
			// Reads the global setting on every call; nothing is cached here.
			return GlobalConfigureManager.OPEN_VIBRATION;
		}
	}

	/// <summary>
	/// Empty here, as is Vibrate; only overrides do anything.
	/// </summary>
	public virtual void Initialize(){
	}

	/// <summary>
	/// Vibrate.
		/// intensity 1 一回バイブ
		/// intensity 2 長振動
		/// intensity 3 短振動
	/// </summary>
	/// <param name="intensity">Intensity.</param>
	/// <summary>Vibration strengths the game asks for (Tap is the lightest).</summary>
	public static class InputDeviceManager
	{
		public enum VibrateType { Tap }
	}

	public virtual void Vibrate(int intensity){
	}
}
