/*
 * Extension helpers that sort a character's behaviour ID into a broader action category and answer
 * questions about that category. GetActionType is the one mapping table. IsAction, isAction and
 * both IsShootAction overloads all go through it, so changing a case there changes every check
 * built on it. isAction lets a state's explicit actiontype override the category its behaviour
 * implies. isMoveBehaviour is a separate hand-kept list of behaviours whose motion updates the
 * character's position.
 */
using UnityEngine;

namespace FB
{
public static class CharacterBehaviourEx
{
    /// <summary>
    /// Takes the category from the ID alone, with no state override. For example, Drivein maps to
    /// Penetration, so Drivein.IsAction(Penetration) is true and Drivein.IsAction(Dribble) is
    /// false.
    /// </summary>
    public static bool IsAction( this CharacterBehaviour.ID id, CharacterState.ActionType actionType ) 
    {
        return GetActionType( id ) == actionType;
    }
    
    // キャラクター位置を更新するモーション
    public static bool isMoveBehaviour( this CharacterState state )
    {
        // This list is kept apart from GetActionType and spans several categories (Dribble,
        // Defence, Steal, Pass). It also leaves out members of those same categories, such as Keep
        // and Pivot, so a behaviour added to a category counts as moving only if it is also added
        // here.
        return state.behaviour == CharacterBehaviour.ID.CharacterMove || // キャラクタームーブ
            state.behaviour == CharacterBehaviour.ID.Dribble || // ドリブル
            state.behaviour == CharacterBehaviour.ID.AutoDefstance || // オートディフェンス	
            state.behaviour == CharacterBehaviour.ID.Defstance || // ディフェンス
            state.behaviour == CharacterBehaviour.ID.DefenseSteal || // ディフェンスハンド
            state.behaviour == CharacterBehaviour.ID.DefstanceEx || // スペシャルディフェンス
            state.behaviour == CharacterBehaviour.ID.Postup || // ポストアップ
            state.behaviour == CharacterBehaviour.ID.Boxout || // ボックスアウト
            state.behaviour == CharacterBehaviour.ID.Pass || // パス
            state.behaviour == CharacterBehaviour.ID.Receive || // レシーブ
            state.behaviour == CharacterBehaviour.ID.Stepback; // ステップバック
    }

        /// <summary>
        /// Checks a state's category, letting an explicit actiontype win over the one derived from
        /// the behaviour.
        /// </summary>
        public static bool isAction( this CharacterState characterState, CharacterState.ActionType actionType )
        {
            // Any actiontype other than Default is an override, and the behaviour is then ignored.
            // For example, a state with behaviour Dribble but actiontype Pass answers true for
            // Pass and false for Dribble.
            if ( characterState.actiontype != CharacterState.ActionType.Default ) 
            {
                return actionType == characterState.actiontype;
            }
        
            // The category comes from the behaviour only when no override is set, so asking for
            // Default here is true exactly when the behaviour maps to Default.
            var behaviourId = characterState.behaviour;
            return GetActionType( behaviourId ) == actionType;
        }

