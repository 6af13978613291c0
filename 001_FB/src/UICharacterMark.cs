/*
 * Drives the floor marker under one character. It has three parts: a coloured circle whose look
 * comes from markData indexed by Mode; a circular-sector mesh that turns one of two colours
 * depending on whether an opponent stands inside the shot or range sector from MarkRangeTable; and
 * lists of marking or targeted characters that are pruned when they leave both sectors. Update and
 * the state handlers read the owner that Initialize stores. Each frame, Update pins the height,
 * turns toward the rim, recolours the sector and calls UpdateMode, which runs UpdateArc and from
 * there the list checks. Every method first checks static Lua functions: a hook replaces the body,
 * while a fix runs before it.
 */
using System.Collections.Generic;
using UnityEngine;namespace FB{
using LuaInterface;

public class UICharacterMark : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so with several markers it refers to whichever one awoke last.
    /// </summary>
    public static UICharacterMark instance = null;

    public float yaw;
    /// <summary>
    /// Vector from the owner's position to the rim, passed through YZero; it needs
    /// m_ownerCharacter, so it is valid only after Initialize.
    /// </summary>
    public Vector3 fromCharacterToRim { get { return (Singleton<Stage>.Instance.rim.position - m_ownerCharacter.position).YZero(); } }

    /// <summary>
    /// Entries are indexed by the numeric Mode value, and OnValidate names each entry after its
    /// mode.
    /// </summary>
    [System.Serializable]
    public class MarkData
    {
        [HideInInspector]
        public string name;
        public bool isAnim;
        public bool hasArc;
        public Color color;
        public Vector2 scale;
    }

    /// <summary>
    /// Values double as markData indices. UpdateMode reads markData[currentMode] even for None, so
    /// markData needs an entry at index 0 as well as at every mode that is set.
    /// </summary>
    public enum Mode
    {
        None = 0,
        User = 1,
        TeamMate = 2,
        OpponentBallHandler = 3,
        OpponentBallHandlerMarked = 4,
    }

    public MarkData[] markData;
    public MeshRenderer circleRender;
    public MeshRenderer arcRenderer;
    public Color arcColor = Color.red;

    private Animator animator;
    private Character m_ownerCharacter;
    private Mode currentMode;

    public Character currentMarkCharacter;

    //★「狙われマーク」ON中
    private bool isMark;

    //年表表示モード時用
    public MeshRenderer mark_Cicle;										//大会モード時のMarkとは別の年表専用のマーク

    //円形扇
    public GameObject new_mark_sector120;                               //円形扇状のマーク(自分用なので1つしか生成されない)
    public GameObject new_mark_sector180;                               //円形扇状のマーク(自分用なので1つしか生成されない)

    public GameObject MarkObj;

    /// <summary>
    /// Cleared whenever the user side is not attacking, so UpdateArc calls ResetMark once each time
    /// the user side switches to attack.
    /// </summary>
    private bool firstReset = false;                                    //チーム（攻守対象別）初回リセット扱いか(初回はリセットをかける)

    private List<Character> characterList;                              //チーム全員リスト

    [HideInInspector]
    public List<Character> characterListMark;                           //SA用のマークしているキャラのリスト

    [HideInInspector]
    public List<Character> MarkTargetList;                              //マークターゲットのリスト

    private Character markman;                                          //ターゲットを狙っているキャラクター

    private bool isInsideArc;											//円形扇状内にキャラいるか
    /// <summary>
    /// Both rows are looked up by name in Awake and supply the radius and angle for every sector
    /// test.
    /// </summary>
    private MarkRangeTable.Row shot_noMarkTableRow;
    private MarkRangeTable.Row range_noMarkTableRow = null;			//MarkRangeTableから必要なパラメータを持ってくるための
    public float yPos = 0.01f;                                          //表示バグの修正や年表モードでもいじるためpublic化してる

    [Header("Observer")]
    public Color homeColor;
    public Color awayColor;

    [Header("Circular Sector")]
    /// <summary>
    /// 自キャラがボールを持ってるときに円形扇状を表示するようなアクション特別指定用
    /// </summary>
    public CharacterState.ActionType[] actionTypes;
    public CharacterBehaviour.ID[] characterBehaviours;
    //ガード円形扇生成用
    [HideInInspector]
    public List<uint> markCharacterIDList = new List<uint>();
    [HideInInspector]
    public MeshRenderer circularSectorMeshRenderer;

    private void Awake()
    {
        if (m_Hook_Awake != null)
        {
            m_Hook_Awake.Call(this);
            return;
        }
        if (m_Fix_Awake != null)
        {
            m_Fix_Awake.Call(this);
        }
        instance = this;

        animator = GetComponent<Animator>();
        // Everything starts hidden; Set, SetImmediately or the sector methods turn parts on later.
        animator.enabled = false;

        arcRenderer.gameObject.SetActive(false);

        circleRender.enabled = false;

        //円形扇状のマーク設定
        mark_Cicle.gameObject.SetActive(false);

        //円形扇
        circularSectorMeshRenderer = new_mark_sector120.gameObject.GetComponent<MeshRenderer>();       //new_mark_sector120も180も広さ以外は同じマテリアルを参照してるはずなので.120をを保持
        // Reading material gives this renderer its own material instance, so colour changes affect
        // only this sector. Red is the starting colour until UpdateCircularSectorColor runs.
        circularSectorMeshRenderer.material.color = Color.red;

        SetActiveCircularSector(false);

        shot_noMarkTableRow = MarkRangeTable.Find_name("shot_mark");
        range_noMarkTableRow = MarkRangeTable.Find_name("range_mark");
    }

    private void OnValidate()
    {
        if (m_Hook_OnValidate != null)
        {
            m_Hook_OnValidate.Call(this);
            return;
        }
        if (m_Fix_OnValidate != null)
        {
            m_Fix_OnValidate.Call(this);
        }
        if (markData == null)
            return;

        // Enum ToString on a value with no named member returns the number, so entries past the
        // last mode are named "5", "6" and so on.
        for (int i = 0; i < markData.Length; i++)
            markData[i].name = ((Mode)i).ToString();
    }


    private void Update()
    {
        if (m_Hook_Update != null)
        {
            m_Hook_Update.Call(this);
            return;
        }
        if (m_Fix_Update != null)
        {
            m_Fix_Update.Call(this);
        }

        // No per-frame work runs until CharacterManager reports that it is complete.
        if (!Singleton<CharacterManager>.Instance.isComplete)
        {
            return;
        }

        // Height is forced to yPos every frame, whatever moved the transform.
        Vector3 pos = transform.position;
        pos.y = this.yPos;
        transform.position = pos;

        // In observer mode the sector is hidden and the rest of Update, including UpdateMode, is
        // skipped.
        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
        {
            if (new_mark_sector120.activeSelf)
            {
                SetActiveCircularSector(false);
            }
            return;
        }

        if (new_mark_sector120.activeInHierarchy)
        {
            // For the user character the whole marker turns toward the rim; for others only
            // MarkObj turns, toward the rim as seen from the marker.
            if (Character.IsUserCharacter(m_ownerCharacter))
            {
                transform.rotation = Quaternion.LookRotation(fromCharacterToRim);
            }
            else
            {
                MarkObj.transform.rotation = Quaternion.LookRotation(Singleton<Stage>.Instance.rim.position.YZero() - transform.position.YZero());
            }
        }

        if (Character.IsUserCharacter(m_ownerCharacter))
        {
            // In single play the colour is set both ways every frame. Otherwise this only applies
            // markOncolor when no opponent is inside, and never sets the other colour here.
            if (GameModeHelper.singlePlay)
            {
                UpdateCircularSectorColor();
            }
            else
            {
                if (!IsInsideMark())
                {
                    UpdateCircularSectorColor(false);
                }
            }
        }

        UpdateMode();
    }

    /// <summary>
    /// Without a hook this always returns true; with a hook, the first value the Lua function
    /// returns is converted to bool.
    /// </summary>
    public bool Initialize(Character _character)
    {
        if (m_Hook_Initialize != null)
        {
            return System.Convert.ToBoolean(m_Hook_Initialize.Call(this, _character)[0]);
        }
        if (m_Fix_Initialize != null)
        {
            m_Fix_Initialize.Call(this, _character);
        }
        m_ownerCharacter = _character;

        return true;
    }

    public void SetActiveCircularSector(bool value)
    {
        if (m_Hook_SetActiveCircularSector != null)
        {
            m_Hook_SetActiveCircularSector.Call(this, value);
            return;
        }
        if (m_Fix_SetActiveCircularSector != null)
        {
            m_Fix_SetActiveCircularSector.Call(this, value);
        }

        // Whenever the mark feature is disabled, any request is turned into hide. Only the
        // 120-degree sector object is toggled.
        if (!Singleton<CharacterManager>.Instance.isMarkEnabled)
        {
            value = false;
        }
        new_mark_sector120.SetActive(value); 
    }

    public void InitializeObserver(Character observer)
    {
        if (m_Hook_InitializeObserver != null)
        {
            m_Hook_InitializeObserver.Call(this, observer);
            return;
        }
        if (m_Fix_InitializeObserver != null)
        {
            m_Fix_InitializeObserver.Call(this, observer);
        }

        // Only acts in observer mode. Characters outside the observer's team keep whatever state
        // they already had.
        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
        {
            if (observer == m_ownerCharacter)
                SetImmediately(Mode.User);
            else if (observer.team == m_ownerCharacter.team)
                SetImmediately(Mode.TeamMate);
        }
    }

    public void UpdateCircularSectorColor(bool value)
    {
        if (m_Hook_UpdateCircularSectorColor != null)
        {
            m_Hook_UpdateCircularSectorColor.Call(this, value);
            return;
        }
        if (m_Fix_UpdateCircularSectorColor != null)
        {
            m_Fix_UpdateCircularSectorColor.Call(this, value);
        }

        Color color;

        // true means an opponent is inside one of the sectors and gives markOffcolor; false gives
        // markOncolor.
        if (value)
        {
            color = Singleton<CharacterManager>.Instance.markOffcolor;
        }
        else
        {
            color = Singleton<CharacterManager>.Instance.markOncolor;
        }

        circularSectorMeshRenderer.material.color = color;
    }

    private void UpdateCircularSectorColor()
    {
        if (m_Hook_UpdateCircularSectorColor_1 != null)
        {
            m_Hook_UpdateCircularSectorColor_1.Call(this);
            return;
        }
        if (m_Fix_UpdateCircularSectorColor_1 != null)
        {
            m_Fix_UpdateCircularSectorColor_1.Call(this);
        }

        UpdateCircularSectorColor(IsInsideMark());
    }

    private bool IsInsideMark()
    {
        if (m_Hook_IsInsideMark != null)
        {
            return System.Convert.ToBoolean(m_Hook_IsInsideMark.Call(this)[0]);
        }
        if (m_Fix_IsInsideMark != null)
        {
            m_Fix_IsInsideMark.Call(this);
        }

        // Inside if any opponent is in either the shot sector or the range sector, each centred on
        // the owner and facing the rim.
        return IsInsideCircularSector(shot_noMarkTableRow.MarkRadius, shot_noMarkTableRow.MarkAngle)
            || IsInsideCircularSector(range_noMarkTableRow.MarkRadius, range_noMarkTableRow.MarkAngle);
    }

    private bool IsInsideCircularSector(float arcRadius, float arcAngle)
    {
        if (m_Hook_IsInsideCircularSector != null)
        {
            return System.Convert.ToBoolean(m_Hook_IsInsideCircularSector.Call(this, arcRadius, arcAngle)[0]);
        }
        if (m_Fix_IsInsideCircularSector != null)
        {
            m_Fix_IsInsideCircularSector.Call(this, arcRadius, arcAngle);
        }

        // ORs the test over every opponent with no early exit; an empty opponent team yields
        // false. The sector's direction is the yaw of the owner-to-rim vector.
        bool isInsideCircularSector = false;
        // 移動によってノーマークのエリアに入るキャラがいたらもちろんマークが外れる

        List<Character> opponentTeam = Character.GetAllByTeam(m_ownerCharacter.opponentTeam);
        for (int i = 0; i < opponentTeam.Count; i++)
        {
            isInsideCircularSector |= VectorEx.PointInArc(m_ownerCharacter.position, arcRadius, arcAngle, fromCharacterToRim.Yaw(), opponentTeam[i].position);
        }
        return isInsideCircularSector;
    }

    public void SetImmediately(Mode mode)
    {
        if (m_Hook_SetImmediately != null)
        {
            m_Hook_SetImmediately.Call(this, mode);
            return;
        }
        if (m_Fix_SetImmediately != null)
        {
            m_Fix_SetImmediately.Call(this, mode);
        }
        // Unlike Set, this applies the look even in observer mode and does not change currentMode.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        switch (mode)
        {
            case Mode.User:
            case Mode.TeamMate:
                circleRender.enabled = true;
                circleRender.material.color = markData[(int)mode].color;
                animator.enabled = markData[(int)mode].isAnim;
                transform.localScale = new Vector3(markData[(int)mode].scale.x, markData[(int)mode].scale.y, 1f);
                break;

            // Any mode other than User or TeamMate hides the whole marker, not just the circle.
            default:
                gameObject.SetActive(false);
                break;
        }
    }

    public void Set(Mode mode)
    {
        if (m_Hook_Set != null)
        {
            m_Hook_Set.Call(this, mode);
            return;
        }
        if (m_Fix_Set != null)
        {
            m_Fix_Set.Call(this, mode);
        }

        // The object is activated before either early return, so even an ignored call leaves it
        // active.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        // モードが変更された時以外は早期反映しない
        if (mode == currentMode && currentMode != Mode.None)
        {
            return;
        }

        // In observer mode currentMode is left unchanged, so the look set by SetImmediately stays.
        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
        {
            return;
        }
        currentMode = mode;
         
        int modeId = (int)currentMode;

        switch (mode)
        {
            case Mode.None:
                circleRender.enabled = false;
                animator.enabled = false;
                break;

            default:
                circleRender.enabled = true;
                circleRender.material.color = markData[modeId].color;
                animator.enabled = markData[modeId].isAnim;
                transform.localScale = new Vector3(markData[modeId].scale.x, markData[modeId].scale.y, 1f);

                // ボールを持っているならアーク表示
                if (markData[modeId].hasArc)
                {
                    arcRenderer.gameObject.SetActive(Singleton<Ball>.Instance.owner == m_ownerCharacter);
                    arcRenderer.material.color = arcColor;
                }
                arcRenderer.gameObject.SetActive(false);
                break;
        }
    }

    private void UpdateMode()
    {
        if (m_Hook_UpdateMode != null)
        {
            m_Hook_UpdateMode.Call(this);
            return;
        }
        if (m_Fix_UpdateMode != null)
        {
            m_Fix_UpdateMode.Call(this);
        }

        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            return;

        if (m_ownerCharacter == null)
            return;

        // currentMode selects which hasArc flag drives UpdateArc on each frame that gets this far.
        int modeId = (int)currentMode;
        UpdateArc(markData[modeId].hasArc);
    }

    //円形扇が表示中かどうかを外部から参照するための関数
    //他のマーク表示画像等を表示するか制御する場合に使うことを想定
    public void SetActiveMarkCircularSector(bool value)
    {
        if (m_Hook_SetActiveMarkCircularSector != null)
        {
            m_Hook_SetActiveMarkCircularSector.Call(this, value);
            return;
        }
        if (m_Fix_SetActiveMarkCircularSector != null)
        {
            m_Fix_SetActiveMarkCircularSector.Call(this, value);
        }

        // A show request passes only when the mark feature is enabled and the owner is a user
        // character; any other request becomes hide.
        if (!Singleton<CharacterManager>.Instance.isMarkEnabled)
        {
            value = false;
        }
        else if (value)
        {
            value = false;
            if (Character.IsUserCharacter(m_ownerCharacter))
            {
                value = true;
            }
        }

        SetActiveCircularSector(value);
    }

    public void OnGameStateChanged(GameState gameState)
    {
        if (m_Hook_OnGameStateChanged != null)
        {
            m_Hook_OnGameStateChanged.Call(this, gameState);
            return;
        }
        if (m_Fix_OnGameStateChanged != null)
        {
            m_Fix_OnGameStateChanged.Call(this, gameState);
        }

        // On BallClear, while the user defends, the sector on the defended character's own marker
        // is shown. Single play takes the target from markCharacter_single; other modes look it up
        // by m_uDefenceTargetID.
        if(Character.IsUserCharacter(m_ownerCharacter))
        {
            if (gameState.behaviour == GameBehaviour.ID.BallClear)
            {
                if (!m_ownerCharacter.IsAttackTeam())
                {
                    Character mark = null;
                    if (GameModeHelper.singlePlay)
                    {
                        mark = m_ownerCharacter.markCharacter_single;
                    }
                    else
                    {
                        mark = Character.GetByID(m_ownerCharacter.m_uDefenceTargetID);
                    }
                    if (mark != null)
                    {
                        // Calls SetActiveCircularSector on the target's marker, so only
                        // isMarkEnabled can block it, not the user-character check.
                        mark.mark.SetActiveCircularSector(true);
                    }
                }
            }
        }
    }

    public void OnBallStateChanged(BallState ballState)
    {
        if (m_Hook_OnBallStateChanged != null)
        {
            m_Hook_OnBallStateChanged.Call(this, ballState);
            return;
        }
        if (m_Fix_OnBallStateChanged != null)
        {
            m_Fix_OnBallStateChanged.Call(this, ballState);
        }

        if (Character.IsUserCharacter(m_ownerCharacter)&&Singleton<GameManager>.Instance.isDuringGame)
        {
            // When the owner shoots, its own sector is hidden.
            if (ballState.behaviour == BallBehaviour.ID.SHOOT)
            {
                Character shootCharacter = Character.GetByID(Singleton<Ball>.Instance.state.charID);
                if (shootCharacter == m_ownerCharacter)
                {
                    m_ownerCharacter.mark.SetActiveCircularSector(false);
                }
            }

            if (ballState.behaviour == BallBehaviour.ID.OWNED)
            {
                Character owner = Singleton<Ball>.Instance.owner;
                // Once an opponent of the owner's team gains the ball, the defended character's
                // sector is shown, using the same target lookup as OnGameStateChanged.
                if (owner != null && owner != m_ownerCharacter && owner.team != m_ownerCharacter.team)
                {
                    Character mark = null;
                    if(GameModeHelper.singlePlay)
                    {
                        mark = m_ownerCharacter.markCharacter_single;
                    }
                    else
                    {
                        mark = Character.GetByID(m_ownerCharacter.m_uDefenceTargetID);
                    }

                    if (mark != null)
                    {
                        mark.mark.SetActiveCircularSector(true);
                    }
                }
            }
        }
    }

    public void OnCharacterStateChanged(CharacterState characterState)
    {
        if (m_Hook_OnCharacterStateChanged != null)
        {
            m_Hook_OnCharacterStateChanged.Call(this, characterState);
            return;
        }
        if (m_Fix_OnCharacterStateChanged != null)
        {
            m_Fix_OnCharacterStateChanged.Call(this, characterState);
        }

        if (Character.IsUserCharacter(m_ownerCharacter))
        {
            //シュートモーション時は表示しない
            if (CharacterBehaviourEx.IsShootAction(characterState.behaviour))
            {
                return;
            }

            // Matches if the behaviour fits any entry in actionTypes or characterBehaviours; empty
            // arrays leave it false.
            bool isAction = false;

            for (int i = 0; i < actionTypes.Length; i++)
            {
                isAction |= CharacterBehaviourEx.IsAction(characterState.behaviour, actionTypes[i]);
            }

            for (int i = 0; i < characterBehaviours.Length; i++)
            {
                isAction |= characterState.behaviour == characterBehaviours[i];
            }

            //試合状態ではない場合は表示しない
            isAction &= Singleton<GameManager>.Instance.isDuringGame;

            //自チームがボールを持ってない場合は表示しない
            isAction &= Singleton<Ball>.Instance.IsOwner(m_ownerCharacter.charID);

            if (isAction)
            {
                //プレイヤーのリムに対する向きに合わせる
                transform.rotation = Quaternion.LookRotation(fromCharacterToRim);
            }

            // Both true and false go through SetActiveMarkCircularSector, so a non-matching state
            // hides the sector.
            SetActiveMarkCircularSector(isAction);
        }
    }

    public void CheckMarkTargetList()
    {
        if (m_Hook_CheckMarkTargetList != null)
        {
            m_Hook_CheckMarkTargetList.Call(this);
            return;
        }
        if (m_Fix_CheckMarkTargetList != null)
        {
            m_Fix_CheckMarkTargetList.Call(this);
        }

        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            return;

        // For each target, the sectors are centred on the target and face from the target toward
        // the rim, and the owner's position is tested. All heights are zeroed first.
        for (int i = 0; i < MarkTargetList.Count; i++)
        {
            Character markTarget = MarkTargetList[i];
            Vector3 pos_1 = markTarget.transform.position;
            pos_1.y = 0;

            //自キャラの足元座標
            Vector3 pos_2 = m_ownerCharacter.transform.position;
            pos_2.y = 0;

            Vector3 rimpos = Singleton<Stage>.Instance.rim.position;
            rimpos.y = 0;
            //ターゲットの向きベクトル
            Vector3 tmp1 = rimpos - pos_1;
            //ターゲットの向きベクトルのyaw
            float TargetYaw = tmp1.Yaw();

            //広い扇形
            bool isInsideArc1 = VectorEx.PointInArc(pos_1, range_noMarkTableRow.MarkRadius, range_noMarkTableRow.MarkAngle, TargetYaw, pos_2);
            // The owner keeps the target while inside the wide range sector or the inner shot
            // sector. Outside both, the target is dropped from this list and from the stat's
            // rendered targets.
            if (!isInsideArc1)
            {
                //中の扇形
                bool isInsideArc2 = VectorEx.PointInArc(pos_1, shot_noMarkTableRow.MarkRadius, shot_noMarkTableRow.MarkAngle, TargetYaw, pos_2);
                if (!isInsideArc2)
                {
                    MarkTargetList.Remove(markTarget);
                    m_ownerCharacter.stat.RemoveRenderMarkTarget(markTarget);
                }
            }
        }
    }

    public void CheckMarkList()
    {
        if (m_Hook_CheckMarkList != null)
        {
            m_Hook_CheckMarkList.Call(this);
            return;
        }
        if (m_Fix_CheckMarkList != null)
        {
            m_Fix_CheckMarkList.Call(this);
        }

        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            return;

        // The mirror of CheckMarkTargetList: the sectors are centred on the owner and face from
        // the owner toward the rim, and each marking character's position is tested.
        for (int i = 0; i < characterListMark.Count; i++)
        {
            Character markTarget = characterListMark[i];
            Vector3 pos_1 = markTarget.transform.position;
            pos_1.y = 0;

            //自キャラの足元座標
            Vector3 pos_2 = m_ownerCharacter.transform.position;
            pos_2.y = 0;

            Vector3 rimpos = Singleton<Stage>.Instance.rim.position;
            rimpos.y = 0;
            //ターゲットの向きベクトル
            Vector3 tmp1 = rimpos - pos_2;
            //ターゲットの向きベクトルのyaw
            float TargetYaw = tmp1.Yaw();

            //広い扇形
            bool isInsideArc1 = VectorEx.PointInArc(pos_2, range_noMarkTableRow.MarkRadius, range_noMarkTableRow.MarkAngle, TargetYaw, pos_1);
            if (!isInsideArc1)
            {
                //中の扇形
                bool isInsideArc2 = VectorEx.PointInArc(pos_2, shot_noMarkTableRow.MarkRadius, shot_noMarkTableRow.MarkAngle, TargetYaw, pos_1);
                // A marking character outside both sectors is removed from characterListMark only;
                // no stat call follows.
                if (!isInsideArc2)
                {
                    characterListMark.Remove(markTarget);
                }
            }
        }
    }

    public void UpdateArc(bool hasArc)
    {
        if (m_Hook_UpdateArc != null)
        {
            m_Hook_UpdateArc.Call(this, hasArc);
            return;
        }
        if (m_Fix_UpdateArc != null)
        {
            m_Fix_UpdateArc.Call(this, hasArc);
        }

        // Runs only outside observer mode and only when the current mode's entry has hasArc set.
        if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            return;

        // ボールを持っていないならアークなし
        if (!hasArc)
            return;

        //★ボールがシュートされた場合、狙われているキャラのマークを解除
        if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.SHOOT)
        {
           // A shot clears every sector. Processing continues, so a loose ball below can call
           // ResetMark a second time.
           ResetMark();
        }

        //★ボールがルーズボールの場合、リセットする
        if (Singleton<Ball>.Instance.IsLooseBall() && Singleton<GameManager>.Instance.isDuringGame)
        {
            ResetMark();
        }
        else
        {
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                Character observerTarget = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                if (!observerTarget.IsAttackTeam())
                {
                    if (Singleton<Ball>.Instance.owner == null)
                        return;
                    //オフェンスでルーズボールになってすぐに、センターラインに行くとジャンプボールに備えて動かないので、ここで呼んでる
                    if (Singleton<Ball>.Instance.owner.charID != observerTarget.charID && observerTarget.m_jumpballstart == false)
                    {
                        observerTarget.m_jumpballstart = true;
                        observerTarget.positioner.SetTarget();
                    }
                }
            }
            else
            {
                // When the user side defends, the user character gets m_jumpballstart set and
                // positioner.SetTarget called, once, as soon as someone else owns the ball. A null
                // owner returns before the list checks.
                if (!Character.user.IsAttackTeam())
                {
                    if (Singleton<Ball>.Instance.owner == null)
                        return;
                    //オフェンスでルーズボールになってすぐに、センターラインに行くとジャンプボールに備えて動かないので、ここで呼んでる
                    if (Singleton<Ball>.Instance.owner.charID != Character.user.charID && Character.user.m_jumpballstart == false)
                    {
                        Character.user.m_jumpballstart = true;
                        Character.user.positioner.SetTarget();
                    }
                }
            }
        }


        //ここからは、自キャラがアタックチームかどうかで処理をわける
        if (Singleton<CharacterManager>.Instance.UserIsAttackTeam())
        {
            CheckMarkList();
            // 画面にソート表示するためにstatへ呼び出し
            if (!firstReset)
            {
                firstReset = true;
                ResetMark();
            }
        }
        else
        {
            firstReset = false;
            CheckMarkTargetList();
            // UIにソート表示するためにstatへ呼び出し
            m_ownerCharacter.stat.RenderMarkTarget();
        }

        // Runs on every pass that reaches this point, in both attack and defence.
        m_ownerCharacter.stat.GetMarkingCharactersUI();
    }

    public void ResetMark()
    {
        if (m_Hook_ResetMark != null)
        {
            m_Hook_ResetMark.Call(this);
            return;
        }
        if (m_Fix_ResetMark != null)
        {
            m_Fix_ResetMark.Call(this);
        }

        //★「狙われマーク」ONの対象を再検索	
        //味方のmarkcharacterが「狙われマーク」ONとなっているので、外すことで、正しく検索できる
        characterList = Character.GetAll();

        for (int i = 0; i < characterList.Count; i++)
        {
            Character temp = characterList[i];
            // Goes through SetActiveCircularSector on each character's own marker, so the owner's
            // sector is hidden too.
            temp.mark.SetActiveCircularSector(false);
        }
    }

    #region luainterface

    /// <summary>
    /// Each pair is null unless set elsewhere: a hook function replaces the method body, and a fix
    /// function runs first and then the body continues.
    /// </summary>
    private static LuaFunction m_Hook_Awake;
    private static LuaFunction m_Fix_Awake;

    private static LuaFunction m_Hook_OnValidate;
    private static LuaFunction m_Fix_OnValidate;

    private static LuaFunction m_Hook_Update;
    private static LuaFunction m_Fix_Update;

    private static LuaFunction m_Hook_Initialize;
    private static LuaFunction m_Fix_Initialize;

    private static LuaFunction m_Hook_SetActiveCircularSector;
    private static LuaFunction m_Fix_SetActiveCircularSector;

    private static LuaFunction m_Hook_InitializeObserver;
    private static LuaFunction m_Fix_InitializeObserver;

    private static LuaFunction m_Hook_UpdateCircularSectorColor;
    private static LuaFunction m_Fix_UpdateCircularSectorColor;

    private static LuaFunction m_Hook_UpdateCircularSectorColor_1;
    private static LuaFunction m_Fix_UpdateCircularSectorColor_1;

    private static LuaFunction m_Hook_IsInsideMark;
    private static LuaFunction m_Fix_IsInsideMark;

    private static LuaFunction m_Hook_IsInsideCircularSector;
    private static LuaFunction m_Fix_IsInsideCircularSector;

    private static LuaFunction m_Hook_SetImmediately;
    private static LuaFunction m_Fix_SetImmediately;

    private static LuaFunction m_Hook_Set;
    private static LuaFunction m_Fix_Set;

    private static LuaFunction m_Hook_UpdateMode;
    private static LuaFunction m_Fix_UpdateMode;

    private static LuaFunction m_Hook_SetActiveMarkCircularSector;
    private static LuaFunction m_Fix_SetActiveMarkCircularSector;

    private static LuaFunction m_Hook_OnGameStateChanged;
    private static LuaFunction m_Fix_OnGameStateChanged;

    private static LuaFunction m_Hook_OnBallStateChanged;
    private static LuaFunction m_Fix_OnBallStateChanged;

    private static LuaFunction m_Hook_OnCharacterStateChanged;
    private static LuaFunction m_Fix_OnCharacterStateChanged;

    private static LuaFunction m_Hook_CheckMarkTargetList;
    private static LuaFunction m_Fix_CheckMarkTargetList;

    private static LuaFunction m_Hook_CheckMarkList;
    private static LuaFunction m_Fix_CheckMarkList;

    private static LuaFunction m_Hook_UpdateArc;
    private static LuaFunction m_Fix_UpdateArc;

    private static LuaFunction m_Hook_ResetMark;
    private static LuaFunction m_Fix_ResetMark;

    #endregion
}
}
