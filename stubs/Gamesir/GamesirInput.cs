// Stand-in for the Gamesir gamepad SDK: no Gamesir pad is attached to this machine, so it stays unconnected
// (state 0), its axes read 0 and its buttons up.
namespace Gamesir
{
	public class GamesirInput
	{
		public const string AXIS_X = "AXIS_X", AXIS_Y = "AXIS_Y";
		public const string BTN_A = "BTN_A", BTN_B = "BTN_B", BTN_X = "BTN_X", BTN_Y = "BTN_Y";
		public const string BTN_L1 = "BTN_L1", BTN_L2 = "BTN_L2", BTN_R1 = "BTN_R1", BTN_R2 = "BTN_R2";

		static GamesirInput s_Instance;

		public static GamesirInput Instance()
		{
			return s_Instance ?? (s_Instance = new GamesirInput());
		}

		public void setHiddenConnectIcon(bool hidden) { }
		public void onStart() { }
		public void OnRefreshKeys() { }
		/// <summary>0 while no pad is connected.</summary>
		public int GetGameSirState() { return 0; }
		/// <summary>Looks for a pad to connect; none is found here.</summary>
		public void AutoConnectToGCM() { }
		public float GetAxis(string axis) { return 0f; }
		public bool GetButton(string button) { return false; }
		public void OnDestory() { }
		public void OnQuit() { }
	}
}
