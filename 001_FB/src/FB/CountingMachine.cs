namespace FB
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Counting machine. 画面左下に表示されている、 ボールの受け渡し回数を数える処理.
	/// </summary>
	public class CountingMachine : MonoBehaviour
	{
		/// <summary>ボールの受け渡し回数をカウントするプロパティ.</summary>
		public uint count {
			get {
				return _count;
			}
		}

		/// <summary>かわされてもカウントしない時間のプロパティ.</summary>
		public float fakePenalty {
			get {
				return _fakePenalty;
			}
		}

		/// <summary>シングルトンのボールインスタンス.</summary>
		private Ball ball {
			get {
				return Singleton<Ball>.Instance;
			}
		}

		private uint _count = 0;

		private float _fakePenalty;

		private Character prevOwner = null; // 前回のオーナー(Prev To Current Owner Changed 時に保存)

		private List<CharacterBehaviour.ID> cancelableList;	// キャンセルすると交代しないスキル

		/// <summary>
		/// サービスインスタンスの初期化.
		/// </summary>
		private void Awake()
		{
			// The shot-fake penalty is read once from global table row 0 and never changes while
			// this component lives.
			GlobalTable.Row rowGlobal = GlobalTable.GetAt(0);
			_fakePenalty = rowGlobal.shootfakePenalty;

			// Skill ids from the table are cast straight to CharacterBehaviour.ID, so the table's
			// ids must match the enum's values.
			cancelableList = new List<CharacterBehaviour.ID>();
			List<SkillCommonTable.Row> skillList = SkillCommonTable.FindAll_cancelable(true);
			for(int i=0; i<skillList.Count; i++) {
				cancelableList.Add( (CharacterBehaviour.ID)skillList[i].skill_id );
			}
		}

		/// <summary>
		/// ボールの状態が変化したイベント.
		/// Prev To Current Owner Changed.
		/// </summary>
		/// <param name="ballState">ボールの状態.</param>
		public void OnBallStateChanged( BallState ballState )
		{
			Character currOwner = Character.GetByID( ballState.charID );
			switch( ballState.behaviour )
			{
				case BallBehaviour.ID.MANUAL:
				case BallBehaviour.ID.PHYSICS: // 弾かれ, かわされ, 横パス（ボールは自コマンドに無いけど運べないので, 変えてしまう）
				case BallBehaviour.ID.SHOOT:
				case BallBehaviour.ID.PASS:   
					SetOwnerPrevToCurr( currOwner );
					break;
				case BallBehaviour.ID.OWNED:  // カットされて自分のボールになっている
					// OWNED resets the count only when no owner is recorded yet or the owner
					// changed; the same character taking the ball back keeps the current count.
					if( prevOwner == null || prevOwner != currOwner ) // 同一キャラクタはコレクト
						SetOwnerPrevToCurr( currOwner ); 
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Prev To Current Owner Changed の領域のみを置き換える.
		/// </summary>
		/// <param name="currOwner">現在の持ち主.</param>
		private void SetOwnerPrevToCurr( Character currOwner )
		{
			// Every accepted owner change zeroes the count and makes the new owner the one later
			// OWNED states are compared against.
			_count = 0;
			prevOwner = currOwner; // 動作メモリなので、変えちゃう, OwnerChanged では、 PrevOwner を Curr にシフトしたのと、同意	
		}

		/// <summary>
		/// 行動失敗などにより、カウントアップをしたいときに呼ぶ.
		/// </summary>
		public void CountOff()
		{
			// With no owner there is no one to credit, so nothing is counted.
			if (ball.owner == null) { // 割り込み発生時
				return;
			}

			// ドリブルを直前にしていないのにカウントアップしたいときカウントアップしない
			Dribble dribble = ball.owner.skill.GetFBBehaviour<Dribble>();
			// Only an owner whose Dribble behaviour has not dribbled is skipped; an owner without
			// a Dribble behaviour still counts.
			if ((dribble != null) && !dribble.dribbled) {
				return;
			}

			_count++;
		}

		/// <summary>
		/// 意図的にキャンセルされたとき、カウントを一つ戻す.
		/// シュート・ダッシュ・キック・切り返し・バックダッシュ・ドリブル
		/// ディフェンス・ドライブ・ブロック・スティール・インターセプト・アイコンタクト
		/// </summary>
		/// <param name="charBehavID">キャラクターの行動.</param>
		public void CheckCancelable( CharacterBehaviour.ID charBehavID )
		{
			bool isCancelable = false;

			for(int i=0; i<cancelableList.Count; i++) {
				if( cancelableList[i] == charBehavID ) {
					isCancelable = true;
					break;
				}
			}
			
			// Behaviours not in the cancelable list leave the count unchanged; a listed one lowers
			// it by one on every call while it is above zero.
			if( isCancelable == true && _count > 0 ) {
				_count--;
			}
		}
	}
}
