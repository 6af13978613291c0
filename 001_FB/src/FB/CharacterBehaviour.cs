/*
 * Provides the abstract base for a character's per-action behaviours in a basketball match, as a
 * Unity component that lives under a GameObject carrying a Character. ProcessBehaviour dispatches
 * each call to ProcessSingleBehaviour or ProcessMultiBehaviour depending on the game mode. Many
 * helpers reach game state, input, tables and animations through the parent Character and the
 * Ball, Stage and GameManager singletons. Initialize needs to run before IsWithinCorrectArea or
 * fsmCollider are useful, because it loads the area preset for charBehavID and builds the
 * collider. Many methods first consult two static Lua functions: an m_Hook_ one that, when set,
 * replaces the whole method, and an m_Fix_ one that runs before the normal body. Ceremony,
 * OnAnimEnd, DefaultAnimEnd and OnActionFail pick the next behaviour through
 * skill.ProcessFBTransition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using System.ComponentModel;
using System.Globalization;
using Config;

namespace FB {
	/// <summary>
	/// Serialized through protobuf-net under this contract name. Instances find their Character
	/// through transform.parent on every access, so a behaviour component has to sit as a child of
	/// the Character's GameObject.
	/// </summary>
	[ProtoContract(Name="CharacterBehaviour")]
	[Serializable]
	public abstract class CharacterBehaviour : MonoBehaviour, IExtensible, INotifyPropertyChanged {
		/// <summary>
		/// A set m_Hook_ProcessBehaviour takes over completely and skips the mode dispatch.
		/// Otherwise m_Fix_ProcessBehaviour runs first, and then exactly one of the two abstract
		/// process methods runs, chosen by GameModeHelper.singlePlay.
		/// </summary>
		public void ProcessBehaviour()
		{
        if(m_Hook_ProcessBehaviour != null)
        {
            m_Hook_ProcessBehaviour.Call(this);
            return;
        }
        if(m_Fix_ProcessBehaviour != null)
        {
            m_Fix_ProcessBehaviour.Call(this);
        }
			if ( GameModeHelper.singlePlay )
			{
				ProcessSingleBehaviour();
			}
			else
			{
				ProcessMultiBehaviour();
			}
		}

    /// <summary>
    /// These Lua function fields are static, so one assignment affects every instance of every
    /// subclass. While both are null, the C# body runs unaltered, and the same pairing recurs for
    /// each hooked method below.
    /// </summary>
    static LuaInterface.LuaFunction m_Fix_ProcessBehaviour = null;
    private static LuaInterface.LuaFunction m_Hook_ProcessBehaviour = null;

		/// <summary>
		/// Member values are grouped in hundreds bands by kind, judging by their names: dunks from
		/// 101, shots from 201, moves from 301, rebounds from 401, steals from 501, blocks from 601
		/// and passes from 701. Some numbers are skipped, such as 16, 204 and 206. The numbers are
		/// serialized and are also parsed out of SkillAreaPresetTable rows, so renumbering a member
		/// breaks saved data and area lookups.
		/// </summary>
		[ProtoContract(Name="ID")]
		public enum ID
		{
			[ProtoEnum(Name="None", Value=0)] None = 0,

			[ProtoEnum(Name="Rebound", Value=1)] Rebound = 1,
			[ProtoEnum(Name="Pickup", Value=2)] Pickup = 2,
			[ProtoEnum(Name="Keep", Value=3)] Keep = 3,
			[ProtoEnum(Name="Shoot", Value=4)] Shoot = 4,
			[ProtoEnum(Name="CharacterMove", Value=5)] CharacterMove = 5,
			[ProtoEnum(Name="Pass", Value=6)] Pass = 6,
			[ProtoEnum(Name="Dribble", Value=7)] Dribble = 7,
			[ProtoEnum(Name="Steal", Value=8)] Steal = 8,
			[ProtoEnum(Name="ShotBlock", Value=9)] ShotBlock = 9,
			[ProtoEnum(Name="Falldown", Value=10)] Falldown = 10,
			[ProtoEnum(Name="FalldownAir", Value=11)] FalldownAir = 11,
			[ProtoEnum(Name="Fallback", Value=12)] Fallback = 12,
			[ProtoEnum(Name="Receive", Value=13)] Receive = 13,
			[ProtoEnum(Name="Stun", Value=14)] Stun = 14,
			[ProtoEnum(Name="Layup", Value=15)] Layup = 15,
			[ProtoEnum(Name="Pivot", Value=17)] Pivot = 17,
			[ProtoEnum(Name="Boxout", Value=18)] Boxout = 18,
			[ProtoEnum(Name="Postup", Value=19)] Postup = 19,
			[ProtoEnum(Name="Defstance", Value=20)] Defstance = 20,
			[ProtoEnum(Name="Drivein", Value=21)] Drivein = 21,
			[ProtoEnum(Name="Postspin", Value=22)] Postspin = 22,
			[ProtoEnum(Name="OffenceScreen", Value=23)] OffenceScreen = 23,
			[ProtoEnum(Name="ResultMove", Value=24)] ResultMove = 24,
			[ProtoEnum(Name="Faceup", Value=25)] Faceup = 25,
			[ProtoEnum(Name="DefstanceEx", Value=26)] DefstanceEx = 26,
			[ProtoEnum(Name="AutoDefstance", Value=27)] AutoDefstance = 27,
			[ProtoEnum(Name="AutoIntercept", Value=28)] AutoIntercept = 28,
			[ProtoEnum(Name="MikanDrill", Value=29)] MikanDrill = 29,
			[ProtoEnum(Name="Stuck", Value=30)] Stuck = 30,
			[ProtoEnum(Name="StuckPostUp", Value=31)] StuckPostUp = 31,
			[ProtoEnum(Name="StuckDefence", Value=32)] StuckDefence = 32,
			[ProtoEnum(Name="StuckBoxOut", Value=33)] StuckBoxOut = 33,
			[ProtoEnum(Name="Ceremony", Value=34)] Ceremony = 34,
			[ProtoEnum(Name="BlockedJumpshot", Value=35)] BlockedJumpshot = 35,
			[ProtoEnum(Name="AnkleBreaker", Value=36)] AnkleBreaker = 36,
			[ProtoEnum(Name="StuckScreen", Value=37)] StuckScreen = 37,
			[ProtoEnum(Name="HighclassDefstance", Value=38)] HighclassDefstance = 38,
			[ProtoEnum(Name="DribbleCollision", Value=39)] DribbleCollision = 39,
			[ProtoEnum(Name="PostUpStepBack", Value=40)] PostUpStepBack = 40,
			[ProtoEnum(Name="PostSpinFake", Value=41)] PostSpinFake = 41,
			[ProtoEnum(Name="ReturnDrive", Value=42)] ReturnDrive = 42,

			[ProtoEnum(Name="Dunk", Value=101)] Dunk = 101,
			[ProtoEnum(Name="AlleyoopDunk", Value=102)] AlleyoopDunk = 102,
			[ProtoEnum(Name="TabDunk", Value=103)] TabDunk = 103,
			[ProtoEnum(Name="OnemanAlleyoop", Value=104)] OnemanAlleyoop = 104,
			[ProtoEnum(Name="DirectDunk", Value=105)] DirectDunk = 105,
			[ProtoEnum(Name="FeverDoubleClutch", Value=106)] FeverDoubleClutch = 106,
			[ProtoEnum(Name="UnderBasketDunk", Value=107)] UnderBasketDunk = 107,
			[ProtoEnum(Name="OverdribbleAndDunk", Value=108)] OverdribbleAndDunk = 108,
			[ProtoEnum(Name="FeverWizSpecialDunk", Value=109)] FeverWizSpecialDunk = 109,
			[ProtoEnum(Name="FeverForceAlleyoopDunk", Value = 110)] FeverForceAlleyoopDunk = 110,
			[ProtoEnum(Name="FeverNewbieDunk", Value = 111)] FeverNewbieDunk = 111,
			[ProtoEnum(Name="FeverTabDunk", Value=112)] FeverTabDunk = 112,
			[ProtoEnum(Name = "FeverAceSelection", Value = 113)] FeverAceSelection = 113,
			[ProtoEnum(Name = "FeverTurnLayup", Value = 114)] FeverTurnLayup = 114,
			[ProtoEnum(Name = "FeverChargeRebound", Value = 115)] FeverChargeRebound = 115,
			[ProtoEnum(Name = "FeverClairvoyanceShot", Value = 116)] FeverClairvoyanceShot = 116,
			[ProtoEnum(Name = "FeverMeteorJam", Value = 117)] FeverMeteorJam = 117,

			[ProtoEnum(Name="Floater", Value=201)] Floater = 201,
			[ProtoEnum(Name="TipIn", Value=202)] TipIn = 202,
			[ProtoEnum(Name="PostupFadeaway", Value=203)] PostupFadeaway = 203,
			[ProtoEnum(Name="HookShot", Value=205)] HookShot = 205,
			[ProtoEnum(Name="DoubleClutch", Value=207)] DoubleClutch = 207,
			[ProtoEnum(Name="SkyHookShot", Value=208)] SkyHookShot = 208,
			[ProtoEnum(Name="DriveinJumpShot", Value=209)] DriveinJumpShot = 209,
			[ProtoEnum(Name="DriveinLayup", Value=210)] DriveinLayup = 210,
			[ProtoEnum(Name="JumpShotQuick", Value=211)] JumpShotQuick = 211,
			[ProtoEnum(Name="JumpShotSide", Value=212)] JumpShotSide = 212,
			[ProtoEnum(Name="DriveinFakeJumpShot", Value=213)] DriveinFakeJumpShot = 213,
			[ProtoEnum(Name="BackstepJumpShot", Value=214)] BackstepJumpShot = 214,
			[ProtoEnum(Name="ThreePointFreeThrow", Value=215)] ThreePointFreeThrow = 215,
			[ProtoEnum(Name="Fadeaway", Value=217)] Fadeaway = 217,
			[ProtoEnum(Name="FeverDreamShakelayup", Value=218)] FeverDreamShakelayup = 218,
			[ProtoEnum(Name="PostupShot", Value=219)] PostupShot = 219,
			[ProtoEnum(Name="NearFadeaway", Value=220)] NearFadeaway = 220,
			[ProtoEnum(Name="ThreePointSide", Value=221)] ThreePointSide = 221,
			[ProtoEnum(Name="ThreePointFadeaway", Value=222)] ThreePointFadeaway = 222,
			[ProtoEnum(Name="BackstepFastFadeaway", Value=223)] BackstepFastFadeaway = 223,
			[ProtoEnum(Name="FeverWelcomeToFeverCity", Value = 224)] FeverWelcomeToFeverCity = 224,
			[ProtoEnum(Name = "FeverManualThreepointshot", Value = 225)] FeverManualThreepointshot = 225,
			[ProtoEnum(Name="FeverFailedFadeaway", Value=226)] FeverFailedFadeaway = 226,
			[ProtoEnum(Name="FocusThreepointShot", Value=227)] FocusThreepointShot = 227,
			[ProtoEnum(Name="FeverNewbieJumpShot", Value=228)] FeverNewbieJumpShot = 228,
			[ProtoEnum(Name="FeverChargeShot", Value=229)] FeverChargeShot = 229,
			[ProtoEnum(Name="DoubleClutchJumpshot", Value=230)] DoubleClutchJumpshot = 230,
			[ProtoEnum(Name="Tenacity", Value=231)] Tenacity = 231,
			[ProtoEnum(Name="FeverBulldozerMoving", Value=232)] FeverBulldozerMoving = 232,
			[ProtoEnum(Name="FeverBulldozerDunk", Value = 233)] FeverBulldozerDunk = 233,
			[ProtoEnum(Name="FeverPhantomShot", Value=234)] FeverPhantomShot = 234,
			
			[ProtoEnum(Name="Crossover", Value=301)] Crossover = 301,
			[ProtoEnum(Name="Spinmove", Value=302)] Spinmove = 302,
			[ProtoEnum(Name="Stepback", Value=303)] Stepback = 303,
			[ProtoEnum(Name="Divingcatch", Value=304)] Divingcatch = 304,
			[ProtoEnum(Name="CutIn", Value=305)] CutIn = 305,
			[ProtoEnum(Name="CrossoverBack", Value=307)] CrossoverBack = 307,
			[ProtoEnum(Name="DriveinFakeBack", Value=308)] DriveinFakeBack = 308,
			[ProtoEnum(Name="BackRollTurn", Value=309)] BackRollTurn = 309,
			[ProtoEnum(Name="BehindBack", Value=310)] BehindBack = 310,
			[ProtoEnum(Name="DriveinLow", Value=311)] DriveinLow = 311,
			[ProtoEnum(Name="PowerBoxout", Value=312)] PowerBoxout = 312,
			[ProtoEnum(Name="DivingSmash", Value=313)] DivingSmash = 313,
			[ProtoEnum(Name="PassAndEscape", Value=314)] PassAndEscape = 314,
			[ProtoEnum(Name="TurningStepback", Value=315)] TurningStepback = 315,
			[ProtoEnum(Name="ReceiveAndRun", Value=316)] ReceiveAndRun = 316,
			[ProtoEnum(Name="DriveinTwostep", Value=317)] DriveinTwostep = 317,
			[ProtoEnum(Name="ShootFakeDribble", Value=318)] ShootFakeDribble = 318,
			[ProtoEnum(Name="PostupFakeSpinMove", Value=319)] PostupFakeSpinMove = 319,
			[ProtoEnum(Name="PassAndRun", Value=320)] PassAndRun = 320,
			[ProtoEnum(Name="ReadyPosition", Value=321)] ReadyPosition = 321,
			[ProtoEnum(Name="DriveinFake", Value=322)] DriveinFake = 322,
			[ProtoEnum(Name = "BackTwostep", Value = 323)] BackTwostep = 323,
			[ProtoEnum(Name = "FeverSpinMove", Value = 324)] FeverSpinMove = 324,
			[ProtoEnum(Name = "FailedShoot", Value = 325)] FailedShoot = 325,
			[ProtoEnum(Name = "FastStepback", Value = 326)] FastStepback = 326,
			[ProtoEnum(Name = "DriveinCollide", Value = 327)] DriveinCollide = 327,
			[ProtoEnum(Name = "FeverDash", Value = 328)] FeverDash = 328,
			[ProtoEnum(Name = "FeverNewbieDrivein", Value = 329)] FeverNewbieDrivein = 329,
			[ProtoEnum(Name = "Dash", Value = 330)] Dash = 330,

			[ProtoEnum(Name="Chipout", Value=401)] Chipout = 401,
			[ProtoEnum(Name="PowerRebound", Value=402)] PowerRebound = 402,
			[ProtoEnum(Name="FeverChipout", Value=403)] FeverChipout = 403,
			[ProtoEnum(Name="ReboundPass", Value=404)] ReboundPass = 404,
			
			[ProtoEnum(Name="StealAndCatch", Value=501)] StealAndCatch = 501,
			[ProtoEnum(Name="InterceptCatch", Value=502)] InterceptCatch = 502,
			[ProtoEnum(Name="Intercept", Value=503)] Intercept = 503,
			[ProtoEnum(Name="DefenseSteal", Value=504)] DefenseSteal = 504,
			[ProtoEnum(Name="MoveSteal", Value=505)] MoveSteal = 505,
			[ProtoEnum(Name="FeverInterceptCatch", Value = 506)] FeverInterceptCatch = 506,
			[ProtoEnum(Name="FeverDefenseSteal", Value=507)] FeverDefenseSteal = 507,

			[ProtoEnum(Name="FastBlock", Value=601)] FastBlock = 601,
			[ProtoEnum(Name="BlockAndCatch", Value=602)] BlockAndCatch = 602,
			[ProtoEnum(Name="SideBlock", Value=603)] SideBlock = 603,
			[ProtoEnum(Name="BlockAndPass", Value=604)] BlockAndPass = 604,
			[ProtoEnum(Name="FeverVolleyballBlocking", Value=605)] FeverVolleyballBlocking = 605,
			
			[ProtoEnum(Name="DirectPass", Value=701)] DirectPass = 701,
			[ProtoEnum(Name="AlleyoopPass", Value=702)] AlleyoopPass = 702,
			[ProtoEnum(Name="LayupFakePass", Value=703)] LayupFakePass = 703,
			[ProtoEnum(Name="JumpShotFakePass", Value=704)] JumpShotFakePass = 704,
			[ProtoEnum(Name="BaseballPass", Value=705)] BaseballPass = 705,
			[ProtoEnum(Name="QuickReturn", Value=706)] QuickReturn = 706,
			[ProtoEnum(Name="ShootFakePass", Value=707)] ShootFakePass = 707,
			[ProtoEnum(Name="DriveinPass", Value=708)] DriveinPass = 708,
			[ProtoEnum(Name="ReinforcedPass", Value=709)] ReinforcedPass = 709,
			[ProtoEnum(Name="KillerPass", Value=710)] KillerPass = 710,
			[ProtoEnum(Name="FeverPass", Value=711)] FeverPass = 711,
			[ProtoEnum(Name="Player", Value=712)] Player = 712,
			[ProtoEnum(Name="BounceAlleyoopDunk", Value=713)] BounceAlleyoopDunk = 713,
			[ProtoEnum(Name="BounceAlleyoopDunkfast", Value=714)] BounceAlleyoopDunkfast = 714,
			[ProtoEnum(Name="FlyAlleyoopDunk", Value=715)] FlyAlleyoopDunk = 715,
			[ProtoEnum(Name="FeverRimshot", Value=716)] FeverRimshot = 716,
			[ProtoEnum(Name="FeverSideHackRebounce", Value=717)] FeverSideHackRebounce = 717,
		}

		/// <summary>
		/// Empty by default. Subclasses override it to react to a pending action packet.
		/// </summary>
		public virtual void OnReceivedPendingBehaviourPacket(PendingActionPacket packet)
		{
		}

		/// <summary>
		/// This ID is the key for the area preset lookup in Initialize, the animation inventory,
		/// CalculateProbability's shoot percent and Ceremony's self-check, so each subclass returns
		/// its own constant here.
		/// </summary>
		public abstract ID charBehavID { get; }

		public abstract bool CanBehaviour();
		public abstract void ProcessSingleBehaviour();
		public abstract void ProcessMultiBehaviour();
		
		/// <summary>
		/// Returns 100.0 unless a subclass overrides it.
		/// </summary>
		public virtual float GetInvokePercent()
		{
			return 100.0f;
		}
		
		/// <summary>
		/// Starts at 1 and is exposed through level, whose setter applies no range check.
		/// </summary>
		private uint _level = 1;

		public delegate void OnExitDelegate ( ID nextCharBehavID );
		public OnExitDelegate onExitDelegate;

		/// <summary>
		/// Built lazily on first access and then shared by all instances for the rest of the
		/// process.
		/// </summary>
		private static Dictionary<string, ID> _name2ID;
		public static Dictionary<string, ID> name2ID {
			get {
				// Each member is registered under its exact name and, when that differs, under its
				// all-lowercase name. For example, Rebound is reachable as "Rebound" and
				// "rebound", but not as "REBOUND", because Dictionary lookups here are
				// case-sensitive.
				if ( _name2ID == null ) {
					_name2ID = new Dictionary<string, ID>();
					
					var values = Enum.GetValues( typeof(ID) );
					foreach ( var value in values ) {
						var eid = (ID)value;
						var name = eid.ToString();
						var namel = name.ToLower();
						_name2ID.Add( name, eid );
						
						// The inequality check stops Dictionary.Add from throwing a duplicate-key
						// exception for a name that is already all lowercase.
						if ( namel != name ) {
							_name2ID.Add( namel, eid );
						}
					}
				}
				
				return _name2ID;
			}
		}

        static LuaInterface.LuaFunction m_Fix_OnEnable = null;
        private static LuaInterface.LuaFunction m_Hook_OnEnable = null;

		/// <summary>
		/// Clearing the deferred-ceremony flag on enable, and again on disable, stops a ceremony
		/// requested during an earlier activation from firing after the component is switched back
		/// on.
		/// </summary>
		void OnEnable()
		{
        if(m_Hook_OnEnable != null)
        {
            m_Hook_OnEnable.Call(this);
            return;
        }
        if(m_Fix_OnEnable != null)
        {
            m_Fix_OnEnable.Call(this);
        }
			bPlayCeremonyOnAnimEnd = false;
		}

        static LuaInterface.LuaFunction m_Fix_OnDisable = null;
        private static LuaInterface.LuaFunction m_Hook_OnDisable = null;

		void OnDisable()
		{
        if(m_Hook_OnDisable != null)
        {
            m_Hook_OnDisable.Call(this);
            return;
        }
        if(m_Fix_OnDisable != null)
        {
            m_Fix_OnDisable.Call(this);
        }
			bPlayCeremonyOnAnimEnd = false;
		}

        static LuaInterface.LuaFunction m_Fix_Initialize = null;
        private static LuaInterface.LuaFunction m_Hook_Initialize = null;

		/// <summary>
		/// When m_Hook_Initialize is set, its first return value, converted to bool, is the result,
		/// and no preset or collider is built. The normal path always returns true. It needs
		/// charBehavID and the parent Character to be valid, because both are read here.
		/// </summary>
		public virtual bool Initialize()
		{
        if(m_Hook_Initialize != null)
        {
            return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
        }
        if(m_Fix_Initialize != null)
        {
            m_Fix_Initialize.Call(this);
        }
			// This runs the table scan in AreaPresetStruct's constructor once per Initialize call,
			// and IsWithinCorrectArea reuses the result.
			areaPresetStruct = new AreaPresetStruct( charBehavID );
			// Until this line runs, fsmCollider returns null.
			_fsmCollider = FSMColliderFactory.Create( this, character );
			
			return true;
		}

		/// <summary>
		/// A bound pair left at 0 turns its check off in IsWithinCorrectArea. isInitialized stays
		/// false when no table row lists this behaviour, and in that case IsWithinCorrectArea
		/// returns false.
		/// </summary>
		private struct AreaPresetStruct {
			public float minX;
			public float maxX;
			public float minZ;
			public float maxZ;
			public bool checkThreePointLine;
			public float distanceFromThreePointLine;
			public bool isInsideThreePointLine;
			public float exceptDistanceFromRim;
			public float permittedDistanceFromRim;
			public bool isInitialized;
			
			public float arcBegin;
			public float arcAngle;
			public float minRadius;
			public float maxRadius;
			public bool exclude;
		
			/// <summary>
			/// As a struct constructor it has to assign every field before the table lookup, so
			/// defaults are set first and overwritten only when a row is found.
			/// </summary>
			public AreaPresetStruct ( ID id ) {
				isInitialized = false;
				
				minX = 0.0f;
				maxX = 0.0f;
				minZ = 0.0f;
				maxZ = 0.0f;
				checkThreePointLine = false;
				distanceFromThreePointLine = 0.0f;
				isInsideThreePointLine = false;
				exceptDistanceFromRim = 0.0f;
				permittedDistanceFromRim = 0.0f;
			
				arcBegin = 0.0f;
				arcAngle = 0.0f;
				minRadius = 0.0f;
				maxRadius = 0.0f;
				exclude = false;
			
				// Each row's characterBehaviour holds a semicolon-separated list of integer IDs.
				// For example, "15;210" matches both Layup and DriveinLayup. The first row that
				// lists the ID wins.
				var set = SkillAreaPresetTable.GetRowList ();
			
				var targetIndex = -1;
				if (null != set) {
					var separator = new char[] { ';' };
					for (var i = 0; i < set.Count; i++) {
						// RemoveEmptyEntries skips doubled or trailing semicolons. int.Parse
						// throws on any entry that is not a plain integer.
						var behaviors = set [i].characterBehaviour.Split (separator, System.StringSplitOptions.RemoveEmptyEntries);
						for (var j = 0; j < behaviors.Length; j++) {
							var behaviorID = int.Parse (behaviors [j], CultureInfo.InvariantCulture);
							if (behaviorID == (int)id) {
								targetIndex = i;
								// This break only leaves the inner loop. The check after it leaves
								// the outer loop.
								break;
							}
						}
						if (targetIndex >= 0) {
							break;
						}
					}
				}
				// When the table is null or nothing matched, targetIndex stays -1. The row is used
				// only when Find_index returns non-null.
				var row = SkillAreaPresetTable.Find_index (targetIndex);
				if (null != row) {
					minX = row.minX;
					maxX = row.maxX;
					minZ = row.minZ;
					maxZ = row.maxZ;
					checkThreePointLine = row.checkTPL;
					distanceFromThreePointLine = row.distanceFromTPL;
					isInsideThreePointLine = row.isInsideTPL;
					exceptDistanceFromRim = row.exceptDistanceFromRim;
					permittedDistanceFromRim = row.permittedDistanceFromRim;
				
					arcBegin = row.arcBegin;
					arcAngle = row.arcAngle;
					minRadius = row.minRadius;
					maxRadius = row.maxRadius;
					exclude = row.exclude;
				
					isInitialized = true;
				}
			}
		} 
		private AreaPresetStruct areaPresetStruct;

        static LuaInterface.LuaFunction m_Fix_ResetSetAnimationInventory = null;
        private static LuaInterface.LuaFunction m_Hook_ResetSetAnimationInventory = null;

		/// <summary>
		/// Does nothing until an inventory exists. It clears the inventory and then rebuilds it
		/// through the virtual SetAnimationInventory, so a subclass override is what actually runs.
		/// </summary>
		public void ResetSetAnimationInventory()
		{
        if(m_Hook_ResetSetAnimationInventory != null)
        {
            m_Hook_ResetSetAnimationInventory.Call(this);
            return;
        }
        if(m_Fix_ResetSetAnimationInventory != null)
        {
            m_Fix_ResetSetAnimationInventory.Call(this);
        }
			if ( null != animationInventory ) {
				animationInventory.Clear();
				SetAnimationInventory( true );
			}
		}

		/// <summary>
		/// Creates the inventory on the first call and resets it on later calls. It then
		/// initializes it with the Default style for this behaviour's ID and adds one item named
		/// after the ID, alongside "chipout".
		/// </summary>
		public virtual void SetAnimationInventory( bool reset = false )
		{
			if ( null == animationInventory ) {
				animationInventory = new AnimationInventory();
			}
			else {
				animationInventory.Reset();
			}
			
			animationInventory.Initialize( character, charBehavID, AnimationInventory.StyleType.Default );
			animationInventory.AddItemToInventory( charBehavID.ToString(), "chipout" );
		}

		public AnimationInventory animationInventory;
		
		[HideInInspector]
		public bool recalculateScale = false;

		public uint level {
			get {
				return _level;
			}
			set {
				_level = value;
			}
		}

		protected GameManager gameManager {
			get {
				return GameManager.Instance;
			}
		}

		/// <summary>
		/// Resolved with GetComponent on every access rather than cached. A missing parent throws
		/// here, and a parent without a Character makes every accessor built on this one throw.
		/// </summary>
		protected Character character {
			get {
				return transform.parent.GetComponent<Character>();
			}
		}

		protected Ball ball {
			get {
				return Ball.Instance;
			}
		}

		protected Transform rim {
			get {
				return Stage.Instance.rim;
			}
		}

		protected Stage stage {
			get {
				return Stage.Instance;
			}
		}

		protected CharacterManager charManager {
			get {
				return CharacterManager.Instance;
			}
		}

		//	character states
		protected CharacterState prevState {
			get {
				return character.prevState;
			}
		}

		/// <summary>
		/// CharacterState is a reference type, since helpers such as ChangeMecanimOnly write
		/// through this getter. Changes made here are therefore changes to the Character's live
		/// state.
		/// </summary>
		protected CharacterState state {
			get {
				return character.state;
			}
		}

		protected uint charID {
			get {
				return character.charID;
			}
		}

		protected Vector3 position {
			get {
				return character.position;
			}
		}

		//	options (inputs)
		protected Vector3 moveInput {
			// These input accessors read the Character's input object as it stands at the moment
			// of reading.
			get {
				return character.input.move;
			}
		}

		protected bool feverInput {
			get {
				return character.input.fever;
			}
		}

		protected bool circleInput {
			get {
				return character.input.circle;
			}
		}

		protected bool crossInput {
			get {
				return character.input.cross;
			}
		}

		protected bool triangleInput {
			get {
				return character.input.triangle;
			}
		}

		protected bool rectangleInput {
			get {
				return character.input.rectangle;
			}
		}

		//	utility flow control
		protected void NotifyStateChanged( bool dontNotify = false )
		{
			// Forwards to the Character. Subclasses normally call this after editing state, so
			// listeners pick up the change.
			character.NotifyStateChanged( dontNotify );
		}
		
		protected void ChangeCharacterBehavior( ID behaviour )
		{
			character.ChangeCharacterBehavior( behaviour );
		}

		protected bool server {
			get {
				return character.server;
			}
		}
        static LuaInterface.LuaFunction m_Fix_AnimEvent = null;
        private static LuaInterface.LuaFunction m_Hook_AnimEvent = null;


		/// <summary>
		/// Looked up by body shape and state.charanim. GetEndAniPosition and GetMoveStopPosition
		/// look up state.mecanim instead, so the two can refer to different clips.
		/// </summary>
		protected CharacterAnimation currentAnimation {
			get {
				return CharacterAnimation.Find( character.table.bodyShape, state.charanim );
			}
		}
		/// <summary>
		/// Returns null when either the current animation or the named event is missing.
		/// </summary>
		protected CharacterAnimation.Event CurAnimEvent( string evtName ) {
			return ( currentAnimation != null ) ? currentAnimation.FindEvent( evtName ) : null;
		}
		
		/// <summary>
		/// A set hook's first return value is cast straight to CharacterAnimation.Event. The normal
		/// path returns null when the animation or the event is missing.
		/// </summary>
		protected CharacterAnimation.Event AnimEvent( string animName, string evtName ) {
        if(m_Hook_AnimEvent != null)
        {
            return (CharacterAnimation.Event)m_Hook_AnimEvent.Call(this, animName, evtName)[0];
        }
        if(m_Fix_AnimEvent != null)
        {
            m_Fix_AnimEvent.Call(this, animName, evtName);
        }
			var ani = CharacterAnimation.Find( character.table.bodyShape, animName );
			return ( ani != null ) ? ani.FindEvent( evtName ) : null;
		}

        static LuaInterface.LuaFunction m_Fix_CurrAnimEventTime = null;
        private static LuaInterface.LuaFunction m_Hook_CurrAnimEventTime = null;

		
		/// <summary>
		/// Returns 0 when the animation or event is missing, so callers cannot tell a missing event
		/// from an event placed at time 0.
		/// </summary>
		protected float CurrAnimEventTime( string evtName )
		{
        if(m_Hook_CurrAnimEventTime != null)
        {
            return Convert.ToSingle(m_Hook_CurrAnimEventTime.Call(this, evtName)[0]);
        }
        if(m_Fix_CurrAnimEventTime != null)
        {
            m_Fix_CurrAnimEventTime.Call(this, evtName);
        }
			var evt = CurAnimEvent( evtName );
			return ( evt != null ) ? evt.time : 0.0f;
		}

        static LuaInterface.LuaFunction m_Fix_AnimEventTime = null;
        private static LuaInterface.LuaFunction m_Hook_AnimEventTime = null;

		
		/// <summary>
		/// Goes through AnimEvent, so AnimEvent's own hook also applies here. It returns 0 on a
		/// missing animation or event.
		/// </summary>
		protected float AnimEventTime( string animName, string evtName )
		{
        if(m_Hook_AnimEventTime != null)
        {
            return Convert.ToSingle(m_Hook_AnimEventTime.Call(this, animName, evtName)[0]);
        }
        if(m_Fix_AnimEventTime != null)
        {
            m_Fix_AnimEventTime.Call(this, animName, evtName);
        }
			var evt = AnimEvent( animName, evtName );
			return ( evt != null ) ? evt.time : 0.0f;
		}

		//	character table accessors
		protected CharacterTable.Row table {
			get {
				return character.table;
			}
		}

		protected CharSetTable.Row charSet {
			get {
				return character.charSet;
			}
		}

		protected CharacterPosition positioner {
			get {
				return character.positioner;
			}
		}

		protected CharacterAnimator animator {
			get {
				return character.animator;
			}
		}

		protected CharacterSkill skill {
			get {
				return character.skill;
			}
		}

		protected CharacterStatistic stat {
			get {
				return character.stat;
			}
		}

		/// <summary>
		/// With the default start time and duration of 0, the speed change is passed to the
		/// animator with no window. StopShootSmoother uses exactly these values to restore speed 1.
		/// </summary>
		public void SetAnimSpeed( float scale, float startTime = 0.0f, float duration = 0.0f )
		{
			character.animator.SetSpeed( scale, startTime, duration );
		}

        static LuaInterface.LuaFunction m_Fix_DisableFeverInputForSeconds = null;
        private static LuaInterface.LuaFunction m_Hook_DisableFeverInputForSeconds = null;

		/// <summary>
		/// Only characters of type USER_ORIGINAL are affected; for others it returns without
		/// touching input. It differs from DisableInputForSeconds only in the five flags, which are
		/// all true here and all false there.
		/// </summary>
		protected void DisableFeverInputForSeconds( float time )
		{
        if(m_Hook_DisableFeverInputForSeconds != null)
        {
            m_Hook_DisableFeverInputForSeconds.Call(this, time);
            return;
        }
        if(m_Fix_DisableFeverInputForSeconds != null)
        {
            m_Fix_DisableFeverInputForSeconds.Call(this, time);
        }
			if ( character.charType != CharacterType.USER_ORIGINAL )
				return;
			
			character.input.DisableForSeconds( time, true, true, true, true, true );
		}

        static LuaInterface.LuaFunction m_Fix_DisableInputForSeconds = null;
        private static LuaInterface.LuaFunction m_Hook_DisableInputForSeconds = null;

		
		/// <summary>
		/// Locks input for the given seconds on USER_ORIGINAL characters only. OnActionFail calls
		/// this with 1.0 on most failure paths.
		/// </summary>
		protected void DisableInputForSeconds( float time )
		{
        if(m_Hook_DisableInputForSeconds != null)
        {
            m_Hook_DisableInputForSeconds.Call(this, time);
            return;
        }
        if(m_Fix_DisableInputForSeconds != null)
        {
            m_Fix_DisableInputForSeconds.Call(this, time);
        }
			if ( character.charType != CharacterType.USER_ORIGINAL )
				return;
			
			character.input.DisableForSeconds( time, false, false, false, false, false );
		}

        static LuaInterface.LuaFunction m_Fix_ChangeMecanimOnly = null;
        private static LuaInterface.LuaFunction m_Hook_ChangeMecanimOnly = null;

		
		/// <summary>
		/// Restamps state.time with the current local game time, which also moves AnimationOver's
		/// deadline. It swaps the mecanim name and notifies only the animator, without calling
		/// NotifyStateChanged.
		/// </summary>
		protected void ChangeMecanimOnly( string mecanimName )
		{
        if(m_Hook_ChangeMecanimOnly != null)
        {
            m_Hook_ChangeMecanimOnly.Call(this, mecanimName);
            return;
        }
        if(m_Fix_ChangeMecanimOnly != null)
        {
            m_Fix_ChangeMecanimOnly.Call(this, mecanimName);
        }
			state.time = GameTime.local;
			state.mecanim = mecanimName;
			
			character.animator.OnCharacterStateChanged( state );
		}

        static LuaInterface.LuaFunction m_Fix_GetEndAniPosition = null;
        private static LuaInterface.LuaFunction m_Hook_GetEndAniPosition = null;

		
		/// <summary>
		/// Predicts where the current mecanim clip's root motion ends. It takes the root position
		/// at the clip's full length, scales it by state.rootAnimScale (treated as one when null),
		/// turns it by state.yaw and places it around the transform's current position. Without the
		/// clip it returns state.position.
		/// </summary>
		public Vector3 GetEndAniPosition()
		{
        if(m_Hook_GetEndAniPosition != null)
        {
            return (Vector3)m_Hook_GetEndAniPosition.Call(this)[0];
        }
        if(m_Fix_GetEndAniPosition != null)
        {
            m_Fix_GetEndAniPosition.Call(this);
        }
			var ani = CharacterAnimation.Find( character.table.bodyShape, state.mecanim );
			if ( ani == null ) {
				return (Vector3)state.position;
			}
			
			// The pivot here is the live transform position. GetMoveStopPosition uses the
			// networked state.position instead.
			var targetPos = GetWorldPosWithScale( character.transform.position, ani.GetRootPosition( ani.clip.length ), state.yaw, (state.rootAnimScale == null ? (Vec3)Vector3.one : state.rootAnimScale) );
			return targetPos;
		}

        static LuaInterface.LuaFunction m_Fix_GetMoveStopPosition = null;
        private static LuaInterface.LuaFunction m_Hook_GetMoveStopPosition = null;
		
		/// <summary>
		/// Same calculation as GetEndAniPosition but pivoted on state.position. When DebugUI is on,
		/// it also draws the result as a green sphere. For example, a scale of (0.5, 1, 0.5) halves
		/// a root offset of (0, 0, 2) to (0, 0, 1) before the yaw is applied.
		/// </summary>
		public Vector3 GetMoveStopPosition()
		{
        if(m_Hook_GetMoveStopPosition != null)
        {
            return (Vector3)m_Hook_GetMoveStopPosition.Call(this)[0];
        }
        if(m_Fix_GetMoveStopPosition != null)
        {
            m_Fix_GetMoveStopPosition.Call(this);
        }
			var ani = CharacterAnimation.Find( character.table.bodyShape, state.mecanim );
			if ( ani == null ) {
				return (Vector3)state.position;
			}
			
			var targetPos = GetWorldPosWithScale( state.position, ani.GetRootPosition( ani.clip.length ), state.yaw, (state.rootAnimScale == null ? (Vec3)Vector3.one : state.rootAnimScale) );
			
			if ( DebugUI.isOn ) {
				DebugUI.Sphere( "MoveStopPosition", targetPos, 0.15f, Color.green );
			}
			
			return targetPos;
		}

        static LuaInterface.LuaFunction m_Fix_IsDoingCeremony = null;
        private static LuaInterface.LuaFunction m_Hook_IsDoingCeremony = null;


		/// <summary>
		/// Reads the Character's current state.behaviour, not this component's charBehavID, so it
		/// reports on whichever behaviour the character is running.
		/// </summary>
		public bool IsDoingCeremony()
		{
        if(m_Hook_IsDoingCeremony != null)
        {
            return Convert.ToBoolean(m_Hook_IsDoingCeremony.Call(this)[0]);
        }
        if(m_Fix_IsDoingCeremony != null)
        {
            m_Fix_IsDoingCeremony.Call(this);
        }
			if ( state.behaviour == CharacterBehaviour.ID.Ceremony )
			{
				return true;
			}
			return false;
		}

        static LuaInterface.LuaFunction m_Fix_DelayedPlayFx = null;
        private static LuaInterface.LuaFunction m_Hook_DelayedPlayFx = null;

		
		/// <summary>
		/// Has to be started with StartCoroutine. WaitForSeconds counts Unity's scaled time, not
		/// GameTime. When the hook is set, the hook is called and the coroutine ends without
		/// playing anything.
		/// </summary>
		protected IEnumerator DelayedPlayFx( string fxName, float time )
		{
        if(m_Hook_DelayedPlayFx != null)
        {
            m_Hook_DelayedPlayFx.Call(this, fxName, time);
            yield break;
        }
        if(m_Fix_DelayedPlayFx != null)
        {
            m_Fix_DelayedPlayFx.Call(this, fxName, time);
        }
			yield return new WaitForSeconds( time );
			character.effect.Play( fxName );
		}
		
		/// <summary>
		/// Does nothing unless bFever is true. In that case it plays the fever start effect and
		/// flashes the character for the fever skill's full duration.
		/// </summary>
		public virtual void PlayStartFx( bool bFever = false )
		{
			if ( bFever ) {
				character.effect.Play( "fx_fever_start" );
				character.FlashEffect( character.skill.fever.GetTimeDuration() );
			}
		}

		public virtual void OnBallStateChanged ( BallState state )
		{
		}

		public virtual void OnGameStateChanged ( GameState gameState ) 
		{
		}

        static LuaInterface.LuaFunction m_Fix_IsWithinCorrectArea = null;
        private static LuaInterface.LuaFunction m_Hook_IsWithinCorrectArea = null;

		/// <summary>
		/// Returns false outright when no preset row was found. Otherwise every check below can
		/// only clear reachable, except the final ring and arc test, which runs only while
		/// reachable is still true and then sets it directly.
		/// </summary>
		public bool IsWithinCorrectArea () 
		{
        if(m_Hook_IsWithinCorrectArea != null)
        {
            return Convert.ToBoolean(m_Hook_IsWithinCorrectArea.Call(this)[0]);
        }
        if(m_Fix_IsWithinCorrectArea != null)
        {
            m_Fix_IsWithinCorrectArea.Call(this);
        }
			var reachable = true;
			if ( areaPresetStruct.isInitialized )  {
				// Height is dropped, so every test works on the ground plane.
				var pos = character.position.YZero();
				
				// The box test is active when either bound is non-zero, and the bounds are
				// exclusive. For example, with minX 0 and maxX 3, x must lie strictly between 0
				// and 3, so both x = 3 and any negative x fail.
				if ( 0.0f != areaPresetStruct.minX || 0.0f != areaPresetStruct.maxX )  {
					if ( pos.x <= areaPresetStruct.minX || pos.x >= areaPresetStruct.maxX )  {
						reachable = false;
					}
				}
				
				if ( 0.0f != areaPresetStruct.minZ || 0.0f != areaPresetStruct.maxZ )  {
					if ( pos.z <= areaPresetStruct.minZ || pos.z >= areaPresetStruct.maxZ )  {
						reachable = false;
					}
				}
				
				bool inside;
				Vector3 position;
				// The distance is computed on every call but is only consulted when
				// checkThreePointLine is set.
				var distance = Stage.Instance.CalcDistanceFromThreePointLine( pos, out inside, out position );
				if ( areaPresetStruct.checkThreePointLine ) {
					// First the character's side of the line has to match isInsideThreePointLine.
					// Then, if distanceFromThreePointLine is non-zero, it acts as the maximum
					// distance from the line.
					if ( inside != areaPresetStruct.isInsideThreePointLine ) {
						reachable = false;
					}
					else {
						var limitDistanceFromTPL = areaPresetStruct.distanceFromThreePointLine;
						if ( !limitDistanceFromTPL.Equals( 0.0f ) ) {
							if ( distance > limitDistanceFromTPL ) {
								reachable = false;
							}
						}
					}
				}
				
				
				// A non-zero exceptDistanceFromRim is a minimum horizontal distance from the rim,
				// and a non-zero permittedDistanceFromRim is a maximum.
				var exceptDistance = areaPresetStruct.exceptDistanceFromRim;
				if ( !exceptDistance.Equals( 0.0f ) ) {
					if ( distanceBetweenCharacterAndRim < exceptDistance ) {
						reachable = false;
					}
				}
			
				var permittedDistance = areaPresetStruct.permittedDistanceFromRim;
				if ( !permittedDistance.Equals( 0.0f ) ) {
					if ( distanceBetweenCharacterAndRim > permittedDistance ) {
						reachable = false;
					}
				}
				
				
				var arcBegin = areaPresetStruct.arcBegin;
				var arcAngle = areaPresetStruct.arcAngle;
				var radiusMin = areaPresetStruct.minRadius;
				var radiusMax = areaPresetStruct.maxRadius;
				var relativePosition = rim.position.YZero ();
				if ( reachable ) {
					// The ring and arc test runs when both radii are non-zero or when both arc
					// values are non-zero. The character's position is taken into a rim-local
					// frame turned by 180 degrees, and its distance and angle are measured in that
					// frame.
					if ( 
						    ( !radiusMin.Equals ( 0.0f ) && !radiusMax.Equals ( 0.0f ) ) ||
						    ( !arcBegin.Equals ( 0.0f ) && !arcAngle.Equals ( 0.0f ) )
					     ) {
						var targetPosition = VectorEx.WorldToLocalPoint ( relativePosition, 180.0f, pos );
						var distanceRim2Target = targetPosition.magnitude;
						var exclude = areaPresetStruct.exclude;
				
						// When exclude is true, both partial results start false and the character
						// must be inside both the ring and the arc. When exclude is false, both
						// start true and the character fails only when it is inside both. For
						// example, with radii 2 to 6, arcBegin 30, arcAngle 90 and exclude true, a
						// point 4 away at 60 degrees from the arc direction is in the ring but
						// outside the 45 degree half-width, so it fails.
						var resultA = !exclude;
						var resultB = !exclude;
					
						if ( distanceRim2Target >= radiusMin && distanceRim2Target <= radiusMax ) {
							resultA = exclude;
						}
					
						var arcDirection = VectorEx.FromYaw ( arcBegin );
						// Vector3.Angle is unsigned, between 0 and 180, so the arc extends
						// arcAngle/2 to each side of the arcBegin direction.
						var angle = Vector3.Angle ( arcDirection, targetPosition );
						if ( angle <= ( arcAngle / 2.0f ) ) {
							resultB = exclude;
						}
						
						reachable = exclude ?
															( resultA && resultB ) : ( resultA || resultB );
					
					}
				}
			}
			else {
				reachable = false;
			}
			
			return reachable;

		}

		/// <summary>
		/// Horizontal distance only, because both points are flattened with YZero.
		/// </summary>
		protected float distanceBetweenCharacterAndRim {
			get {
				return Vector3.Distance( character.position.YZero (), rim.position.YZero() );
			}
		}

		/// <summary>
		/// Yields nothing by default. Subclasses override it to run setup over several frames.
		/// </summary>
		public virtual IEnumerator OnEnableCoroutine()
		{
			yield break;
		}
		
		/// <summary>
		/// The input callbacks below are empty by default, and subclasses override only the ones
		/// their action reacts to.
		/// </summary>
		public virtual void OnMoveInputChanged ( Vector3 _moveInput )
		{
		}
		
		public virtual void OnCircleInputChanged ( bool _shootInput )
		{
		}
		
		public virtual void OnShootCancelInput ()
		{
		}
		
		public virtual void OnCircleInput ()
		{
		}
		
		public virtual void OnTriangleInput ()
		{
		}
		
		public virtual void OnCrossInput ()
		{
		}
		
		public virtual void OnRectangleInput ()
		{
		}
		
		public virtual void OnFeverInput ()
		{
		}

		public virtual void OnPassCancelInput()
		{
		}
		
		public virtual void OnCrossoverInput( bool leftToRight )
		{
		}
		
		public virtual void OnCrossInputChanged ( bool _passInput )
		{
		}
		
		public virtual void OnAttackInputChanged ( bool _attackInput )
		{
		}
		
		public virtual void OnDefenceInputChanged ( bool _defenceInput )
		{
		}

		public virtual void OnDirectionChanged ( bool isRight )
		{
		}
		
        static LuaInterface.LuaFunction m_Fix_Ceremony = null;
        private static LuaInterface.LuaFunction m_Hook_Ceremony = null;

		/// <summary>
		/// Runs only on the server and never from the Ceremony behaviour itself. When the ball's
		/// recorded behaviour equals the character's current one, it sets the deferred flag and
		/// returns false, so the ceremony starts from CeremonyOnAnimEnd when the current animation
		/// ends. Otherwise it clears the flag and returns the result of the immediate transition.
		/// </summary>
		public bool Ceremony ()
		{
        if(m_Hook_Ceremony != null)
        {
            return Convert.ToBoolean(m_Hook_Ceremony.Call(this)[0]);
        }
        if(m_Fix_Ceremony != null)
        {
            m_Fix_Ceremony.Call(this);
        }
			if ( ! server )
				return false;
				
			if ( charBehavID == CharacterBehaviour.ID.Ceremony )
				return false;
				
			if ( ball.state.charBehaviour == character.state.behaviour )
			{
				bPlayCeremonyOnAnimEnd = true;
				return false;
			}
			bPlayCeremonyOnAnimEnd = false;
			return skill.ProcessFBTransition( CharacterBehaviour.ID.Ceremony, false );
		}
		/// <summary>
		/// Set by Ceremony. Cleared by CeremonyOnAnimEnd, OnEnable, OnDisable and an immediate
		/// Ceremony.
		/// </summary>
		private bool bPlayCeremonyOnAnimEnd = false;

        static LuaInterface.LuaFunction m_Fix_CeremonyOnAnimEnd = null;
        private static LuaInterface.LuaFunction m_Hook_CeremonyOnAnimEnd = null;

		/// <summary>
		/// Consumes the deferred request at most once. The flag is cleared before the transition,
		/// so a transition that fails is not tried again.
		/// </summary>
		public bool CeremonyOnAnimEnd()
		{
        if(m_Hook_CeremonyOnAnimEnd != null)
        {
            return Convert.ToBoolean(m_Hook_CeremonyOnAnimEnd.Call(this)[0]);
        }
        if(m_Fix_CeremonyOnAnimEnd != null)
        {
            m_Fix_CeremonyOnAnimEnd.Call(this);
        }
			if ( !server )
				return false;

			if ( charBehavID == CharacterBehaviour.ID.Ceremony )
				return false;

			if ( !bPlayCeremonyOnAnimEnd )
				return false;

			bPlayCeremonyOnAnimEnd = false;

			return skill.ProcessFBTransition( CharacterBehaviour.ID.Ceremony, false );
		}

        static LuaInterface.LuaFunction m_Fix_OnAnimEnd = null;
        private static LuaInterface.LuaFunction m_Hook_OnAnimEnd = null;

		/// <summary>
		/// A pending ceremony takes priority; only when it does not run does the default end
		/// handling apply. Overrides that do not call this base method skip both.
		/// </summary>
		public virtual void OnAnimEnd ( string animState )
		{
        if(m_Hook_OnAnimEnd != null)
        {
            m_Hook_OnAnimEnd.Call(this, animState);
            return;
        }
        if(m_Fix_OnAnimEnd != null)
        {
            m_Fix_OnAnimEnd.Call(this, animState);
        }
			if ( CeremonyOnAnimEnd() )
				return;

			DefaultAnimEnd( animState );
		}

    static LuaInterface.LuaFunction m_Fix_DefaultAnimEnd = null;
    private static LuaInterface.LuaFunction m_Hook_DefaultAnimEnd = null;

		/// <summary>
		/// For fever skills, it starts the camera fade-out if a fade coroutine is running. A
		/// non-looping animation then hands the ball owner to Keep and everyone else to
		/// CharacterMove. It returns true only when that transition succeeds, and always false for
		/// looping animations.
		/// </summary>
		public bool DefaultAnimEnd ( string animState )
		{
        if(m_Hook_DefaultAnimEnd != null)
        {
            return Convert.ToBoolean(m_Hook_DefaultAnimEnd.Call(this, animState)[0]);
        }
        if(m_Fix_DefaultAnimEnd != null)
        {
            m_Fix_DefaultAnimEnd.Call(this, animState);
        }
			if ( character.skill.IsFeverSkill( charBehavID ) )
			{
				if ( ArcadeTargetInfo.cameraMovement.fadeCoroutine != null )
				{
					ArcadeTargetInfo.cameraMovement.StartFadeOut();
				}
			}

			if ( !character.animator.loop )
			{
				if ( ball.IsOwner( charID ) )
				{
					if ( skill.ProcessFBTransition ( CharacterBehaviour.ID.Keep, false ) )
					{
						return true;
					}
				}
				else
				{
					if ( skill.ProcessFBTransition ( CharacterBehaviour.ID.CharacterMove, false ) )
					{
						return true;
					}
				}
			}

			return false;
		}

		public virtual void OnAnimEvent ( string evt )
		{
		}

		public virtual void OnAnimSound ( string evt )
		{
		}

        static LuaInterface.LuaFunction m_Fix_GetAnimLength = null;
        private static LuaInterface.LuaFunction m_Hook_GetAnimLength = null;


		/// <summary>
		/// Returns 0 when either the animation or its clip is missing.
		/// </summary>
		protected float GetAnimLength(string animName)
		{
        if(m_Hook_GetAnimLength != null)
        {
            return Convert.ToSingle(m_Hook_GetAnimLength.Call(this, animName)[0]);
        }
        if(m_Fix_GetAnimLength != null)
        {
            m_Fix_GetAnimLength.Call(this, animName);
        }
			var ani = CharacterAnimation.Find( character.table.bodyShape, animName );
			return ( ani != null && ani.clip != null ) ? ani.clip.length : 0.0f;
		}

		public virtual void OnTriangleInputChanged ( bool _postupInput )
		{
		}
		
		public virtual void OnRectangleInputChanged ( bool _dribbleInput )
		{
		}
		
		public virtual void OnFeverInputChanged ( bool _feverInput )
		{
		}

		public virtual void OnDoubleShootInput()
		{
		}
		
		public virtual void OnDoublePassInput()
		{
		}
		
		public virtual void OnShootPassInput()
		{
		}
		
		public virtual void OnPostupShootInput()
		{
		}
		
		public virtual void OnCancelation()
		{
		}

		/// <summary>
		/// Created in Initialize and null until then.
		/// </summary>
		private FSMCollider _fsmCollider;
		public FSMCollider fsmCollider {
			get {
				return _fsmCollider;
			}
		}
		
		[Obsolete ( "Recommended to implement at FSMCollider" )]
		public virtual void OnCharacterCollision ( Character other )
		{
		}
		
		[Obsolete ( "Recommended to implement at FSMCollider" )]
		public virtual void OnPredictCharacterCollision ( Character other )
		{
		}
		
		[Obsolete ( "Recommended to implement at FSMCollider" )]
		public virtual bool OnCharacterPushed ( Character other, Vector3 offset )
		{
			return true;
		}
		
		public virtual void OnActionEvent ( FBAction action )
		{
		}
		
        static LuaInterface.LuaFunction m_Fix_OnCharacterstateBak = null;
        private static LuaInterface.LuaFunction m_Hook_OnCharacterstateBak = null;

		
		/// <summary>
		/// Replaces the Character's state object with the given one and marks it as restored from a
		/// backup. It then resets the interpolation fields from the state's server start and
		/// destination positions, snaps the transform to the state's position and notifies
		/// listeners last, so they see the finished state.
		/// </summary>
		public virtual void OnCharacterstateBak ( CharacterState characterState )
		{
        if(m_Hook_OnCharacterstateBak != null)
        {
            m_Hook_OnCharacterstateBak.Call(this, characterState);
            return;
        }
        if(m_Fix_OnCharacterstateBak != null)
        {
            m_Fix_OnCharacterstateBak.Call(this, characterState);
        }
			character.state = characterState;
			character.isStateBak = true;
			character.m_bInter = false;
			character.m_vDirection = Vector3.zero;
			character.m_vStart = characterState.ServerStartPos;
			character.m_vDest = characterState.ServerDestPos;
			character.m_vCurPos = characterState.position; 
			character.state.position = characterState.position;
			character.transform.position = character.m_vCurPos;
			character.NotifyStateChanged();
		}

		public virtual void OnDismounted()
		{
		}

        static LuaInterface.LuaFunction m_Fix_GetTime = null;
        private static LuaInterface.LuaFunction m_Hook_GetTime = null;

		/// <summary>
		/// Local game time by default. Subclasses can override it to use another clock.
		/// </summary>
		public virtual float GetTime()
		{
        if(m_Hook_GetTime != null)
        {
            return Convert.ToSingle(m_Hook_GetTime.Call(this)[0]);
        }
        if(m_Fix_GetTime != null)
        {
            m_Fix_GetTime.Call(this);
        }
			return GameTime.local;
		}

        static LuaInterface.LuaFunction m_Fix_GetRootAnimScale = null;
        private static LuaInterface.LuaFunction m_Hook_GetRootAnimScale = null;


		/// <summary>
		/// Returns null unless a subclass overrides it. When the hook is set, a first return value
		/// that is not a Vec3 also ends up null because of the as cast.
		/// </summary>
		public virtual Vec3 GetRootAnimScale()
		{
        if(m_Hook_GetRootAnimScale != null)
        {
            return m_Hook_GetRootAnimScale.Call(this)[0] as Vec3;
        }
        if(m_Fix_GetRootAnimScale != null)
        {
            m_Fix_GetRootAnimScale.Call(this);
        }
			return null;
		}

        static LuaInterface.LuaFunction m_Fix_OnActionFail = null;
        private static LuaInterface.LuaFunction m_Hook_OnActionFail = null;
		
		/// <summary>
		/// Handles a failed action reported in characterState. It tells the ball first, logs the
		/// failure and then picks a recovery by the failed behaviour. Most branches lock input for
		/// a second and move the character to Dribble if it owns the ball, or to CharacterMove if
		/// it does not. Divingcatch, DivingSmash, FocusThreepointShot, Receive and Rebound return
		/// early without that recovery.
		/// </summary>
		public virtual void OnActionFail( CharacterState characterState )
		{
        if(m_Hook_OnActionFail != null)
        {
            m_Hook_OnActionFail.Call(this, characterState);
            return;
        }
        if(m_Fix_OnActionFail != null)
        {
            m_Fix_OnActionFail.Call(this, characterState);
        }
      Ball.Instance.OnActionFailed ();
			
			
			// The timestamp is the remaining match time in whole minutes and seconds. For example,
			// matchRemain 125 gives "[02:05]" followed by a tab and the failure type.
			var failString = string.Format (  "[{0:00}:{1:00}]\t", (int)GameTime.matchRemain/60, (int)GameTime.matchRemain%60 ) + characterState.actionfailtype.ToString();
			DebugUI.Text( "ActionFailed", failString, true );
      
			if ( characterState.behaviour == ID.Divingcatch || characterState.behaviour == ID.DivingSmash ) {
				return;
			}
		
			// Both branches end in the same transition. In Prepare mode the character is also
			// stopped at its current transform position first. No input lock is applied on this
			// path.
			if ( characterState.behaviour == CharacterBehaviour.ID.BackstepJumpShot ) {
				if ( Ball.Instance.IsOwner( character.charID ) ) {
					if ( characterState.actionmode == CharacterState.ActionMode.Prepare ) {
						character.CharacterStop( transform.position );
						skill.ProcessFBTransition ( CharacterBehaviour.ID.Dribble, false );
					}
					else {
						skill.ProcessFBTransition ( CharacterBehaviour.ID.Dribble, false );
					}
				}
				else {
					if ( characterState.actionmode == CharacterState.ActionMode.Prepare ) {
						character.CharacterStop( transform.position );
						skill.ProcessFBTransition ( CharacterBehaviour.ID.CharacterMove, false );
					}
					else {
						skill.ProcessFBTransition ( CharacterBehaviour.ID.CharacterMove, false );
					}
				}
				
				return;
			}
			
			if ( characterState.behaviour == CharacterBehaviour.ID.Pickup )
			{
				DisableInputForSeconds ( 1.0f );
			
				character.CharacterStop( character.transform.position );
				skill.ProcessFBTransition ( CharacterBehaviour.ID.CharacterMove, false );
				
				return;
			}

			// A failed Dunk or Layup always goes to Dribble, whoever holds the ball. The server
			// stops the character at m_vOldPos, and other peers stop it at the failed state's
			// position.
			if ( characterState.behaviour == CharacterBehaviour.ID.Dunk 
				|| characterState.behaviour == CharacterBehaviour.ID.Layup ) // Dunk Fail
			{
				DisableInputForSeconds ( 1.0f );
				
				if ( character.server ) {
					character.CharacterStop( character.m_vOldPos );
				}
				else {
				    character.CharacterStop ( characterState.position );
				}
				
				skill.ProcessFBTransition ( CharacterBehaviour.ID.Dribble, false );
				return;
			}
			
			if ( characterState.behaviour == CharacterBehaviour.ID.FocusThreepointShot ) {
				return;
			}
			
			// The passer is looked up by this character's own ID, and nothing happens if the
			// lookup fails. No input lock is applied on this path.
			if ( characterState.behaviour == ID.Pass )
			{
				var passer = Character.GetByID( character.charID );
				
				if ( passer != null ) {
					if ( Ball.Instance.IsOwner( passer.charID ) ) {
            skill.ProcessFBTransition ( CharacterBehaviour.ID.Dribble, false );
					}
					else {
						skill.ProcessFBTransition ( CharacterBehaviour.ID.CharacterMove, false );
					}
				}
				
				return;
			}
			
			if ( characterState.behaviour == ID.Receive )
			{
				return;
			}

			if ( characterState.behaviour == CharacterBehaviour.ID.Rebound )
			{
				if ( character.m_bIsFreeze )
					character.m_bIsFreeze = false;
				return;
			}

			// Only unfreezes the character; a failed Shoot then continues into the shot cleanup
			// and default recovery below.
			if ( characterState.behaviour == ID.Shoot ) {

				if ( character.m_bIsFreeze )
					character.m_bIsFreeze = false;

			}
			
			if ( characterState.behaviour == ID.Shoot || characterState.behaviour == ID.Layup )
			{
				// A Pass_NotOwned failure takes the ownership-based transition and returns early,
				// skipping the ball cleanup, the fever disable and the input lock.
				if ( characterState.actionfailtype == ActionFailType.Pass_NotOwned ) {
					var spchara = Character.GetByID( character.charID );
					if ( spchara != null ) {
					
						if ( Ball.Instance.IsOwner( spchara.charID ) ) {
							spchara.skill.ProcessFBTransition ( CharacterBehaviour.ID.Dribble, false );
						}
						else {
							spchara.skill.ProcessFBTransition ( CharacterBehaviour.ID.CharacterMove, false );
						}
						
						return;
					}
				}

				// Asks to own the ball again, passing the current behaviour's ID. The ball control
				// is disabled only when its runtime type is exactly ShootBallControl; a subclass
				// of it does not match this check.
				if(null != ball && null != ball.curControl)
				{
					ball.SendOwnBallRequest(charID, GameTime.local, this.character.currentBehaviour.charBehavID);

					if(ball.curControl.GetType() == typeof(ShootBallControl))
						ball.curControl.enabled = false;
				}

				if(null != ball)
				{
					ball.CleanNextShootState(character.charID);
				}

			}

			// Turns off the fever effect when the failed behaviour has a fever skill.
			if ( skill.HasFeverSkill ( characterState.behaviour ) ) {
				character.skill.fever.Disable();
			}

			// Default recovery for every failure not handled above: one second of input lock, then
			// an ownership-based transition.
			DisableInputForSeconds ( 1.0f );
      
			if ( Ball.Instance.IsOwner ( character.charID ) ) {
        skill.ProcessFBTransition ( CharacterBehaviour.ID.Dribble, false );
			}
			else {
				skill.ProcessFBTransition ( CharacterBehaviour.ID.CharacterMove, false );
			}
		}

		public virtual void StartAction()
		{
		}

        static LuaInterface.LuaFunction m_Fix_WaitForGameTime = null;
		
        private static LuaInterface.LuaFunction m_Hook_WaitForGameTime = null;

		/// <summary>
		/// time is an absolute GameTime.local deadline, not a duration. For example, at local time
		/// 10.0, passing 12.5 waits about 2.5 seconds, while passing 2.5 completes on the first
		/// check.
		/// </summary>
		protected Coroutine WaitForGameTime ( float time )
		{
        if(m_Hook_WaitForGameTime != null)
        {
            return m_Hook_WaitForGameTime.Call(this, time)[0] as Coroutine;
        }
        if(m_Fix_WaitForGameTime != null)
        {
            m_Fix_WaitForGameTime.Call(this, time);
        }
			return StartCoroutine( _WaitForGameTime( time ) );
		}

        static LuaInterface.LuaFunction m_Fix__WaitForGameTime = null;
        private static LuaInterface.LuaFunction m_Hook__WaitForGameTime = null;
		
		private IEnumerator _WaitForGameTime ( float time )
		{
        if(m_Hook__WaitForGameTime != null)
        {
            m_Hook__WaitForGameTime.Call(this, time);
            yield break;
        }
        if(m_Fix__WaitForGameTime != null)
        {
            m_Fix__WaitForGameTime.Call(this, time);
        }
			// Polled once per frame, so it can overshoot the deadline by up to one frame.
			while  ( GameTime.local < time )
			{
				yield return null;
			}
		}

        static LuaInterface.LuaFunction m_Fix_WaitForAnimEnd = null;
        private static LuaInterface.LuaFunction m_Hook_WaitForAnimEnd = null;
		
		/// <summary>
		/// Finishes on the first frame that animator.animEnd reads true, polling once per frame.
		/// </summary>
		protected Coroutine WaitForAnimEnd ()
		{
        if(m_Hook_WaitForAnimEnd != null)
        {
            return m_Hook_WaitForAnimEnd.Call(this)[0] as Coroutine;
        }
        if(m_Fix_WaitForAnimEnd != null)
        {
            m_Fix_WaitForAnimEnd.Call(this);
        }
			return StartCoroutine( _WaitForAnimEnd() );
		}

        static LuaInterface.LuaFunction m_Fix__WaitForAnimEnd = null;
        private static LuaInterface.LuaFunction m_Hook__WaitForAnimEnd = null;
		
		private IEnumerator _WaitForAnimEnd ()
		{
        if(m_Hook__WaitForAnimEnd != null)
        {
            m_Hook__WaitForAnimEnd.Call(this);
            yield break;
        }
        if(m_Fix__WaitForAnimEnd != null)
        {
            m_Fix__WaitForAnimEnd.Call(this);
        }
			while  ( !character.animator.animEnd )
			{
				yield return null;
			}
		}
		
		/// <summary>
		/// Waits for a message of type T on this character's server channel, and res receives it.
		/// </summary>
		protected Coroutine WaitForReceive<T> ( System.Action<T> res ) where T : class {
			return StartCoroutine( _WaitForReceive<T>( res ) );
		}
		
		private IEnumerator _WaitForReceive<T> ( System.Action<T> res ) where T : class {
			yield return StartCoroutine ( Messenger.Receive<T> ( Message.Channel.CHARACTER_SERVER ( charID ), res ) );
		}

        static LuaInterface.LuaFunction m_Fix_WaitForMoveInput = null;
        private static LuaInterface.LuaFunction m_Hook_WaitForMoveInput = null;
		
		/// <summary>
		/// Finishes once the move input vector is non-zero. The comparison is exact, so any tiny
		/// non-zero input counts.
		/// </summary>
		protected Coroutine WaitForMoveInput ()
		{
        if(m_Hook_WaitForMoveInput != null)
        {
            return m_Hook_WaitForMoveInput.Call(this)[0] as Coroutine;
        }
        if(m_Fix_WaitForMoveInput != null)
        {
            m_Fix_WaitForMoveInput.Call(this);
        }
			return StartCoroutine( _WaitForMoveInput() );
		}

        static LuaInterface.LuaFunction m_Fix__WaitForMoveInput = null;
        private static LuaInterface.LuaFunction m_Hook__WaitForMoveInput = null;
		
		private IEnumerator _WaitForMoveInput ()
		{
        if(m_Hook__WaitForMoveInput != null)
        {
            m_Hook__WaitForMoveInput.Call(this);
            yield break;
        }
        if(m_Fix__WaitForMoveInput != null)
        {
            m_Fix__WaitForMoveInput.Call(this);
        }
			while  ( moveInput.sqrMagnitude == 0 )
			{
				yield return null;
			}
		}

        static LuaInterface.LuaFunction m_Fix_GetWorldPosWithScale = null;
        private static LuaInterface.LuaFunction m_Hook_GetWorldPosWithScale = null;

		/// <summary>
		/// Scales the local offset component-wise, then places it around the pivot at ground level
		/// with the given yaw. The pivot's height is dropped through YZero.
		/// </summary>
		public Vector3 GetWorldPosWithScale ( Vector3 pivot, Vector3 localPos, float yaw, Vector3 scale )
		{
        if(m_Hook_GetWorldPosWithScale != null)
        {
            return (Vector3)m_Hook_GetWorldPosWithScale.Call(this, pivot, localPos, yaw, scale)[0];
        }
        if(m_Fix_GetWorldPosWithScale != null)
        {
            m_Fix_GetWorldPosWithScale.Call(this, pivot, localPos, yaw, scale);
        }
			Vector3 retPositionLocal = localPos;
			retPositionLocal.Scale( scale );
			return VectorEx.LocalToWorldPoint ( pivot.YZero (), yaw, retPositionLocal );
		}

		/// <summary>
		/// ballOutTime is relative to the moment SendShootRequestCoroutine starts. cancelTime
		/// defaults to 0 and is passed through to the ball as is.
		/// </summary>
		protected struct ShootRequest {
			public BallBehaviour.Type type;
			public float ballOutTime;
			public bool isThreePoint;
			public Vector3 ballOutPosition;
			public float cancelTime;

			public ShootRequest ( BallBehaviour.Type type, float ballOutTime, bool isThreePoint, Vector3 ballOutPosition, float cancelTime = 0f ) {
				this.type = type;
				this.ballOutTime = ballOutTime;
				this.isThreePoint = isThreePoint;
				this.ballOutPosition = ballOutPosition;
				this.cancelTime = cancelTime;
			}
		}

		/// <summary>
		/// The ball animation is chosen by name when name is set; otherwise by goalDictionary keyed
		/// on the goal outcome when it has entries; otherwise by a search.
		/// SendShootRequestCoroutine reads goalDictionary.Count, so instances need to come from
		/// these constructors, which always allocate it.
		/// </summary>
		protected struct BallAnimationSearch {
			public Vector3 position;
			public string name;
			public Dictionary<bool, string> goalDictionary;

			public BallAnimationSearch ( Vector3 position ) {
				this.position = position;
				name = null;
				goalDictionary = new Dictionary<bool, string>();
			}

			public BallAnimationSearch ( Vector3 position, string name ) {
				this.position = position;
				this.name = name;
				goalDictionary = new Dictionary<bool, string>();
			}
		}

        static LuaInterface.LuaFunction m_Fix_SendShootRequest = null;
        private static LuaInterface.LuaFunction m_Hook_SendShootRequest = null;

		/// <summary>
		/// Stops any pending request first, so at most one shoot request coroutine runs per
		/// behaviour.
		/// </summary>
		protected void SendShootRequest ( bool shouldWait, ShootRequest shootRequest, BallAnimationSearch ballAnimationSearch )
		{
        if(m_Hook_SendShootRequest != null)
        {
            m_Hook_SendShootRequest.Call(this, shouldWait, shootRequest, ballAnimationSearch);
            return;
        }
        if(m_Fix_SendShootRequest != null)
        {
            m_Fix_SendShootRequest.Call(this, shouldWait, shootRequest, ballAnimationSearch);
        }
			if ( null != sendShootRequestCoroutine ) {
				StopCoroutine ( sendShootRequestCoroutine );
			}
			
			sendShootRequestCoroutine = StartCoroutine( SendShootRequestCoroutine ( shouldWait, shootRequest, ballAnimationSearch ) );
		}
		
		private Coroutine sendShootRequestCoroutine = null;
        private static LuaInterface.LuaFunction m_Fix_SendShootRequestCoroutine = null;
        private static LuaInterface.LuaFunction m_Hook_SendShootRequestCoroutine = null;

		private IEnumerator SendShootRequestCoroutine ( bool shouldWait, ShootRequest shootRequest, BallAnimationSearch ballAnimationSearch ) 
		{
        if(m_Hook_SendShootRequestCoroutine != null)
        {
            m_Hook_SendShootRequestCoroutine.Call(this, shouldWait, shootRequest, ballAnimationSearch);
            yield break;
        }
        if(m_Fix_SendShootRequestCoroutine != null)
        {
            m_Fix_SendShootRequestCoroutine.Call(this, shouldWait, shootRequest, ballAnimationSearch);
        }
			// The absolute release time is fixed before any wait. For example, at local time 20.0
			// with ballOutTime 0.8, the ball is told 20.8, and with shouldWait true the coroutine
			// sends 0.2 seconds early, after waiting 0.6.
			var ballOutTime = shootRequest.ballOutTime + GameTime.local;
			
			if ( shouldWait ) {
			yield return new WaitForSeconds ( shootRequest.ballOutTime + -0.2f );
			}

			// The goal roll happens after the wait. An alley-oop pass is never a goal, whatever
			// the roll says.
			var probability = CalculateProbability ();
			bool isGoal = RandomEx.Percent ( probability );
			if ( shootRequest.type == BallBehaviour.Type.PASS_ALLEYOOP ) {
				isGoal = false;
			}
			
			BallAnimation ballAnimation = null;
			
			if ( string.IsNullOrEmpty ( ballAnimationSearch.name ) ) {
				if ( ballAnimationSearch.goalDictionary.Count > 0 ) {
					// When the dictionary has entries, it needs one for both true and false,
					// because the indexer throws on a missing key.
					ballAnimation = BallAnimation.Find ( ballAnimationSearch.goalDictionary[isGoal] );
				}
				else {
					ballAnimation = BallAnimation.Find ( shootRequest.type, stat.level, ballAnimationSearch.position, isGoal, probability );
				}
			}
			else {
				ballAnimation = BallAnimation.Find ( ballAnimationSearch.name );
			}

			// The loose-ball time is the absolute release time plus the chosen animation's
			// loose-ball offset.
			ball.SendShootRequest( charBehavID, shootRequest.type, charID, ballOutTime, ballAnimation.name, isGoal, ballOutTime + ballAnimation.GetLooseBallTime(), stat.shootMarked, shootRequest.isThreePoint, shootRequest.ballOutPosition, shootRequest.cancelTime );

			// In training SkillPlay with a fever style active, a scored shot reports success at
			// the inventory's ball-out time plus the GoalIn event time.
			if ( GameModeHelper.isTraining && Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay ) {
				if(state.feverStyle > 0 && isGoal)
				{
					var evt = ballAnimation.FindEvent ( "GoalIn" );
					if ( evt != null ) {
						var time = this.animationInventory.ballOutTime + evt.time;
						Singleton<GameManager>.Instance.trainingManager.FeverStyleSuccess(state.feverStyle, time);
					}
				}
			}

			// Clearing the handle lets later SendShootRequest and StopSendShootReqeust calls see
			// that nothing is pending.
			sendShootRequestCoroutine = null;
		}

        static LuaInterface.LuaFunction m_Fix_StopSendShootReqeust = null;
        private static LuaInterface.LuaFunction m_Hook_StopSendShootReqeust = null;

		
		/// <summary>
		/// Safe to call repeatedly; it stops any pending shoot request coroutine and always clears
		/// the handle.
		/// </summary>
		public void StopSendShootReqeust()
		{
        if(m_Hook_StopSendShootReqeust != null)
        {
            m_Hook_StopSendShootReqeust.Call(this);
            return;
        }
        if(m_Fix_StopSendShootReqeust != null)
        {
            m_Fix_StopSendShootReqeust.Call(this);
        }
			if ( null != sendShootRequestCoroutine ) {
				StopCoroutine ( sendShootRequestCoroutine );
			}
			
			sendShootRequestCoroutine = null;
		}

        static LuaInterface.LuaFunction m_Fix_CalculateProbability = null;
        private static LuaInterface.LuaFunction m_Hook_CalculateProbability = null;


		/// <summary>
		/// Asks the statistics for this behaviour's shoot percent, with 0 as the default and the
		/// third argument.
		/// </summary>
		protected virtual float CalculateProbability()
		{
        if(m_Hook_CalculateProbability != null)
        {
            return Convert.ToSingle(m_Hook_CalculateProbability.Call(this)[0]);
        }
        if(m_Fix_CalculateProbability != null)
        {
            m_Fix_CalculateProbability.Call(this);
        }
			const float defaultProb = 0.0f;
			return stat.GetShootPercent( charBehavID, defaultProb, 0.0f );
		}
		
        static LuaInterface.LuaFunction m_Fix_StopShootSmoother = null;
        private static LuaInterface.LuaFunction m_Hook_StopShootSmoother = null;

		
		/// <summary>
		/// Restores normal speed 1 with no start offset or duration.
		/// </summary>
		public void StopShootSmoother()
		{
        if(m_Hook_StopShootSmoother != null)
        {
            m_Hook_StopShootSmoother.Call(this);
            return;
        }
        if(m_Fix_StopShootSmoother != null)
        {
            m_Fix_StopShootSmoother.Call(this);
        }
			SetAnimSpeed ( 1.0f, 0.0f, 0.0f );
		}

		
        static LuaInterface.LuaFunction m_Fix_StartShootSmoother = null;
        private static LuaInterface.LuaFunction m_Hook_StartShootSmoother = null;
		
		/// <summary>
		/// Always resets the speed first. It then stops early if the ball already has a shoot
		/// state, if the current behaviour is neither a jump shot nor a post-up shot, or if the
		/// mecanim has no ball_out event. Otherwise the speed change starts at the ball_out time
		/// plus the configured offset; for example, a ball_out at 0.6 with an offset of 0.1 starts
		/// at 0.7.
		/// </summary>
		public void StartShootSmoother()
		{
        if(m_Hook_StartShootSmoother != null)
        {
            m_Hook_StartShootSmoother.Call(this);
            return;
        }
        if(m_Fix_StartShootSmoother != null)
        {
            m_Fix_StartShootSmoother.Call(this);
        }
			StopShootSmoother();
			
			if ( null != ball.GetShootBallState() ) {
				return;
			}

			var set = false;
			if ( state.behaviour.IsAction ( CharacterState.ActionType.Jumpshot ) || state.behaviour.IsAction ( CharacterState.ActionType.Postupshot ) ) {
				set = true;
			}
			
			if ( !set ) {
				return;
			}
				
			var evt = AnimEvent ( state.mecanim, "ball_out" );
			if ( null == evt ) {
				return;
			}
			
			var startTime = evt.time + Singleton<Define>.Instance.SHOOT_SMOOTHER_STARTOFFSET;
			SetAnimSpeed ( Singleton<Define>.Instance.SHOOT_SMOOTHER_SPEED, startTime, Singleton<Define>.Instance.SHOOT_SMOOTHER_DURATION );
		}
		
		/// <summary>
		/// Prefers state.mecanim and falls back to state.charanim; with neither set it returns
		/// false. The animation counts as over at its clip length plus state.time plus a 0.5 second
		/// margin, so a 1.2 second clip started at 10.0 is over from 11.7. Each call after that
		/// deadline calls OnAnimEnd again until the state changes.
		/// </summary>
		protected bool AnimationOver ()
		{
			var _over = false;
			
			string animation;
			
			if ( ! string.IsNullOrEmpty ( state.mecanim ) ) {
				animation = state.mecanim;
			}
			else if ( ! string.IsNullOrEmpty ( state.charanim ) ) {
				animation = state.charanim;
			}
			else {
				return _over;
			}
			
			var ani = CharacterAnimation.Find ( table.bodyShape, animation );
			if ( null != ani ) {
				var time = ani.clip.length + state.time + 0.5f;
				if ( time <= GameTime.local ) {
					_over = true;
					OnAnimEnd ( animation );
				}
			}
			
			return _over;
		}
		
		/// <summary>
		/// Returns false when the other character is in Rebound, ShotBlock, UnderBasketDunk or
		/// Ceremony, and true otherwise.
		/// </summary>
		public virtual bool CheckColliderState ( Character _collider )
		{
			if(_collider.state.behaviour == ID.Rebound || _collider.state.behaviour == ID.ShotBlock || _collider.state.behaviour == ID.UnderBasketDunk || _collider.state.behaviour == ID.Ceremony)
				return false;
			
			return true;
		}
		
		/// <summary>
		/// Returns the same instance it was given unless a subclass overrides it.
		/// </summary>
		public virtual CharacterState ReconstructState ( CharacterState characterState )
		{
			CharacterState retCharacterState = characterState;
			return retCharacterState;
		}
		
		/// <summary>
		/// By default no repeat is needed: false, with zero delay and haveReturn false.
		/// </summary>
		public virtual bool NeedReceivePacketAgain( CharacterState characterState, out float delay, out bool haveReturn )
		{
			bool returnValue = false;
			delay = 0.0f;
			haveReturn = false;
			
			return returnValue;
		}
		
		/// <summary>
		/// By default no move packet is skipped, and the packet is left unchanged.
		/// </summary>
		public virtual bool CheckSkipMovePacket ( ref MovePacket _movePacket )
		{
			return false;
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged with the given name when anyone is subscribed, and does nothing
		/// otherwise.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if ( PropertyChanged != null )
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region IExtensible
		/// <summary>
		/// Stores protobuf-net extension data in extensionObject, creating it only when
		/// createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		private IExtension extensionObject;
		#endregion
	}
}
