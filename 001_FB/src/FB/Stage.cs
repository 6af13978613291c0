/*
 * Holds the basketball court's geometry and effects: it clamps positions to the playable and ball
 * areas, classifies positions against the three-point line and distance zones around the rim, and
 * drives goal-post animations, net motion, particles and zone highlight objects. Start has to
 * finish before most other calls, because it waits for GameManager, builds groupItems, clones
 * effect particles under the rim and sizes the court from the first StageTable row. Three-point
 * tests cast a flat ray from a position toward the rim against ThreePointCollideMesh; a hit means
 * the line lies between them, so the position is outside. Goal events arrive through OnAnimEvent,
 * which plays effects, shakes the net and, through OnGoalIn, schedules a goal-post clip cached by
 * InitializeRim.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;
using LuaInterface;

namespace FB {

public class Stage : Singleton<Stage> {

	#region Inspector

	public GameObject	stage;
	public Animator		goalpost;
	public Cloth		goalnet;
	public Transform	rim;

	#endregion

	#region Effect

	private const string PATH_EFFECT = "Assets/FBGame/Res/Effects/";

	[Header("Effect")]
	public GameObject dunkEffectPrefab;
	/// <summary>
	/// Filled in Start from a clone of dunkEffectPrefab parented to the rim; it stays null when
	/// that prefab is unset.
	/// </summary>
	ParticleSystem dunkParticle;
	public GameObject goalInEffectPrefab;
	ParticleSystem goalInParticle;
	/// <summary>
	/// Maps a character behaviour ID to the goal-in particle that InitializeGoalInEffect chose for
	/// it; several IDs can share one particle. It is created in Start, so InitializeGoalInEffect
	/// must not run before Start has got past its GameManager wait.
	/// </summary>
	Dictionary<CharacterBehaviour.ID, ParticleSystem> goalInDictionary;
	/// <summary>
	/// Cache of instantiated goal-in effects keyed by prefab name, so each prefab is cloned at most
	/// once however many IDs use it.
	/// </summary>
	Dictionary<string, ParticleSystem> particleDictionary;
	public ParticleSystem rimParticle;
	public ParticleSystem backboardParticle;
	public GameObject ballClearPrefab;

	#endregion

	#region Collider

	[Header("Collider")]
	public BoxCollider		characterMovableArea;
	public BoxCollider      ballRestrictedArea;
	public BoxCollider		rimCollider;
	public BoxCollider		backboardCollider;
	public MeshCollider		ThreePointCollideMesh;
	/// <summary>
	/// Written by IsInside with the point where the last ray from a position toward the rim crossed
	/// the tested collider; it is left unchanged when the ray hits nothing.
	/// </summary>
	public Vector3			m_vHitPoint;

	/// <summary>
	/// Its radius is overwritten from the stage table in SetStageData, and GetCenterPoint derives a
	/// point from its bounds, height and radius.
	/// </summary>
	public CapsuleCollider	threePointCapsule;
	/// <summary>
	/// Layer filter for the Physics.Raycast in CalcDistanceFromThreePointLine; only colliders on
	/// these layers can be found as the three-point line there.
	/// </summary>
	public LayerMask		threePointLayerMask;

	Cloth					basketballNet;
	/// <summary>
	/// Set only by IsDunkSuccess when a dunk counts, and read by GoalInCoroutine to pick the fever
	/// effect instead of dunkParticle.
	/// </summary>
	bool                    isFeverDunk = false;

	#endregion

	#region Zone

	[Header("Zone") ]
	public GlowingObject zone2Point;
	public GlowingObject zone3Point;
	public GlowingObject zoneDunk;

	/// <summary>
	/// Used by IsPostzone with a strict comparison, so a point exactly 2 units from the rim is not
	/// in the post zone.
	/// </summary>
	public const float	POSTZONE_RANGE		= 2f;		//림과 거리 = 포스트존

	/// <summary>
	/// Read-only view of _nearRange; the 1.5 default holds only until SetStageData replaces it with
	/// the table's near value during Start.
	/// </summary>
	public float nearRange {
		get {
			return _nearRange;
		}
	}
	private float _nearRange = 1.5f;						//림과 거리 = 근장

	/// <summary>
	/// Highlight objects addressed by index in the SetActiveStageObjects overloads; Start switches
	/// every entry off.
	/// </summary>
	public		GameObject[] zone_obj;

	#endregion

	#region NPC

	[Header("NPC") ]
	public GameObject[] NPC_POS;
	public GameObject[] NPC;

	#endregion

	#region AudioSource

	[Header("AudioSource")]
	public AudioSource rimAudioSource;
	public AudioSource netAudioSource;

	#endregion

	#region Hook

	/// <summary>
	/// Each method below first checks its m_Hook_ function: when set, the Lua call receives the
	/// instance and arguments, its first return value (if any) becomes the result, and the C# body
	/// is skipped. When only the m_Fix_ function is set, it is called with the same arguments and
	/// the C# body then runs as usual. The fields are static, so all instances share them.
	/// </summary>
	private static LuaFunction m_Hook_GetThreepointRectMinZ = null;
	private static LuaFunction m_Fix_GetThreepointRectMinZ;
	private static LuaFunction m_Hook_Start;
	private static LuaFunction m_Fix_Start;
	private static LuaFunction m_Hook_SetActiveColliders;
	private static LuaFunction m_Fix_SetActiveColliders;
	private static LuaFunction m_Hook_IsBehideRim;
	private static LuaFunction m_Fix_IsBehideRim;
	private static LuaFunction m_Hook_Angle_limitation;
	private static LuaFunction m_Fix_Angle_limitation;
	private static LuaFunction m_Hook_IsGoingOutOfStage;
	private static LuaFunction m_Fix_IsGoingOutOfStage;
	private static LuaFunction m_Hook_CalcDistanceFromThreePointLine;
	private static LuaFunction m_Fix_CalcDistanceFromThreePointLine;
	private static LuaFunction m_Hook_GetCenterPoint;
	private static LuaFunction m_Fix_GetCenterPoint;
	private static LuaFunction m_Hook_ZBoundInside3PointLine;
	private static LuaFunction m_Fix_ZBoundInside3PointLine;
	private static LuaFunction m_Hook_ToRim;
	private static LuaFunction m_Fix_ToRim;
	private static LuaFunction m_Hook_DistanceToRim;
	private static LuaFunction m_Fix_DistanceToRim;
	private static LuaFunction m_Hook_IsPostzone;
	private static LuaFunction m_Fix_IsPostzone;
	private static LuaFunction m_Hook_IsInsideNearZone;
	private static LuaFunction m_Fix_IsInsideNearZone;
	private static LuaFunction m_Hook_IsInsideNearZone_1;
	private static LuaFunction m_Fix_IsInsideNearZone_1;
	private static LuaFunction m_Hook_IsInsidejumpshotSideZone;
	private static LuaFunction m_Fix_IsInsidejumpshotSideZone;
	private static LuaFunction m_Hook_IsInsideBottomZone;
	private static LuaFunction m_Fix_IsInsideBottomZone;
	private static LuaFunction m_Hook_IsInsideBottomZone_1;
	private static LuaFunction m_Fix_IsInsideBottomZone_1;
	private static LuaFunction m_Hook_IsInsideThreePointZone;
	private static LuaFunction m_Fix_IsInsideThreePointZone;
	private static LuaFunction m_Hook_ZInsideThreePointLine;
	private static LuaFunction m_Fix_ZInsideThreePointLine;
	private static LuaFunction m_Hook_IsInsideThreePointLine;
	private static LuaFunction m_Fix_IsInsideThreePointLine;
	private static LuaFunction m_Hook_IsInside;
	private static LuaFunction m_Fix_IsInside;
	private static LuaFunction m_Hook_RenderStage;
	private static LuaFunction m_Fix_RenderStage;
	private static LuaFunction m_Hook_InitializeRim;
	private static LuaFunction m_Fix_InitializeRim;
	private static LuaFunction m_Hook_OnGoalIn;
	private static LuaFunction m_Fix_OnGoalIn;
	private static LuaFunction m_Hook_GoalInCoroutine;
	private static LuaFunction m_Fix_GoalInCoroutine;
	private static LuaFunction m_Hook_SetStageData;
	private static LuaFunction m_Fix_SetStageData;
	private static LuaFunction m_Hook_IsDunkSuccess;
	private static LuaFunction m_Fix_IsDunkSuccess;
	private static LuaFunction m_Hook_OnAnimEvent;
	private static LuaFunction m_Fix_OnAnimEvent;
	private static LuaFunction m_Hook_PlayGoalInEffect;
	private static LuaFunction m_Fix_PlayGoalInEffect;
	private static LuaFunction m_Hook_IsAlwaysOn;
	private static LuaFunction m_Fix_IsAlwaysOn;
	private static LuaFunction m_Hook_StrechingNet;
	private static LuaFunction m_Fix_StrechingNet;
	private static LuaFunction m_Hook_GoalPostPlay;
	private static LuaFunction m_Fix_GoalPostPlay;
	private static LuaFunction m_Hook_SetActiveStageObjectsCoroutine;
	private static LuaFunction m_Fix_SetActiveStageObjectsCoroutine;
	private static LuaFunction m_Hook_SetActiveStageObjects;
	private static LuaFunction m_Fix_SetActiveStageObjects;
	private static LuaFunction m_Hook_OnDisable;
	private static LuaFunction m_Fix_OnDisable;

	#endregion

	#region Bound

	/// <summary>
	/// The eight bound properties read the world-space axis-aligned bounds live, so resizing
	/// characterMovableArea in SetStageData changes them at once. For example, center x 0 and
	/// extent 7.5 give minX −7.5 and maxX 7.5.
	/// </summary>
	private float minX {
		get {
			return characterMovableArea.bounds.center.x - characterMovableArea.bounds.extents.x;
		}
	}
	private float maxX {
		get {
			return characterMovableArea.bounds.center.x + characterMovableArea.bounds.extents.x;
		}
	}
	private float minZ {
		get {
			return characterMovableArea.bounds.center.z - characterMovableArea.bounds.extents.z;
		}
	}
	private float maxZ {
		get {
			return characterMovableArea.bounds.center.z + characterMovableArea.bounds.extents.z;
		}
	}

    private float ballMinX
    {
        get
        {
            return ballRestrictedArea.bounds.center.x - ballRestrictedArea.bounds.extents.x;
        }
    }
    private float ballMaxX
    {
        get
        {
            return ballRestrictedArea.bounds.center.x + ballRestrictedArea.bounds.extents.x;
        }
    }
    private float ballMinZ
    {
        get
        {
            return ballRestrictedArea.bounds.center.z - ballRestrictedArea.bounds.extents.z;
        }
    }
    private float ballMaxZ
    {
        get
        {
            return ballRestrictedArea.bounds.center.z + ballRestrictedArea.bounds.extents.z;
        }
    }

	private float meshMinX {
		get {
			return ThreePointCollideMesh.bounds.min.x;
		}
	}
	private float meshMaxX {
		get {
			return ThreePointCollideMesh.bounds.max.x;
		}
	}
	private float meshCenterX {
		get {
			return ThreePointCollideMesh.bounds.center.x;
		}
	}
	/// <summary>
	/// Fixed z at which CalcDistanceFromThreePointLine switches from radial rays toward the rim to
	/// horizontal left or right rays.
	/// </summary>
	private float meshRectMinZ {
		get {
            return 9.375f; // mesh min z
		}
	}
	private float meshMinZ {
		get {
			return ThreePointCollideMesh.bounds.min.z;
		}
	}
	private float meshMaxZ {
		get {
			return ThreePointCollideMesh.bounds.max.z;
		}
	}

	/// <summary>
	/// Returns the hook's value when the hook is set; otherwise returns meshRectMinZ after the
	/// optional m_Fix_ call.
	/// </summary>
	public float GetThreepointRectMinZ()
	{
		if (m_Hook_GetThreepointRectMinZ != null)
		{
			return Convert.ToSingle(m_Hook_GetThreepointRectMinZ.Call(this)[0]);
		}
		if (m_Fix_GetThreepointRectMinZ != null)
		{
			m_Fix_GetThreepointRectMinZ.Call(this);
		}
		return meshRectMinZ;
	}
	#endregion

	/// <summary>
	/// One cell of groupItems: a group, an index inside it, an angle and a radius, plus a percent
	/// edited in the inspector.
	/// </summary>
	[Serializable]
	public struct GroupStruct {
		public Stage.Group group;
		[Range(0, MAX_INDEX)] public int index;
		[Range(0, 100)] public float percent;
		[HideInInspector] public float angle;
		[HideInInspector] public float radius;
		public GroupStruct(Stage.Group group, int index, float angle, float radius, float percent = 0) {
			this.group = group;
			this.index = index;
			this.angle = angle;
			this.radius = radius;
			this.percent = percent;
		}
	};
	
	/// <summary>
	/// Size of the second dimension of groupItems, so valid array indices run 0 to 14.
	/// </summary>
	public const int MAX_INDEX = 15;
	[HideInInspector]
	public GroupStruct[,] groupItems;
	
	private const int 	index = 15;		// 피니쉬존 인덱스 9_15_5
	/// <summary>
	/// Angle per group: group i takes angle[i-1], so the seven entries cover groups A to G.
	/// </summary>
	private float[]		angle = new float[] {90, 105, 155, 205, 255, 270, 360};		// 각도 그룹 B 부터 시작
	/// <summary>
	/// Radius step per index: index j gets a radius of meter * j, so index 3 lies at 3.
	/// </summary>
	private const float	meter = 1f;		// 두칸 단위 (1 == meter)

    /// <summary>
    /// EMPTY is value 0; Start fills groupItems only from 1 upward, so row 0 stays at default
    /// values.
    /// </summary>
    public enum Group
    {
        EMPTY,
        A,  // default
        B,
        C,
        D,
        E,
        F,
        G,

    }

	/// <summary>
	/// Runs as a coroutine so it can wait for GameManager. When no GameManager exists, the "Game"
	/// scene is loaded additively, and the loop yields one frame at a time until the singleton
	/// appears; everything after that depends on it.
	/// </summary>
	IEnumerator Start()
	{
		if (m_Hook_Start != null)
		{
			m_Hook_Start.Call(this);
			yield break;
		}
		if (m_Fix_Start != null)
		{
			m_Fix_Start.Call(this);
		}
		if (Singleton<GameManager>.Instance == null)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("Game", UnityEngine.SceneManagement.LoadSceneMode.Additive);
		}
		while (!Singleton<GameManager>.Instance) yield return null;

		// 그룹과 인덱스
		var enumLength = Enum.GetNames (typeof(Group)).Length;
		// Rows follow the Group enum (eight names, so eight rows) and columns the index. For
		// example groupItems[2,3] becomes Group.B with angle 105 and radius 3.
		groupItems = new GroupStruct[enumLength, MAX_INDEX];

		for ( int i = 1; i < enumLength; i++ )
		{
			for ( int j = 0; j < MAX_INDEX; j++ )
			{
				groupItems[ i, j ] = new GroupStruct( (Group)i, j, angle[ i-1 ], meter * j );
			}
		}

		// Collect effects
		particleDictionary = new Dictionary<string, ParticleSystem> ();
		goalInDictionary = new Dictionary<CharacterBehaviour.ID, ParticleSystem> ();

		GameObject[] prefabs = new GameObject[] {
			dunkEffectPrefab,
			goalInEffectPrefab
		};

		// The array holds copies of the field references, so the clones found below land only in
		// the array; the fields are written back after the loops.
		ParticleSystem[] particles = new ParticleSystem[] {
			dunkParticle,
			goalInParticle
		};
		for( int i = 0; i < prefabs.Length; i++ )
		{
			if( prefabs[i] != null )
			{
				// Each clone is parented to the rim and deactivated; the effect code activates the
				// parent again just before playing.
				GameObject clone = GameObject.Instantiate<GameObject>( prefabs[i] );
				particles[i] = clone.GetComponentInChildren<ParticleSystem>();
				clone.transform.SetParent( rim.transform );
				clone.transform.Reset();
				clone.SetActive( false );
			}
		}
		for( int i = 0; i < particles.Length; i++ )
		{
			if( particles[i] != null )
			{
				// Makes the effects play once per Play call instead of repeating.
				particles[i].loop = false;
			}
		}
		dunkParticle = particles[0];
		goalInParticle = particles[1];

		ballClearPrefab.SetActive(false);

		// 농구대 충돌 메쉬 추가 및 장애 설정.
		if ( goalnet != null && Singleton<Ball>.Instance != null ) {
			SphereCollider collider = Singleton<Ball>.Instance.GetComponent<SphereCollider>();
			// A pair with the same collider at both ends is a sphere, so the net cloth collides
			// with the ball's sphere.
			ClothSphereColliderPair pair = new ClothSphereColliderPair( collider, collider );
			goalnet.sphereColliders = new ClothSphereColliderPair[] { pair };
			// GetComponentInChildren also checks goalnet's own object, so this can be goalnet
			// itself; StrechingNet moves the net through this reference.
			basketballNet = goalnet.GetComponentInChildren<Cloth>();
		}

		if( goalpost != null )
		{
			// The handler added here receives basketballNet, which is null when the goal-net setup
			// above was skipped.
			StandAnimEventHandler handler = goalpost.gameObject.AddComponent<StandAnimEventHandler>();
			handler.basketballNet = basketballNet;
		}

		// 카메라 갯수 체크
		if (Singleton<CameraManager>.Instance)
		{ 
			// When a CameraManager exists, every camera not under one is destroyed, so cameras
			// brought in by the stage scene do not render alongside it.
			Camera[] cameras = GameObject.FindObjectsOfType<Camera>();
			for (int i = 0; i < cameras.Length; i++)
			{
				if (cameras[i].GetComponentInParent<CameraManager>() == null)
				{
					GameObject.Destroy(cameras[i].gameObject);
				}
			}
		}
		// Must come before any bound check, because it resizes characterMovableArea and the
		// three-point capsule from the table.
		SetStageData();

        if (zone_obj != null)
        {
            for (int i = 0; i < zone_obj.Length; i++)
            {
                zone_obj[i].SetActive(false);
            }
        }

		// Rim and backboard colliders start off; SetActiveColliders is the way to switch them back
		// on.
		if (rimCollider != null) rimCollider.gameObject.SetActive( false );
		if (backboardCollider != null) backboardCollider.gameObject.SetActive( false );
    }

	/// <summary>
	/// Switches the rim and backboard collider objects together; a missing one is skipped.
	/// </summary>
	public void SetActiveColliders(bool value)
	{
		if (m_Hook_SetActiveColliders != null)
		{
			m_Hook_SetActiveColliders.Call(this, value);
			return;
		}
		if (m_Fix_SetActiveColliders != null)
		{
			m_Fix_SetActiveColliders.Call(this, value);
		}
		if (rimCollider != null) rimCollider.gameObject.SetActive(value);
		if (backboardCollider != null) backboardCollider.gameObject.SetActive(value);
	}

	/// <summary>
	/// Measures the angle between rim.forward and the vector from the rim (height zeroed) to pos,
	/// and returns true at 90 degrees or less, that is when pos lies on the side the rim faces. The
	/// y of pos is not zeroed, so a raised position changes the angle.
	/// </summary>
	public bool IsBehideRim(Vector3 pos)
	{
		if (m_Hook_IsBehideRim != null)
		{
			return Convert.ToBoolean(m_Hook_IsBehideRim.Call(this, pos)[0]);
		}
		if (m_Fix_IsBehideRim != null)
		{
			m_Fix_IsBehideRim.Call(this, pos);
		}
		float angle = Vector3.Angle(rim.forward, pos - rim.position.YZero());

		DebugUI.Text("FeverAngle@@@@@:", angle);

		if (angle <= 90)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same angle as IsBehideRim but tested against limitAngle; with a limit of 45, a point 30
	/// degrees off rim.forward gives true and one 60 degrees off gives false.
	/// </summary>
	public bool Angle_limitation(Vector3 pos, float limitAngle)
	{
		if (m_Hook_Angle_limitation != null)
		{
			return Convert.ToBoolean(m_Hook_Angle_limitation.Call(this, pos, limitAngle)[0]);
		}
		if (m_Fix_Angle_limitation != null)
		{
			m_Fix_Angle_limitation.Call(this, pos, limitAngle);
		}
		float angle = Vector3.Angle(rim.forward, pos - rim.position.YZero());

		DebugUI.Text("FeverAngle@@@@@:", angle);

		if (angle <= limitAngle)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Checks only x and z against characterMovableArea; points exactly on an edge count as inside,
	/// and height is ignored.
	/// </summary>
	public bool IsGoingOutOfStage(Vector3 position)
	{
		if (m_Hook_IsGoingOutOfStage != null)
		{
			return Convert.ToBoolean(m_Hook_IsGoingOutOfStage.Call(this, position)[0]);
		}
		if (m_Fix_IsGoingOutOfStage != null)
		{
			m_Fix_IsGoingOutOfStage.Call(this, position);
		}
		if (position.x < minX || position.x > maxX)
		{
			return true;
		}
		if (position.z < minZ || position.z > maxZ)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Calculates the distance from the three point line.
	/// </summary>
	/// <returns>The distance from three point line.</returns>
	/// <param name="position">Position.</param>
	const float MAX_DISTANCE = 20f;

	/// <summary>
	/// Returns the horizontal distance from position to the three-point line and writes the side
	/// and the hit point into the out values. The hook variant must return distance, inside flag
	/// and point in that order.
	/// </summary>
	public float CalcDistanceFromThreePointLine(Vector3 position, out bool isInsideThreePointLine, out Vector3 point)
	{
		if (m_Hook_CalcDistanceFromThreePointLine != null)
		{
			object[] objs = m_Hook_CalcDistanceFromThreePointLine.Call(this, position);
			isInsideThreePointLine = Convert.ToBoolean(objs[1]);
			point = (Vector3)objs[2];
			return Convert.ToSingle(objs[0]);
		}
		if (m_Fix_CalcDistanceFromThreePointLine != null)
		{
			m_Fix_CalcDistanceFromThreePointLine.Call(this, position);
		}
		position = position.YZero ();
		isInsideThreePointLine = IsInsideThreePointLine( position );
		float distance;
		Vector3 direction;
		// For z at or above meshRectMinZ the line runs along z, so the ray goes sideways by the
		// half of the court; below that, the ray runs radially through the rim.
		if ( isInsideThreePointLine )
        {
			if ( position.z >= meshRectMinZ )
			{
				if ( position.x > meshCenterX )
				{
					direction = (Vector3.right);
				}
				else
				{
					direction = (Vector3.left );
				}
			}
			else
			{
				direction = -( rim.position.YZero() - position ).normalized;
			}
		}
		else
		{
			if ( position.z >= meshRectMinZ )
			{
				if ( position.x > meshCenterX )
				{
					direction = (Vector3.left);
				}
				else
				{
					direction = (Vector3.right);
				
				}
			}
			else if( position.z >= meshRectMinZ )
			{
				if ( position.x > meshCenterX )
				{
					direction = (Vector3.left);
				}
				else
				{
					direction = (Vector3.right);
				}
			}
			else
			{
				direction = ( rim.position.YZero() - position ).normalized;
			}
		}

		// A ray that starts inside a collider does not report it, so an inside point is moved 10
		// units outward and the ray is cast back in. For example, (3,0,12) with meshCenterX 0
		// moves to (13,0,12) and casts left; if the line is at x 6.7, the distance is 3.7 once the
		// offset is removed.
		Vector3 offset = Vector3.zero;
		if ( isInsideThreePointLine )
		{
			offset = (direction * 10).YZero();
			position += offset;
			direction = -direction;
		}

		Ray ray = new Ray( position, direction );
		RaycastHit hit;
		Physics.Raycast( ray, out hit, MAX_DISTANCE, (int)threePointLayerMask);

		point = hit.point.YZero();
		if ( isInsideThreePointLine )
		{
			position -= offset;
		}
		distance = Vector3.Distance( position, point );

		return distance;
	}

	/// <summary>
	/// Clamps x and z to characterMovableArea and y to zero or more; e.g. (12,−1,5) in an area
	/// spanning x −7.5..7.5 becomes (7.5,0,5). The three-point bounds are skipped while replaying,
	/// so replays keep recorded positions on either side of the line.
	/// </summary>
	public Vector3 ZBoundStage(Character character, Vector3 pos, bool boundInside3PointLine=false, bool boundOutside3PointLine=false)
	{
		Vector3 pos_ = pos;
		pos_.x = Mathf.Clamp( pos_.x, minX, maxX );
		pos_.y = Mathf.Max( 0, pos_.y );
		pos_.z = Mathf.Clamp( pos_.z, minZ, maxZ );
		if (!ReplayManager.isReplayingMode)
		{
			if( boundInside3PointLine )
			{
				pos_ = ZBoundInside3PointLine( character, pos_ );
			}
			if( boundOutside3PointLine )
			{
				pos_ = ZBoundOutside3PointLine( character, pos_ );
			}
		}

		return pos_;
	}

    /// <summary>
    /// Same as ZBoundStage but clamped to ballRestrictedArea, and the three-point bounds apply even
    /// while replaying.
    /// </summary>
    public Vector3 ZBoundStageInBall(Character character, Vector3 pos, bool boundInside3PointLine = false, bool boundOutside3PointLine = false)
    {
        Vector3 pos_ = pos;
        pos_.x = Mathf.Clamp(pos_.x, ballMinX, ballMaxX);
        pos_.y = Mathf.Max(0, pos_.y);
        pos_.z = Mathf.Clamp(pos_.z, ballMinZ, ballMaxZ);

        if (boundInside3PointLine)
        {
            pos_ = ZBoundInside3PointLine(character, pos_);
        }
        if (boundOutside3PointLine)
        {
            pos_ = ZBoundOutside3PointLine(character, pos_);
        }
        return pos_;
    }


	/// <summary>
	/// Shifts the capsule's flat center toward −z by half the length of its straight section,
	/// (height − 2·radius)/2; a height of 10 and radius of 3 move it by 2.
	/// </summary>
	private Vector3 GetCenterPoint()
	{
		if (m_Hook_GetCenterPoint != null)
		{
			return (Vector3)m_Hook_GetCenterPoint.Call(this)[0];
		}
		if (m_Fix_GetCenterPoint != null)
		{
			m_Fix_GetCenterPoint.Call(this);
		}
		return threePointCapsule.bounds.center.YZero() + Vector3.back * (threePointCapsule.height - threePointCapsule.radius * 2f) / 2f;
	}

	/// <summary>
	/// Casts from pos toward the rim, up to the rim's distance, against ThreePointCollideMesh only.
	/// A hit means pos is outside the line, so pos is moved onto the hit point with its original
	/// height. Within 0.05 of the rim no ray is cast, which avoids a zero-length direction.
	/// </summary>
	private Vector3 ZBoundInside3PointLine(Character character, Vector3 pos)
	{
		if (m_Hook_ZBoundInside3PointLine != null)
		{
			return (Vector3)m_Hook_ZBoundInside3PointLine.Call(this, character, pos)[0];
		}
		if (m_Fix_ZBoundInside3PointLine != null)
		{
			m_Fix_ZBoundInside3PointLine.Call(this, character, pos);
		}
		Vector3 retPostion = pos.YZero ();
		bool hitResult = false;
		Vector3 source, direction;

		source = Singleton<Stage>.Instance.rim.position.YZero();

		float distance;
		direction = source - retPostion;
		distance = Vector3.Distance( source, retPostion );

		if( distance > 0.05f )
		{ 
			Ray ray = new Ray( retPostion, direction );
			RaycastHit hitInfo;

			hitResult = ThreePointCollideMesh.Raycast( ray, out hitInfo, distance );
			if( hitResult )
			{ 
				if (character != null)
				{ 
					// Records where the character met the line so its own code can read it.
					character.m_vHit = hitInfo.point;
				}

				if (DebugUI.isOn && character != null)
				{
					DebugUI.Text("characterPosition", string.Format("{0} : ({1},{2},{3})", character.nickName, Math.Round(character.position.x, 3), Math.Round(character.position.y, 3), Math.Round(character.position.z, 3)));
					DebugUI.Text("hitInfoPoint", hitInfo.point);
				}

				retPostion = hitInfo.point;
				retPostion.y = pos.y;
			}
		}

		return retPostion;
	}

	/// <summary>
	/// Pushes a point inside the three-point line out onto it. When the ray toward the rim hits
	/// nothing, the point moves away from the rim by its offset times a quarter of its distance.
	/// For example, at distance 4 it moves to distance 8, and at distance 2 to 3. It is then cast
	/// back toward the rim and snapped to the hit. If the pushed point is still inside, nothing is
	/// hit and the position comes back unchanged.
	/// </summary>
	public Vector3 ZBoundOutside3PointLine(Character character, Vector3 pos)
	{
		Vector3 retPosition = pos.YZero ();
		bool hitResult = false;

		Vector3 source, direction;
		source = Singleton<Stage>.Instance.rim.position.YZero();

		float distance;
		direction = source - retPosition;
		distance = Vector3.Distance( source, retPosition );

		if( distance > 0.05f )
		{ 
			Ray ray = new Ray( retPosition, direction );
			RaycastHit hitInfo;

			hitResult = ThreePointCollideMesh.Raycast( ray, out hitInfo, distance );
			if( !hitResult )
			{
				float radius = 0;
				float sourceDist = Vector3.Distance( source, retPosition );
				// inverseDir is not normalized, so the push grows with the square of the distance:
				// distance d moves the point by d·d/4.
				if( sourceDist > 0 ) { radius = sourceDist / 4; }

				Vector3 inverseDir = retPosition - source;
				Vector3 pos_ = retPosition + inverseDir * radius;

				pos_.y = 0;
				distance = Vector3.Distance( source, pos_ );
				if( distance > 0.05f )
				{
					direction = source - pos_;
					ray = new Ray( pos_, direction );
					hitResult = ThreePointCollideMesh.Raycast( ray, out hitInfo, direction.magnitude );

					if( hitResult )
					{
						retPosition = hitInfo.point;
						retPosition.y = pos.y;
						if( character != null )
						{
							character.m_vHit = hitInfo.point;
						}
					}
				}
			}
		}

		return retPosition;
	}

	/// <summary>
	/// Picks x and z uniformly within radious of center on each axis, keeps center's y, then bounds
	/// the result like ZBoundStage. Passing a null character means no character's hit point is
	/// written.
	/// </summary>
	public static Vector3 GetRandomPosition(Vector3 center, float radious, bool boundInside3PointLine=false, bool boundOutside3PointLine=false)
	{
		Vector3 pos = new Vector3(center.x + UnityEngine.Random.Range(-radious, radious), center.y, center.z + UnityEngine.Random.Range(-radious, radious));

		pos = Singleton<Stage>.Instance.ZBoundStage(null, pos, boundInside3PointLine, boundOutside3PointLine);
		
		return pos;
	}

	/// <summary>
	/// Returns the point offset units from the rim toward startPosition, with the rim's height
	/// zeroed. A rim at z 10, a start at z 4 and offset 2 give z 8. The start's y is kept in the
	/// direction, so a raised start gives a nonzero y.
	/// </summary>
	public Vector3 GetLinealToRim(Vector3 startPosition, float offset) {

		Vector3 position = rim.position.YZero();
		Vector3 direction = (startPosition - position).normalized;
		position += direction * offset;
		return position;
	}

	/// <summary>
	/// Flat vector from pos to the rim; both heights are zeroed, so only x and z matter.
	/// </summary>
	public Vector3 ToRim(Vector3 pos)
	{
		if (m_Hook_ToRim != null)
		{
			return (Vector3)m_Hook_ToRim.Call(this, pos)[0];
		}
		if (m_Fix_ToRim != null)
		{
			m_Fix_ToRim.Call(this, pos);
		}
		return Singleton<Stage>.Instance.rim.position.YZero() - pos.YZero();
	}

	/// <summary>
	/// Goes through ToRim, so hooks set on ToRim also change this result.
	/// </summary>
	public float DistanceToRim(Vector3 pos)
	{
		if (m_Hook_DistanceToRim != null)
		{
			return Convert.ToSingle(m_Hook_DistanceToRim.Call(this, pos)[0]);
		}
		if (m_Fix_DistanceToRim != null)
		{
			m_Fix_DistanceToRim.Call(this, pos);
		}
		return ToRim(pos).magnitude;
	}

	/// <summary>
	/// Static so it can be called without an instance; it returns false while no Stage or rim
	/// exists. A distance of 1.99 gives true, and 2.0 gives false.
	/// </summary>
	public static bool IsPostzone(Vector3 pos)
	{
		if (m_Hook_IsPostzone != null)
		{
			return Convert.ToBoolean(m_Hook_IsPostzone.Call(pos)[0]);
		}
		if (m_Fix_IsPostzone != null)
		{
			m_Fix_IsPostzone.Call(pos);
		}
		if (Singleton<Stage>.Instance == null || Singleton<Stage>.Instance.rim == null)
		{
			return false;
		}
		float distance = Singleton<Stage>.Instance.DistanceToRim(pos);
		return distance < POSTZONE_RANGE;
	}


	/// <summary>
	/// Measures the flat distance to the rim and defers to the float overload, so that overload's
	/// hooks apply here too.
	/// </summary>
	public bool IsInsideNearZone(Vector3 pos)
	{
		if (m_Hook_IsInsideNearZone != null)
		{
			return Convert.ToBoolean(m_Hook_IsInsideNearZone.Call(this, pos)[0]);
		}
		if (m_Fix_IsInsideNearZone != null)
		{
			m_Fix_IsInsideNearZone.Call(this, pos);
		}
		var distanceToRim = Vector3.Distance(pos.YZero(), rim.position.YZero());
		return IsInsideNearZone(distanceToRim);
	}

	/// <summary>
	/// 림에서 3미터
	/// </summary>
	/// <param name="distanceToRim"></param>
	/// <returns></returns>
	public bool IsInsideNearZone(float distanceToRim) {
		if (m_Hook_IsInsideNearZone_1 != null)
		{
			return Convert.ToBoolean(m_Hook_IsInsideNearZone_1.Call(this, distanceToRim)[0]);
		}
		if (m_Fix_IsInsideNearZone_1 != null)
		{
			m_Fix_IsInsideNearZone_1.Call(this, distanceToRim);
		}
		// Inclusive limit: exactly 3 units still counts as near.
		return distanceToRim <= 3.0f;
	}

	/// <summary>
	/// 점프샷 사이드z
	/// </summary>
	/// <param name="distanceToRim"></param>
	/// <returns></returns>
	public bool IsInsidejumpshotSideZone(float distanceToRim) {
		if (m_Hook_IsInsidejumpshotSideZone != null)
		{
			return Convert.ToBoolean(m_Hook_IsInsidejumpshotSideZone.Call(this, distanceToRim)[0]);
		}
		if (m_Fix_IsInsidejumpshotSideZone != null)
		{
			m_Fix_IsInsidejumpshotSideZone.Call(this, distanceToRim);
		}
		// Inclusive limit of 3.5 units, slightly wider than the near zone.
		return distanceToRim <= 3.5f;
	}

	/// <summary>
	/// 림에서 0.4미터 근거리
	/// </summary>
	/// <param name="pos"></param>
	/// <returns></returns>
	public bool IsInsideBottomZone(Vector3 pos) {
		if (m_Hook_IsInsideBottomZone != null)
		{
			return Convert.ToBoolean(m_Hook_IsInsideBottomZone.Call(this, pos)[0]);
		}
		if (m_Fix_IsInsideBottomZone != null)
		{
			m_Fix_IsInsideBottomZone.Call(this, pos);
		}
		// Flat distance handed to the float overload, whose hooks and 0.4 inclusive limit decide
		// the result.
		var distanceToRim = Vector3.Distance(pos.YZero(), rim.position.YZero());
		return IsInsideBottomZone(distanceToRim);
	}

	public bool IsInsideBottomZone(float distanceToRim) {
		if (m_Hook_IsInsideBottomZone_1 != null)
		{
			return Convert.ToBoolean(m_Hook_IsInsideBottomZone_1.Call(this, distanceToRim)[0]);
		}
		if (m_Fix_IsInsideBottomZone_1 != null)
		{
			m_Fix_IsInsideBottomZone_1.Call(this, distanceToRim);
		}
		return distanceToRim <= 0.4f;
	}

	/// <summary>
	/// Exact complement of IsInsideThreePointLine in its unhooked form: true when the ray toward
	/// the rim crosses the line, i.e. the position is beyond it.
	/// </summary>
	public bool IsInsideThreePointZone(Vector3 pos) {
		if (m_Hook_IsInsideThreePointZone != null)
		{
			return Convert.ToBoolean(m_Hook_IsInsideThreePointZone.Call(this, pos)[0]);
		}
		if (m_Fix_IsInsideThreePointZone != null)
		{
			m_Fix_IsInsideThreePointZone.Call(this, pos);
		}
		return !IsInside(ThreePointCollideMesh, pos.YZero());
	}

	/// <summary>
	/// Tests the character's current transform position and ignores pos; a null character always
	/// gives true.
	/// </summary>
	public bool ZInsideThreePointLine( Character character, Vector3 pos) {
		if (m_Hook_ZInsideThreePointLine != null)
		{
			return Convert.ToBoolean(m_Hook_ZInsideThreePointLine.Call(this, character, pos)[0]);
		}
		if (m_Fix_ZInsideThreePointLine != null)
		{
			m_Fix_ZInsideThreePointLine.Call(this, character, pos);
		}
		return IsThreePointInside( character, pos.YZero() );
	}

	public bool IsInsideThreePointLine(Vector3 pos) {
		if (m_Hook_IsInsideThreePointLine != null)
		{
			return Convert.ToBoolean(m_Hook_IsInsideThreePointLine.Call(this, pos)[0]);
		}
		if (m_Fix_IsInsideThreePointLine != null)
		{
			m_Fix_IsInsideThreePointLine.Call(this, pos);
		}
		return IsInside(ThreePointCollideMesh, pos.YZero());
    }

	/// <summary>
	/// Casts from point toward the rim against test, limited to their distance; no hit means
	/// nothing lies between them, so the point counts as inside. Points within 0.05 of the rim
	/// count as inside without a cast.
	/// </summary>
	private static bool IsInside( Collider test, Vector3 point ) {
		if (m_Hook_IsInside != null)
		{
			return Convert.ToBoolean(m_Hook_IsInside.Call(test, point)[0]);
		}
		if (m_Fix_IsInside != null)
		{
			m_Fix_IsInside.Call(test, point);
		}
		Vector3 direction;
		bool hitResult = false;

		Vector3 source;
		source = Singleton<Stage>.Instance.rim.position.YZero();
		
		float distance;
		direction = source - point;
		distance = Vector3.Distance( source, point );

		if( distance > 0.05f )
		{ 
			Ray ray = new Ray( point, direction );
			RaycastHit hitInfo;

			hitResult = test.Raycast( ray, out hitInfo, distance );
			if (hitResult)
			{
				Singleton<Stage>.Instance.m_vHitPoint = hitInfo.point;
			}
		}
		return !hitResult;
	}

	/// <summary>
	/// Casts from the character's flat position to the rim against the line mesh; a hit writes
	/// m_vHit and reports the character as outside.
	/// </summary>
	private bool IsThreePointInside(Character character, Vector3 point)
    {
		Vector3 direction;
		bool hitResult = false;

		if( character != null )
		{
			Vector3 position = character.transform.position;
			position.y = 0;

			Vector3 destination = Singleton<Stage>.Instance.rim.position.YZero();
		
			direction = destination - position;
			Ray ray = new Ray( position, direction );
			RaycastHit hitInfo;
			hitResult = ThreePointCollideMesh.Raycast( ray, out hitInfo, direction.magnitude );
			if( hitResult )
			{
				character.m_vHit = hitInfo.point;
			}
		}
		return !hitResult;
	}

	/// <summary>
	/// GetComponentsInChildren skips inactive objects by default, so renderers under inactive
	/// children keep their state.
	/// </summary>
	public void RenderStage(bool isRender)
	{
		if (m_Hook_RenderStage != null)
		{
			m_Hook_RenderStage.Call(this, isRender);
			return;
		}
		if (m_Fix_RenderStage != null)
		{
			m_Fix_RenderStage.Call(this, isRender);
		}
		var renderers = stage.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].enabled = isRender;
		}
	}

	/// <summary>
	/// 경기 시작 전에 Dictionary에 CharacterBehaviour.ID에 맞는 하위 파티클 프리팹 로드 
	/// </summary>
	/// <param name="charBehavID"></param>
	/// <param name="prefabName"></param>
	public void InitializeGoalInEffect(CharacterBehaviour.ID charBehavID , string prefabName)
	{
		// An ID is registered once; later calls for it do nothing. If the effect lookup returns
		// null, neither dictionary changes and a later call for the same ID tries again.
		if( !goalInDictionary.ContainsKey (charBehavID)) 
		{
			if( !particleDictionary.ContainsKey (prefabName)) 
			{
				UnityEngine.Object go = GameManager.Instance.effect.Get (prefabName);
				if (go != null) 
				{
					GameObject clone = ((GameObject)GameObject.Instantiate (go));
					ParticleSystem particle = clone.GetComponentInChildren<ParticleSystem>();
					clone.transform.SetParent (rim.transform);
					clone.transform.Reset ();
					clone.SetActive (false);

					particleDictionary.Add (prefabName, particle);
				}
			}

			if (particleDictionary.ContainsKey (prefabName))
			{
				goalInDictionary.Add(charBehavID , particleDictionary[prefabName]);
			}
		}
	}

	/// <summary>
	/// Goal-post clip and delay per base animation name, filled by InitializeRim and read by
	/// OnGoalIn.
	/// </summary>
	Dictionary<string, StateInfoStruct> stateInfoDictionary = new Dictionary<string, StateInfoStruct>();

    /// <summary>
    /// 림 앞 or 뒤 초기화
    /// </summary>
    /// <param name="clipName"></param>
	public void InitializeRim(string clipName)
	{
		if (m_Hook_InitializeRim != null)
		{
			m_Hook_InitializeRim.Call(this, clipName);
			return;
		}
		if (m_Fix_InitializeRim != null)
		{
			m_Fix_InitializeRim.Call(this, clipName);
		}

		// Drops everything from the first dot, so "Layup.Right" and "Layup.Left" share the key
		// "Layup". OnGoalIn strips names the same way so the keys match.
		clipName = clipName.Contains (".") ? clipName.Remove (clipName.IndexOf (".")) : clipName;
        if (!stateInfoDictionary.ContainsKey(clipName))
        {
            CharacterAnimationLoadTable.Row row = CharacterAnimationLoadTable.Find_animation_name(clipName);
            if (row != null)
            {
                // Only rows with a rim clip are cached; a name with no row or no clip is looked up
                // again on each call.
                if (!string.IsNullOrEmpty(row.rimClipName))
                {
                    stateInfoDictionary.Add(clipName, new StateInfoStruct(row.rimClipName, row.rimDelay));
                }
            }
        }
	}

    /// <summary>
    /// GoalIn 또는 Dunk시의 림가까이 또는 림 뒤에 GoalPost의 Animation 설정
    /// </summary>
    /// <param name="characterState"></param>
    public void OnGoalIn(CharacterState characterState)
    {
		if (m_Hook_OnGoalIn != null)
		{
			m_Hook_OnGoalIn.Call(this, characterState);
			return;
		}
		if (m_Fix_OnGoalIn != null)
		{
			m_Fix_OnGoalIn.Call(this, characterState);
		}
        // Only animations cached by InitializeRim start the goal-post sequence; any other goal-in
        // does nothing here.
        if (!string.IsNullOrEmpty(characterState.charanim))
        {
            string behaviour = characterState.charanim.Contains(".") ? characterState.charanim.Remove(characterState.charanim.IndexOf(".")) : characterState.charanim;
            if (stateInfoDictionary.ContainsKey(behaviour))
            {
                bool isDunk = characterState.behaviour.IsAction(CharacterState.ActionType.Dunk);
                StateInfoStruct stateInfo = stateInfoDictionary[behaviour];

                // Stops a pending sequence first so that only the latest goal's clip plays, after
                // its own delay.
                if (goalInCoroutine != null)
                    StopCoroutine(goalInCoroutine);
                goalInCoroutine = StartCoroutine(GoalInCoroutine(isDunk, stateInfo.clipName, stateInfo.delay));
            }
        }
	}

	Coroutine goalInCoroutine = null;

	/// <summary>
	/// For dunks, plays the success or fail sound and an effect right away; then, for every goal,
	/// it waits delay seconds and plays clipName on the goal post.
	/// </summary>
	private IEnumerator GoalInCoroutine(bool isDunk, string clipName, float delay)
	{
		if (m_Hook_GoalInCoroutine != null)
		{
			m_Hook_GoalInCoroutine.Call(this, isDunk, clipName, delay);
			yield break;
		}
		if (m_Fix_GoalInCoroutine != null)
		{
			m_Fix_GoalInCoroutine.Call(this, isDunk, clipName, delay);
		}
		// Dunk Effect
		if (isDunk)
		{
			// Must run before isFeverDunk is read, because it updates that flag. A dunk that does
			// not count leaves the flag from the previous counted dunk.
			bool isOverhead = IsDunkSuccess();
			string soundName = isOverhead ? "dunk" : "dunk_fail";
			Sound.Play(soundName, true);
			ParticleSystem particle = null;
			if (isFeverDunk)
			{
				Character character = Character.GetByID(Singleton<Ball>.Instance.state.charID);
				if (goalInDictionary.ContainsKey(character.state.behaviour ))
				{
					particle = goalInDictionary[character.state.behaviour];
				}
			}
			else
			{
				particle = dunkParticle;
			}
			// Effects filtered out by the in-game effect setting are skipped, but sound and voice
			// still play.
			if (particle != null && IsAlwaysOn(particle))
			{
				particle.transform.parent.gameObject.SetActive(true);
				particle.Play();
			}

			if (!isOverhead)
			{
				GameManager.Instance.npcController.mcu.PlaySound("FallDown", MCU.Voice.Type.DunkFail);
			}
		}

		// If GoalPostPlay finds the goal post already playing, the clip is dropped, not queued.
		yield return new WaitForSeconds(delay);
		GoalPostPlay(clipName);
		goalInCoroutine = null;
	}

	// 스테이지마다 3점slot 데이터 부르기
	private void SetStageData()
	{
		if (m_Hook_SetStageData != null)
		{
			m_Hook_SetStageData.Call(this);
			return;
		}
		if (m_Fix_SetStageData != null)
		{
			m_Fix_SetStageData.Call(this);
		}

		StageTable.Row stageRow = null;

		// Only the first row is read, so every stage uses the same dimensions. The table's sizey
		// becomes the area's z size and its height is fixed at 0.5.
		stageRow = StageTable.GetRowList()[0];

		characterMovableArea.center = new Vector3(0f, 0f, stageRow.centerz);
		characterMovableArea.size = new Vector3(stageRow.sizex, 0.5f, stageRow.sizey);
		threePointCapsule.radius = stageRow.three;
		
		_nearRange = stageRow.near;
	}

	/// <summary>
	/// A dunk counts when the last owner is dunking and the ball is marked as a goal. With no last
	/// owner, it counts when the ball is in its shoot behaviour and marked as a goal.
	/// </summary>
	private bool IsDunkSuccess()
	{ 
		if (m_Hook_IsDunkSuccess != null)
		{
			return Convert.ToBoolean(m_Hook_IsDunkSuccess.Call(this)[0]);
		}
		if (m_Fix_IsDunkSuccess != null)
		{
			m_Fix_IsDunkSuccess.Call(this);
		}
		Ball ball = Singleton<Ball>.Instance;
		Character owner = ball.lastOwner;
		bool goalIn = false;

		// 마지막으로 공을 잡은 선수가 있을 때
		if (owner)
		{
			// 해당 선수가 덩크 하고있는 중이며, 골이 인정 되면 덩크 성공
			if (owner.state.behaviour.GetActionType() == CharacterState.ActionType.Dunk && ball.state.goalIn)
			{
				goalIn = true;
			}
		}
		// 선수는 시야에서 사라졌지만 공이 공중을 돌아 골이 성공 했을 때 덩크 성공
		else if (ball.state.behaviour == BallBehaviour.ID.SHOOT &&  ball.state.goalIn)
		{
			goalIn = true;
		}

		// 피버덩크는 골 시점의 캐릭터의 상태에따라 다르기 때문에 덩크가 성공했을 시점에 저장
		if (goalIn)
		{
			if (owner && owner.skill.IsFeverSkill(owner.state.behaviour))
			{
				isFeverDunk = true;
			}
			else
			{
				isFeverDunk = false;
			}
		}

		return goalIn;
	}

	/// <summary>
	/// The basic-training behaviour sees every event first, then the shared handling below still
	/// runs.
	/// </summary>
	private void OnAnimEvent(string evt)
	{
		if (m_Hook_OnAnimEvent != null)
		{
			m_Hook_OnAnimEvent.Call(this, evt);
			return;
		}
		if (m_Fix_OnAnimEvent != null)
		{
			m_Fix_OnAnimEvent.Call(this, evt);
		}
		if (GameModeHelper.isBasicTraining)
		{
			GameManager.Instance.basicTrainingManager.currentTrainingBehaviour.OnAnimEvent(evt);
		}

		switch (evt)
		{
			// Moves the backboard effect to the ball and restarts it, so quick repeated hits each
			// show from the start.
			case "BackboardCollision":
				if (backboardParticle != null)
				{
					backboardParticle.transform.position = Singleton<Ball>.Instance.transform.position;
					if (backboardParticle.isPlaying)
						backboardParticle.Stop();
					backboardParticle.Play();
				}
				break;
			case "RimCollision":
				// Plays the goal-post state named "RimCollision", unless the goal post is already
				// playing.
				GoalPostPlay(evt);
				if (rimParticle != null)
				{
					if (rimParticle.isPlaying)
						rimParticle.Stop();
					rimParticle.Play();
				}
				break;
			case "GoalIn":
				PlayGoalInEffect();

				// Outside training every zone object is hidden; passing false for index 11 leaves
				// all of them off. Clearing the handle first lets a later timed call start a new
				// timer.
				if (!GameModeHelper.isTraining)
				{
					setActiveStageObjectsCoroutine = null;
					SetActiveStageObjects(11, false);
				}

				// Stops any goal-post delay, zone timer or net motion still running before the new
				// ones start.
				StopAllCoroutines();
				if (setActiveStageObjectsCoroutine != null)
				{
					setActiveStageObjectsCoroutine = null;
					SetActiveStageObjects(11, false);
				}
				StartCoroutine(StrechingNet());

				Character character = Character.GetByID(Singleton<Ball>.Instance.state.charID);
				if (character != null)
				{
					OnGoalIn(character.state);
				}
				break;
		}
	}

	/// <summary>
	/// Fever skills use the per-behaviour effect from goalInDictionary. Otherwise only a non-dunk
	/// three-pointer uses goalInParticle, and nothing plays when goalInEffectPrefab is unset.
	/// </summary>
	private void PlayGoalInEffect()
	{
		if (m_Hook_PlayGoalInEffect != null)
		{
			m_Hook_PlayGoalInEffect.Call(this);
			return;
		}
		if (m_Fix_PlayGoalInEffect != null)
		{
			m_Fix_PlayGoalInEffect.Call(this);
		}
		Ball ball = Singleton<Ball>.Instance;
		ParticleSystem particle = null;
		if (ball.lastOwner != null && ball.lastOwner.skill.IsFeverSkill(ball.state.charBehaviour))
		{
			if (goalInDictionary.ContainsKey(ball.state.charBehaviour))
			{
				particle = goalInDictionary[ball.state.charBehaviour];
			}
		}
		else
		{
			if (goalInEffectPrefab != null)
			{
				if (ball.state.type != BallBehaviour.Type.DUNK)
				{
					if (ball.state.threePoint)
					{
						particle = goalInParticle;
					}
				}
			}
			else
			{
				return;
			}
		}
		if (particle == null)
		{
			return;
		}
		if (!IsAlwaysOn(particle))
		{
			return;
		}
		if (!particle.transform.parent.gameObject.activeSelf)
		{
			particle.transform.parent.gameObject.SetActive(true);
		}
		particle.Play();
	}

	/// <summary>
	/// Looks up the effect's parent in FXTable, removing the "(Clone)" suffix Unity adds to
	/// instantiated names. Setting 1 always plays, 2 plays only rows marked alwaysOn, and 3 never
	/// plays. Any other setting, or a missing row, plays.
	/// </summary>
	private bool IsAlwaysOn(ParticleSystem particleSystem)
	{
		if (m_Hook_IsAlwaysOn != null)
		{
			return Convert.ToBoolean(m_Hook_IsAlwaysOn.Call(this, particleSystem)[0]);
		}
		if (m_Fix_IsAlwaysOn != null)
		{
			m_Fix_IsAlwaysOn.Call(this, particleSystem);
		}
		bool alwaysOn = true;
		FXTable.Row row = FXTable.Find_fileName(particleSystem.transform.parent.name.Replace("(Clone)", string.Empty));
		if (row != null)
		{
			int iN_GAME_EFFECT = GlobalConfigureManager.IN_GAME_EFFECT;
			if (iN_GAME_EFFECT != 1)
			{
				if (iN_GAME_EFFECT != 2)
				{
					if (iN_GAME_EFFECT == 3)
					{
						alwaysOn = false;
					}
				}
				else
				{
					if (!row.alwaysOn)
					{
						alwaysOn = false;
					}
				}
			}
			else
			{
				alwaysOn = true;
			}
		}
		return alwaysOn;
	}

	/// <summary>
	/// Pushes the net up at 50 for 0.1 s, rests 0.5 s, pulls it down at 50 for 0.1 s, then clears
	/// the acceleration, about 0.7 s in all.
	/// </summary>
	private IEnumerator StrechingNet() {
		if (m_Hook_StrechingNet != null)
		{
			m_Hook_StrechingNet.Call(this);
			yield break;
		}
		if (m_Fix_StrechingNet != null)
		{
			m_Fix_StrechingNet.Call(this);
		}
		if (basketballNet != null)
		{
			basketballNet.externalAcceleration = Vector3.up * 50f;
			yield return new WaitForSeconds(0.1f);

			basketballNet.externalAcceleration = Vector3.zero;
			yield return new WaitForSeconds(0.5f);

			basketballNet.externalAcceleration = Vector3.down * 50f;
			yield return new WaitForSeconds(0.1f);

			basketballNet.externalAcceleration = Vector3.zero;
			yield return null;
		}
	}

	/// <summary>
	/// 현재 진행중이면 duplickate를 방지하여 false리턴
	/// </summary>
	private bool GoalPostPlay(string evt)
	{
		if (m_Hook_GoalPostPlay != null)
		{
			return Convert.ToBoolean(m_Hook_GoalPostPlay.Call(this, evt)[0]);
		}
		if (m_Fix_GoalPostPlay != null)
		{
			m_Fix_GoalPostPlay.Call(this, evt);
		}
		// The return value says whether the clip started; true only when the goal post exists and
		// its isPlaying parameter is false.
		if (goalpost == null)
		{
			return false;
		}
		if (goalpost.GetBool("isPlaying"))
		{
			return false;
		}

		// Starts the state named evt on layer 0 from its beginning.
		goalpost.Play(evt, 0 , 0f );
		return true;
	}

	/// <summary>
	/// Handle of the single running zone timer; null means a timed SetActiveStageObjects call may
	/// start a new one.
	/// </summary>
	Coroutine setActiveStageObjectsCoroutine = null;
	/// <summary>
	/// 스테이지 오브젝트 인덱스로 활성화, 일정 시간 조건에 따라 
	/// </summary>
	/// <param name="index"></param>
	/// <param name="duration"></param>
	public void SetActiveStageObjects(int index, float duration, bool isOverride = false, bool value = true)
	{
		// Only one timer runs at a time: without isOverride, a call made while one runs is
		// ignored; with it, the old timer is stopped and replaced.
		if (setActiveStageObjectsCoroutine == null)
		{
			setActiveStageObjectsCoroutine = StartCoroutine(SetActiveStageObjectsCoroutine(index, duration, value));
		}
		else if (isOverride)
		{
			StopCoroutine(setActiveStageObjectsCoroutine);
			setActiveStageObjectsCoroutine = StartCoroutine(SetActiveStageObjectsCoroutine(index, duration, value));
		}
	}

	private IEnumerator SetActiveStageObjectsCoroutine(int index, float duration, bool value)
	{
		if (m_Hook_SetActiveStageObjectsCoroutine != null)
		{
			m_Hook_SetActiveStageObjectsCoroutine.Call(this, index, duration, value);
			yield break;
		}
		if (m_Fix_SetActiveStageObjectsCoroutine != null)
		{
			m_Fix_SetActiveStageObjectsCoroutine.Call(this, index, duration, value);
		}
		// Measured in real time, so pausing or slowing Time.timeScale does not lengthen the
		// display.
		float endTime = Time.realtimeSinceStartup + duration;
		SetActiveStageObjects(index, value);
		while (endTime > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		// The untimed overload first turns all objects off, so afterwards only index holds !value.
		// For example, index 5 with value true lights object 5 alone for duration seconds, and
		// then every object is off.
		SetActiveStageObjects(index, !value);
		setActiveStageObjectsCoroutine = null;
	}

    /// <summary>
    /// Priority is 2-point, then 3-point, then dunk; only the first true flag is shown. With zone
    /// objects present, all false passes index 999, which hides everything whenever zone_obj has
    /// fewer than 1000 entries.
    /// </summary>
    public void SetActiveStageObjects(bool _zone2Point, bool _zone3Point, bool _zoneDunk)
    {
		if (m_Hook_SetActiveStageObjects != null)
		{
			m_Hook_SetActiveStageObjects.Call(this, _zone2Point, _zone3Point, _zoneDunk);
			return;
		}
		if (m_Fix_SetActiveStageObjects != null)
		{
			m_Fix_SetActiveStageObjects.Call(this, _zone2Point, _zone3Point, _zoneDunk);
		}
        if (zone_obj.Length > 0)
        {
            if (_zone2Point)
            {
                SetActiveStageObjects(4, true);
            }
            else if (_zone3Point)
            {
                SetActiveStageObjects(5, true);
            }
            else if (_zoneDunk)
            {
                SetActiveStageObjects(8, true);
            }
            else
            {
                SetActiveStageObjects(999, true);
            }
        }
        else
        {
            // Without zone objects, each glowing zone is switched by its own flag, so several can
            // show at once.
            zone2Point.Active(_zone2Point);
            zone3Point.Active(_zone3Point);
            zoneDunk.Active(_zoneDunk);
        }
    }

    /// <summary>
    /// 스테이지 오브젝트 인덱스로 활성화
    /// </summary>
    /// <param name="index"></param>
    /// <summary>Stage objects by their index in zone_obj.</summary>
    public enum ActiveObject
    {
        /// <summary>The dunk zone, where an alley-oop is finished.</summary>
        AlleyoopDunk = 8,
    }

    /// <summary>
    /// Passes the enum value as the zone_obj index, so AlleyoopDunk targets entry 8.
    /// </summary>
    public void SetActiveStageObjects(ActiveObject obj, float duration, bool isOverride = false, bool value = true)
    {
        SetActiveStageObjects((int)obj, duration, isOverride, value);
    }

    /// <summary>
    /// Turns every zone object off and then sets only index; an index at or beyond the array length
    /// leaves all of them off.
    /// </summary>
    public void SetActiveStageObjects(int index, bool value = true)
    {
        if(zone_obj == null){ return; }

        for (int i = 0; i < zone_obj.Length; i++)
        {
            zone_obj[i].SetActive(false);
        }
        if (index >= zone_obj.Length) return;
        zone_obj[index].SetActive(value);
    }

	private void OnDisable()
	{
		if (m_Hook_OnDisable != null)
		{
			m_Hook_OnDisable.Call(this);
			return;
		}
		if (m_Fix_OnDisable != null)
		{
			m_Fix_OnDisable.Call(this);
		}
		// The zone timer handle is cleared after stopping, so the next timed call can start again
		// when the stage is re-enabled.
		StopAllCoroutines();
		setActiveStageObjectsCoroutine = null;
	}

    /// <summary>
    /// Pairs the goal-post clip with the seconds GoalInCoroutine waits before playing it.
    /// </summary>
    struct StateInfoStruct
    {
        public string clipName;
        public float delay;

        public StateInfoStruct(string clipName, float delay)
        {
            this.clipName = clipName;
            this.delay = delay;
        }
    }
}
}