    /// <summary>
    /// Maps each behaviour ID to its action category by grouping case labels. Any ID not listed
    /// falls to the default branch and gets Default, so a new behaviour must be added to a group to
    /// count as any action at all.
    /// </summary>
    public static CharacterState.ActionType GetActionType( this CharacterBehaviour.ID id )
	{
        switch( id )
        {
        default: return CharacterState.ActionType.Default;

    	// None and ResultMove are listed by name but return the same Default as the default
    	// branch.
    	case CharacterBehaviour.ID.None           : // システム予約は、未設定
        case CharacterBehaviour.ID.ResultMove     : // 未定義
            return CharacterState.ActionType.Default;

    	// This group covers holding and moving with the ball, including Keep, Pivot and the diving
    	// catches, not only dribbling.
    	case CharacterBehaviour.ID.Keep             : // キープ
    	case CharacterBehaviour.ID.CharacterMove    : // キャラクタームーブ
        case CharacterBehaviour.ID.Dribble          : // ドリブル
        case CharacterBehaviour.ID.Pivot            : // ピボット
    	case CharacterBehaviour.ID.Postup           : // ポストアップ
    	case CharacterBehaviour.ID.Faceup           : // フェースアップ
    	case CharacterBehaviour.ID.Spinmove         : // スピンムーブ
    	case CharacterBehaviour.ID.Divingcatch      : // ダイビングキャッチ
        case CharacterBehaviour.ID.DivingSmash      : // ドドコ
    		return CharacterState.ActionType.Dribble;

        // Penetration groups drives along with their fakes and turns; IsShootAction treats all of
        // them as non-shots.
        case CharacterBehaviour.ID.Drivein                  : // ドライブイン
    	case CharacterBehaviour.ID.Postspin                 : // ポストスピン
        case CharacterBehaviour.ID.ReturnDrive              : // リターンドライブ
        case CharacterBehaviour.ID.FeverBulldozerMoving     : // フィーバー[足りない戦力を筋肉と怪力でカバー]ブルドーザー
        case CharacterBehaviour.ID.Crossover                : // クロスオーバー
        case CharacterBehaviour.ID.CrossoverBack            : // クロスオーバー・バック
        case CharacterBehaviour.ID.DriveinFakeBack          : // ドライブインフェイク・バック
        case CharacterBehaviour.ID.BackRollTurn             : // バック・ロールターン
        case CharacterBehaviour.ID.FeverSpinMove            : // バック・スピンムーブ
        case CharacterBehaviour.ID.FeverDash                : // ダッシュ
        case CharacterBehaviour.ID.FeverNewbieDrivein       : // 新米サドンフィーバー専用 ドライブイン
            return CharacterState.ActionType.Penetration;

        // Both rebound behaviours share one category, so a rebound check cannot tell a power
        // rebound from a plain one.
        case CharacterBehaviour.ID.Rebound      : // リバウンド
        case CharacterBehaviour.ID.PowerRebound : // パワーリバウンド
            return CharacterState.ActionType.Rebound;

    	// Block groups the blocking behaviours, including BlockAndCatch; none of them count as
    	// shots.
    	case CharacterBehaviour.ID.ShotBlock      : // シュートブロック
    	case CharacterBehaviour.ID.FastBlock      : // ファーストブロック
    	case CharacterBehaviour.ID.BlockAndCatch  : // ブロック&キャッチ
    	case CharacterBehaviour.ID.SideBlock      : // サイドブロック
    	case CharacterBehaviour.ID.FeverVolleyballBlocking  : // フィーバー "スパイク合戦！弾き出した時の効果"
            return CharacterState.ActionType.Block;

    	// CrowdControl covers knocked-down and stunned states.
    	case CharacterBehaviour.ID.Falldown    : // フォールダウン
        case CharacterBehaviour.ID.FalldownAir : // フォールダウン・AIR
    	case CharacterBehaviour.ID.Fallback    : // フォールバック
        case CharacterBehaviour.ID.Stun        : // スタン
            return CharacterState.ActionType.CrowdControl;

    	// Pass-type behaviours. AlleyoopPass is not in this group; it sits among the jump shots
    	// below, so it counts as a shot and not a pass.
    	case CharacterBehaviour.ID.Pass                : // パス
    	case CharacterBehaviour.ID.Receive             : // レシーブ
        case CharacterBehaviour.ID.ReceiveAndRun       : // レシーブ・ラン
    	case CharacterBehaviour.ID.DirectPass          : // スルーパス
        case CharacterBehaviour.ID.LayupFakePass       : // レイアップフェイクパス
        case CharacterBehaviour.ID.JumpShotFakePass    : // ジャンプショットフェイクパス
        case CharacterBehaviour.ID.BaseballPass     : // スーパーボール息子専用パス
        case CharacterBehaviour.ID.KillerPass       : // キラーパス
            return CharacterState.ActionType.Pass;

    	// OffenceScreen maps to Defence along with the defensive stances.
    	case CharacterBehaviour.ID.Boxout          : // ボックスアウト
        case CharacterBehaviour.ID.Defstance       : // ディフェンス
        case CharacterBehaviour.ID.OffenceScreen   : // オフェンススクリーン
        case CharacterBehaviour.ID.DefstanceEx     : // スペシャルディフェンス
        case CharacterBehaviour.ID.AutoDefstance   : // オートディフェンス
            return CharacterState.ActionType.Defence;

    	// Every case down to FailedShoot maps to Jumpshot, including AlleyoopPass and FailedShoot,
    	// so IsShootAction returns true for each of them.
    	case CharacterBehaviour.ID.Shoot          : // ショット
    	case CharacterBehaviour.ID.MikanDrill     : // ミカンドリル
    	case CharacterBehaviour.ID.Floater        : // フローター
    	case CharacterBehaviour.ID.DriveinJumpShot: // ドラインジャンプショット
        case CharacterBehaviour.ID.JumpShotQuick  : // クイックジャンプショット
        case CharacterBehaviour.ID.JumpShotSide   : // サイドジャンプショット
        case CharacterBehaviour.ID.DriveinFakeJumpShot  : // ドラインフェイクジャンプショット
        case CharacterBehaviour.ID.BackstepJumpShot     : // バックステップジャンプショット
        case CharacterBehaviour.ID.ThreePointFreeThrow  : // ３ポイントフリースロー
        case CharacterBehaviour.ID.Fadeaway             : // フェードアウェイ
        case CharacterBehaviour.ID.ThreePointFadeaway   : // スリーポイントフェードアウェイ
        case CharacterBehaviour.ID.BackstepFastFadeaway : // フェードアウェイ(ファストリリース)
        case CharacterBehaviour.ID.FeverWelcomeToFeverCity : // Welcome To Fever City
        case CharacterBehaviour.ID.FeverManualThreepointshot: // マニュアル3ptシュート
        case CharacterBehaviour.ID.FeverFailedFadeaway  : // エアボール専用
        case CharacterBehaviour.ID.FocusThreepointShot : // 3ptセンスアップ型限定
        case CharacterBehaviour.ID.FeverNewbieJumpShot : // 新米サドンフィーバー専用 ジャンプショット
        case CharacterBehaviour.ID.FeverChargeShot : // 突進ボタン専用 ジャンプショット
        case CharacterBehaviour.ID.DoubleClutchJumpshot : // フィーバー2２ 匠常時発動により、メルメルの体力が0になってもダブクラ成功率が常時適応
        case CharacterBehaviour.ID.FeverClairvoyanceShot : // キャラネーム　お空の上から
        case CharacterBehaviour.ID.Tenacity : // 執念の三連星 ゆずスキル
        case CharacterBehaviour.ID.AlleyoopPass : // フィーバー 4 アリウープパス。「ジャンプショット」のみ発動
        case CharacterBehaviour.ID.FailedShoot : // フォロイダ
            return CharacterState.ActionType.Jumpshot;

        // Postupshot is a separate category from Jumpshot, so IsAction(Jumpshot) is false for
        // these, though IsShootAction counts both.
        case CharacterBehaviour.ID.PostupFadeaway   : // ポストアップ・フェードアウェイ
        case CharacterBehaviour.ID.HookShot         : // フック・シュート
        case CharacterBehaviour.ID.SkyHookShot		: // スカイフックショット(鳩スリラ)

            return CharacterState.ActionType.Postupshot;

        // DefenseSteal maps to Steal, and it is also on the isMoveBehaviour list.
        case CharacterBehaviour.ID.Steal             : // スティール	
        case CharacterBehaviour.ID.StealAndCatch     : // スティール・キャッチ
        case CharacterBehaviour.ID.DefenseSteal      : // ディフェンスハンド	
        case CharacterBehaviour.ID.MoveSteal         : // ムーブスティル
            return CharacterState.ActionType.Steal;

        case CharacterBehaviour.ID.AutoIntercept  : // オートインターセプト	
    	case CharacterBehaviour.ID.Intercept      : // インターセプト
        case CharacterBehaviour.ID.FeverInterceptCatch : // フィーバー[キタコレ[キズナ力]]。インターセプトキャッチ発生
            return CharacterState.ActionType.Intercept;

    	// FeverTabDunk maps to Dunk, as its comment notes, so dunk checks such as the ceremony
    	// voice choice in CharacterSound include it.
    	case CharacterBehaviour.ID.Dunk				: // ダンク
        case CharacterBehaviour.ID.AlleyoopDunk		: // アリウープ
        case CharacterBehaviour.ID.TabDunk			: // タブダンク
        case CharacterBehaviour.ID.OnemanAlleyoop   : // アリウープワンマン
        case CharacterBehaviour.ID.UnderBasketDunk  : // アンダーバスケットダンク
        case CharacterBehaviour.ID.OverdribbleAndDunk : // オーバードリブルダンク
        case CharacterBehaviour.ID.FeverBulldozerDunk : // フィーバー[足りない戦力を筋肉と怪力でカバー]ブルドーザーダンク
        case CharacterBehaviour.ID.FeverWizSpecialDunk : // フィーバーWizSpちっぷあうと
        case CharacterBehaviour.ID.FeverForceAlleyoopDunk : // アリーナ大統領＆食虫植物ガールフィーバーアリウープダンク
        case CharacterBehaviour.ID.FeverNewbieDunk : // 新米サドンフィーバー専用 ダンク
        case CharacterBehaviour.ID.FeverTabDunk : // タブダンクはアクションタイプ対策としてダンクにして、ジャンプを作成してフィーバーの対象にする
            return CharacterState.ActionType.Dunk;

        // Layup includes tip-ins and double clutches; DoubleClutchJumpshot, by contrast, is a
        // Jumpshot.
        case CharacterBehaviour.ID.Layup          : // レイアップ	
        case CharacterBehaviour.ID.TipIn          : // ティップイン
        case CharacterBehaviour.ID.DoubleClutch   : // ダブルクラッチ
        case CharacterBehaviour.ID.DriveinLayup   : // ドライブインレイアップ
        case CharacterBehaviour.ID.FeverDreamShakelayup   : // 金ブロック
        case CharacterBehaviour.ID.FeverDoubleClutch   : // 金ブロックフィーバー
        case CharacterBehaviour.ID.FeverAceSelection   : // エースセレクション
        case CharacterBehaviour.ID.FeverTurnLayup : // フィーバーターンレイアップ
            return CharacterState.ActionType.Layup;

        // ChipOut is a category of its own and is not a shot for IsShootAction.
        case CharacterBehaviour.ID.Chipout          : // チップアウト
        case CharacterBehaviour.ID.FeverChipout		: // フィーバーチップアウト専用
            return CharacterState.ActionType.ChipOut;
        }
	}
    /// <summary>
    /// Composes the two steps: ID to category, then a test on the category. For example, Layup
    /// gives Layup and then true; Rebound gives Rebound and then false.
    /// </summary>
    public static bool IsShootAction( this CharacterBehaviour.ID id )
    {
       return IsShootAction( GetActionType( id ) );
    }
    /// <summary>
    /// Only the four scoring categories count. Every other category, including Default, Block,
    /// Penetration and ChipOut, falls through to false.
    /// </summary>
    public static bool IsShootAction( CharacterState.ActionType actionType )
    {
        switch( actionType ) 
        {
        case CharacterState.ActionType.Dunk:
        case CharacterState.ActionType.Jumpshot:
        case CharacterState.ActionType.Postupshot:
        case CharacterState.ActionType.Layup:
            return true;
        }
        return false;
    }
}
}
