/*
 * Ball behaviour for the throw-in. Enabling it sets up the NPC controller, starts its jump ball
 * and attaches the ball to the controller's hand. Its position query returns the state position
 * unchanged.
 */
namespace FB
{
	/// <summary>
	/// 投入のときのボールのふるまい.
	/// </summary>
	public class ManualBallControl : BallBehaviour
	{
		/// <summary>ボールの挙動インスタンス.</summary>
		public override BallBehaviour.ID ballBehavID {
			get {
				return BallBehaviour.ID.MANUAL;
			}
		}

		/// <summary>OnEnable.</summary>
		private void OnEnable()
		{
			// npc コントロール開始: センターサークル囲まれて走る
			gameManager.npcController.SetUp();
			gameManager.npcController.StartJumpball();

			// コントローラーにボールを寄生させる
			gameManager.npcController.AttachToHand(this.transform);
		}

		/// <summary>OnDisable.</summary>
		private void OnDisable()
		{
			// Returns early when the whole object is going inactive, so the ball is reparented
			// under the game manager only when just this component is disabled.
			if (!gameObject.activeInHierarchy) {
				return;
			}

			// プールに戻す
			transform.SetParent(Singleton<GameManager>.Instance.transform);
			transform.localScale = UnityEngine.Vector3.one;
		}

		/// <summary>投入ボールの位置座標取得.</summary>
		/// <returns>ボールの位置座標.</returns>
		/// <param name="_state">ボールの状態.</param>
		/// <param name="time">時間.</param>
		public override UnityEngine.Vector3 GetPosition(BallState _state, float time)
		{
			return _state.position;
		}
	}
}
