/*
 * Runs the host's copy of the ball: a BallState record plus one HostBallBehaviour per
 * BallBehaviour.ID, where the entry matching state.behaviour is the current one. Update is called
 * with the game time. It refreshes the loose-ball flag, advances the current behaviour, settles
 * deferred blocks and the rebound window, then takes at most one request of each type from
 * Messenger and applies them in a fixed order. Each accepted change writes state and calls
 * NotifyStateChanged, which swaps the current behaviour and sends the state with id 11100U. Most
 * steps first check a static Lua pair: a non-null hook replaces the C# body, and a non-null fix
 * runs before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace FB
{
  public class BallServer
  {
    /// <summary>
    /// Single shared record that every handler mutates in place and that NotifyStateChanged
    /// broadcasts; behaviour, charID, time and animation are the fields most handlers gate on.
    /// </summary>
    public BallState state = new BallState();

    /// <summary>
    /// Filled once in the constructor with one controller per ID, so switching behaviour only looks
    /// up an existing instance and never allocates.
    /// </summary>
    private Dictionary<BallBehaviour.ID, HostBallBehaviour> hostBallBehavs;

    /// <summary>
    /// Controller for the current state.behaviour; it is reassigned only through
    /// UpdateBallBehaviour.
    /// </summary>
    private HostBallBehaviour current;

    /// <summary>
    /// Recomputed at the top of each Update from the previous value, so it carries over between
    /// frames.
    /// </summary>
    public bool looseball = true;

    private Host host;

    /// <summary>
    /// Rebound and chipout claims collected during a short window and resolved together by
    /// UpdateRequestedReboundOwned.
    /// </summary>
    private List<ReboundOwnedReqInfo> reboundReqList = new List<ReboundOwnedReqInfo>();

    /// <summary>
    /// Real-time end of the open rebound window; -1 means no window is open, and
    /// UpdateRequestedReboundOwned skips any value at or below zero.
    /// </summary>
    private float reboundOwnedSendTime = -1f;

    /// <summary>
    /// Block requests that arrived while the shot still had a non-zero cancelTime; they wait here
    /// until UpdateRequestedBlock applies or drops them.
    /// </summary>
    private List<PhysicsBallReq> requestedBlockList = new List<PhysicsBallReq>();

    /// <summary>
    /// Scratch list reused by UpdateRequestedBlock, cleared on each call, holding entries to remove
    /// after the scan so that requestedBlockList is not changed while it is being iterated.
    /// </summary>
    private List<PhysicsBallReq> eraseBlockList = new List<PhysicsBallReq>();

    /// <summary>
    /// Each method below has a hook/fix pair. When the hook is non-null it is called with this and
    /// the arguments, and the C# body is skipped. When only the fix is non-null, it is called first
    /// and the body still runs. Methods that return a value take the hook's first result.
    /// </summary>
    private static LuaFunction m_Hook_Start = null;

    private static LuaFunction m_Fix_Start;

    private static LuaFunction m_Hook_Reset;

    private static LuaFunction m_Fix_Reset;

    private static LuaFunction m_Hook_Jumpball;

    private static LuaFunction m_Fix_Jumpball;

    private static LuaFunction m_Hook_Update;

    private static LuaFunction m_Fix_Update;

    private static LuaFunction m_Hook_NotifyStateChanged;

    private static LuaFunction m_Fix_NotifyStateChanged;

    private static LuaFunction m_Hook_SortRebound;

    private static LuaFunction m_Fix_SortRebound;

    private static LuaFunction m_Hook_UpdateRequestedReboundOwned;

    private static LuaFunction m_Fix_UpdateRequestedReboundOwned;

    private static LuaFunction m_Hook_DetermineReboundOwner;

    private static LuaFunction m_Fix_DetermineReboundOwner;

    private static LuaFunction m_Hook_HandleOwnReq;

    private static LuaFunction m_Fix_HandleOwnReq;

    private static LuaFunction m_Hook_HandleShootReq;

    private static LuaFunction m_Fix_HandleShootReq;

    private static LuaFunction m_Hook_HandleShootCancelReq;

    private static LuaFunction m_Fix_HandleShootCancelReq;

    private static LuaFunction m_Hook_HandlePassCancelReq;

    private static LuaFunction m_Fix_HandlePassCancelReq;

    private static LuaFunction m_Hook_HandlePhysicsBallReq;

    private static LuaFunction m_Fix_HandlePhysicsBallReq;

    private static LuaFunction m_Hook_HandlePassBallReq;

    private static LuaFunction m_Fix_HandlePassBallReq;

    private static LuaFunction m_Hook_AddRequestedBlock;

    private static LuaFunction m_Fix_AddRequestedBlock;

    private static LuaFunction m_Hook_UpdateRequestedBlock;

    private static LuaFunction m_Fix_UpdateRequestedBlock;

    /// <summary>
    /// Registers all five controllers, then enters PHYSICS. Because current is still null,
    /// UpdateBallBehaviour calls no OnExit the first time.
    /// </summary>
    public BallServer(Host _host)
    {
      this.host = _host;
      this.state.behaviour = BallBehaviour.ID.PHYSICS;
      this.hostBallBehavs = new Dictionary<BallBehaviour.ID, HostBallBehaviour>(new FastEnumIntEqualityComparer<BallBehaviour.ID>());
      this.hostBallBehavs.Add(BallBehaviour.ID.MANUAL, new HostManualBallControl(this, host));
      this.hostBallBehavs.Add(BallBehaviour.ID.OWNED, new HostOwnedBallControl(this, host));
      this.hostBallBehavs.Add(BallBehaviour.ID.PASS, new HostPassBallControl(this, host));
      this.hostBallBehavs.Add(BallBehaviour.ID.SHOOT, new HostShootBallControl(this, host));
      this.hostBallBehavs.Add(BallBehaviour.ID.PHYSICS, new HostPhysicsBallControl(this, host));
      this.UpdateBallBehaviour(BallBehaviour.ID.PHYSICS);
    }

    /// <summary>
    /// Subscribes to id 11000U, the id every Handle*Req method later reads its requests from.
    /// Without this call, Update would find no requests.
    /// </summary>
    public void Start()
    {
      if (m_Hook_Start != null)
      {
        m_Hook_Start.Call(new object[] { this });
      }
      else
      {
        if (m_Fix_Start != null)
          m_Fix_Start.Call(new object[] { this });
        Messenger.Subscribe(11000U);
      }
    }

    /// <summary>
    /// Puts the ball into the given behaviour at a position, with zero velocity and no owner, and
    /// does so without the Lua hook check.
    /// </summary>
    public void Reset(Vec3 pos, float time, BallBehaviour.ID behaviour)
    {
      // When the ball object is inactive outside the main mode, its control is disabled and it is
      // reparented under the GameManager before the state is rewritten.
      if (!Singleton<Ball>.Instance.gameObject.activeInHierarchy && GameModeHelper.isNotMainMode)
      {
        Singleton<Ball>.Instance.curControl.enabled = false;
        Singleton<Ball>.Instance.transform.SetParent(Singleton<GameManager>.Instance.transform);
      }
      this.state.behaviour = behaviour;
      this.state.charBehaviour = CharacterBehaviour.ID.None;
      this.state.position = pos;
      this.state.time = time;
      this.state.velocity = new Vec3(0.0f, 0.0f, 0.0f);
      this.state.charID = 0U;
      this.NotifyStateChanged();
    }

    /// <summary>
    /// Drops the ball into free physics at the given position and velocity with no owner.
    /// </summary>
    public void Reset(Vec3 position, float time, Vec3 velocity)
    {
      if (m_Hook_Reset != null)
      {
        m_Hook_Reset.Call(new object[] { this, position, time, velocity });
      }
      else
      {
        if (m_Fix_Reset != null)
          m_Fix_Reset.Call(new object[] { this, position, time, velocity });
        if (!Singleton<Ball>.Instance.gameObject.activeInHierarchy && GameModeHelper.isNotMainMode)
        {
          Singleton<Ball>.Instance.curControl.enabled = false;
          Singleton<Ball>.Instance.transform.SetParent(Singleton<GameManager>.Instance.transform);
        }
        this.state.behaviour = BallBehaviour.ID.PHYSICS;
        this.state.charBehaviour = CharacterBehaviour.ID.None;
        this.state.position = position;
        this.state.time = time;
        this.state.velocity = velocity;
        this.state.charID = 0U;
        this.NotifyStateChanged();
      }
    }

    /// <summary>
    /// Assigns the ball to a character with a given behaviour. Position is left unchanged and
    /// velocity is zeroed; unlike the other overloads, it never touches the ball object.
    /// </summary>
    public void Reset(uint charID, float time, BallBehaviour.ID behaviour, CharacterBehaviour.ID charBehaviour)
    {
      this.state.charBehaviour = charBehaviour;
      this.state.behaviour = behaviour;
      this.state.time = time;
      this.state.velocity = new Vec3(0.0f, 0.0f, 0.0f);
      this.state.charID = charID;
      this.NotifyStateChanged();
    }

    /// <summary>
    /// Starts a jump ball as a SHOOT with a fixed start position and the first JUMPBALL animation,
    /// with goalIn cleared so the throw is not treated as a scoring shot.
    /// </summary>
    public void Jumpball(float time)
    {
      if (m_Hook_Jumpball != null)
      {
        m_Hook_Jumpball.Call(new object[] { this, time });
      }
      else
      {
        if (m_Fix_Jumpball != null)
          m_Fix_Jumpball.Call(new object[] { this, time });
        this.state.behaviour = BallBehaviour.ID.SHOOT;
        this.state.position = new Vec3(0.0f, 2f, 8f);
        this.state.time = time;
        this.state.animation = BallAnimation.Find(BallBehaviour.Type.JUMPBALL, 1U).name;
        this.state.goalIn = false;
        this.state.charID = 0U;
        this.NotifyStateChanged();
      }
    }

    /// <summary>
    /// Advances the ball by one frame.
    /// </summary>
    public void Update(float time)
    {
      if (m_Hook_Update != null)
      {
        m_Hook_Update.Call(new object[] { this, time });
      }
      else
      {
        if (m_Fix_Update != null)
          m_Fix_Update.Call(new object[] { this, time });
        // Runs before the handlers, so requests in this frame see last frame's loose-ball result
        // updated for the current time.
        this.looseball = this.state.IsLooseBall(time, this.looseball);
        this.current.UpdateState(time);
        // Deferred blocks are settled before new requests are read. A block that lands here turns
        // the ball into PHYSICS, and the later handlers then see that new behaviour.
        this.UpdateRequestedBlock(time);
        this.UpdateRequestedReboundOwned();
        // The order matters because each handler reads the state the previous one left. For
        // example, a shoot cancel applied here returns the ball to OWNED before HandleShootReq
        // checks for ownership.
        this.HandleOwnReq(time);
        this.HandleShootCancelReq(time);
        this.HandleShootReq(time);
        this.HandlePhysicsBallReq(time);
        this.HandlePassCancelReq(time);
        this.HandlePassBallReq(time);
      }
    }

    /// <summary>
    /// Calls OnExit on the old controller and OnEnter on the new one even when the ID has not
    /// changed, so every notification re-enters the current behaviour.
    /// </summary>
    private void UpdateBallBehaviour(BallBehaviour.ID id)
    {
      if (this.current != null)
        this.current.OnExit();
      this.current = this.hostBallBehavs[id];
      if (this.current == null)
        return;
      this.current.OnEnter();
    }

    /// <summary>
    /// Every state change ends here. It keeps the current controller in sync with state.behaviour,
    /// then sends the same BallState object with id 11100U.
    /// </summary>
    private void NotifyStateChanged()
    {
      if (m_Hook_NotifyStateChanged != null)
      {
        m_Hook_NotifyStateChanged.Call(new object[] { this });
      }
      else
      {
        if (m_Fix_NotifyStateChanged != null)
          m_Fix_NotifyStateChanged.Call(new object[] { this });
        this.UpdateBallBehaviour(this.state.behaviour);
        Messenger.Send<BallState>(11100U, this.state);
      }
    }

    /// <summary>
    /// Collects a rebound claim. The first claim into an empty list opens a real-time window of
    /// min(0.1, reqOwnedTime - GameTime.local) seconds; for example, with reqOwnedTime 5.30 and
    /// local 5.25 the window is 0.05 s.
    /// </summary>
    public void ReboundOwnedReq(uint charID, float reqOwnedTime, CharacterBehaviour.ID charBehaviour, UnityEngine.Vector3 position, UnityEngine.Vector3 velocity, BallBehaviour.Type ballBehavType)
    {
      if (this.reboundReqList.Count == 0)
      {
        float windowLength = Mathf.Min(0.1f, reqOwnedTime - GameTime.local);
        this.reboundOwnedSendTime = Time.realtimeSinceStartup + windowLength;
      }
      // Claims arriving after the window closes are dropped. If the requested time is already
      // past, the window ends before it starts, so that first claim is dropped too and the list
      // stays empty.
      if (this.reboundOwnedSendTime < Time.realtimeSinceStartup)
        return;
      BallServer.ReboundOwnedReqInfo reboundOwnedReqInfo = new BallServer.ReboundOwnedReqInfo();
      reboundOwnedReqInfo.charID = charID;
      reboundOwnedReqInfo.time = reqOwnedTime;
      reboundOwnedReqInfo.charBehaviour = charBehaviour;
      reboundOwnedReqInfo.position = position;
      reboundOwnedReqInfo.velocity = velocity;
      reboundOwnedReqInfo.ballBehavType = ballBehavType;
      this.reboundReqList.Add(reboundOwnedReqInfo);
    }

    /// <summary>
    /// Sort comparer that puts a higher rebound stat first. For equal stats, the earlier request
    /// time comes first. If either character is not found, it returns -1.
    /// </summary>
    private int SortRebound(BallServer.ReboundOwnedReqInfo a, BallServer.ReboundOwnedReqInfo b)
    {
      if (m_Hook_SortRebound != null)
        return Convert.ToInt32(m_Hook_SortRebound.Call(new object[] { this, a, b })[0]);
      if (m_Fix_SortRebound != null)
        m_Fix_SortRebound.Call(new object[] { this, a, b });
      Character characterA = Character.GetByID(a.charID);
      Character characterB = Character.GetByID(b.charID);
      if (characterA == null || characterB == null)
        return -1;
      // Example: rebound 70 against 80 gives a gap of -10 and a return of 1, so a is placed after
      // b.
      float reboundGap = characterA.stat.data.rebound - characterB.stat.data.rebound;
      if (reboundGap < 0.0)
        return 1;
      return reboundGap == 0.0 ? (a.time > b.time ? 1 : -1) : -1;
    }

    /// <summary>
    /// Resolves the rebound window once its real-time end has passed, choosing one claim and
    /// applying it.
    /// </summary>
    public void UpdateRequestedReboundOwned()
    {
      if (m_Hook_UpdateRequestedReboundOwned != null)
      {
        m_Hook_UpdateRequestedReboundOwned.Call(new object[] { this });
      }
      else
      {
        if (m_Fix_UpdateRequestedReboundOwned != null)
          m_Fix_UpdateRequestedReboundOwned.Call(new object[] { this });
        if (this.reboundReqList.Count == 0 || this.reboundOwnedSendTime <= 0.0 || Time.realtimeSinceStartup < this.reboundOwnedSendTime)
          return;
        // If the ball has become owned meanwhile, for instance through a direct own request, all
        // collected claims are discarded.
        if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.OWNED)
        {
          this.reboundReqList.Clear();
          this.reboundOwnedSendTime = -1f;
        }
        else
        {
          // A single claim wins outright; sorting and weighting happen only when there are two or
          // more.
          BallServer.ReboundOwnedReqInfo reboundOwnedReqInfo = this.reboundReqList[0];
          if (this.reboundReqList.Count >= 2)
          {
            this.reboundReqList.Sort(new Comparison<BallServer.ReboundOwnedReqInfo>(this.SortRebound));
            // FeverTabDunk and PowerRebound claims take priority. If any exist, the winner is
            // drawn only from them, in their sorted order.
            List<BallServer.ReboundOwnedReqInfo> reqList = this.reboundReqList.FindAll(x => x.charBehaviour == CharacterBehaviour.ID.FeverTabDunk || x.charBehaviour == CharacterBehaviour.ID.PowerRebound);
            if (reqList.Count > 0)
            {
              int index = this.DetermineReboundOwner(reqList);
              reboundOwnedReqInfo = reqList[index];
            }
            else
            {
              int index = this.DetermineReboundOwner(this.reboundReqList);
              reboundOwnedReqInfo = this.reboundReqList[index];
            }
          }
          // A chipout winner knocks the ball loose into PHYSICS, using the position, velocity and
          // type stored with the claim. Any other winner takes the ball as OWNED.
          if (reboundOwnedReqInfo.charBehaviour == CharacterBehaviour.ID.Chipout)
          {
            this.state.behaviour = BallBehaviour.ID.PHYSICS;
            this.state.charID = reboundOwnedReqInfo.charID;
            this.state.charBehaviour = reboundOwnedReqInfo.charBehaviour;
            this.state.time = reboundOwnedReqInfo.time;
            this.state.position = reboundOwnedReqInfo.position;
            this.state.animation = null;
            this.state.velocity = reboundOwnedReqInfo.velocity;
            this.state.type = reboundOwnedReqInfo.ballBehavType;
          }
          else
          {
            this.state.behaviour = BallBehaviour.ID.OWNED;
            this.state.charID = reboundOwnedReqInfo.charID;
            this.state.charBehaviour = reboundOwnedReqInfo.charBehaviour;
            this.state.time = reboundOwnedReqInfo.time;
            this.state.animation = null;
          }
          this.NotifyStateChanged();
          this.reboundReqList.Clear();
          this.reboundOwnedSendTime = -1f;
        }
      }
    }

    /// <summary>
    /// Returns an index into the sorted list, or -1 when it is empty. Each entry's weight is its
    /// stat difference against the next entry, and the last entry is compared against null.
    /// </summary>
    private int DetermineReboundOwner(List<BallServer.ReboundOwnedReqInfo> reqListSorted)
    {
      if (m_Hook_DetermineReboundOwner != null)
        return Convert.ToInt32(m_Hook_DetermineReboundOwner.Call(new object[] { this, reqListSorted })[0]);
      if (m_Fix_DetermineReboundOwner != null)
        m_Fix_DetermineReboundOwner.Call(new object[] { this, reqListSorted });
      if (reqListSorted.Count == 0)
        return -1;
      if (reqListSorted.Count == 1)
        return 0;
      float[] weights = new float[reqListSorted.Count];
      float weightSum = 0.0f;
      for (int index = 0; index < reqListSorted.Count; ++index)
      {
        int lastIndex = reqListSorted.Count - 1;
        Character character = Character.GetByID(reqListSorted[index].charID);
        Character other = lastIndex == index ? null : Character.GetByID(reqListSorted[index + 1].charID);
        float reboundStatDiff = CharacterStatistic.GetReboundStatDiff(character, other);
        // Each weight is scaled by the share that earlier entries left unclaimed and floored at
        // zero. Example: if the differences are 0.6 and 0.5, the weights are 0.6 and (1 - 0.6) *
        // 0.5 = 0.2.
        weights[index] = Mathf.Max(0.0f, (1f - weightSum) * reboundStatDiff);
        weightSum += weights[index];
      }
      // The index is chosen by RandomEx.Range from these weights, and it indexes the list passed
      // in, not reboundReqList.
      return RandomEx.Range(weights);
    }

    /// <summary>
    /// Applies at most one ownership request per frame.
    /// </summary>
    public void HandleOwnReq(float time)
    {
      if (m_Hook_HandleOwnReq != null)
      {
        m_Hook_HandleOwnReq.Call(new object[] { this, time });
      }
      else
      {
        if (m_Fix_HandleOwnReq != null)
          m_Fix_HandleOwnReq.Call(new object[] { this, time });
        OwnBallReq ownBallReq = Messenger.Receive<OwnBallReq>(11000U);
        // The request is ignored when the ball is MANUAL or the game is in GoalIn or MatchResult.
        // It is also ignored for a scoring shot outside training unless the request is
        // BlockAndCatch. For an owned ball, only Steal, StealAndCatch, BlockAndCatch or a request
        // stamped earlier than the current state time succeeds. A Receive request applies only to
        // a ball in flight as a PASS.
        if (ownBallReq == null || this.state.behaviour == BallBehaviour.ID.MANUAL || (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.GoalIn || Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.MatchResult) || (this.state.behaviour == BallBehaviour.ID.SHOOT && ownBallReq.charBehaviour != CharacterBehaviour.ID.BlockAndCatch && (this.state.goalIn && !GameModeHelper.isTraining) && !GameModeHelper.isBasicTraining) || (this.state.behaviour == BallBehaviour.ID.OWNED && ownBallReq.charBehaviour != CharacterBehaviour.ID.Steal && ownBallReq.charBehaviour != CharacterBehaviour.ID.StealAndCatch && ownBallReq.charBehaviour != CharacterBehaviour.ID.BlockAndCatch && this.state.time <= ownBallReq.time) || (ownBallReq.charBehaviour == CharacterBehaviour.ID.Receive && this.state.behaviour != BallBehaviour.ID.PASS))
          return;
        // Rebound-type requests are not applied at once but go into the timed rebound window, so
        // that claims arriving close together compete.
        if (ownBallReq.charBehaviour == CharacterBehaviour.ID.Rebound || ownBallReq.charBehaviour == CharacterBehaviour.ID.PowerRebound || ownBallReq.charBehaviour == CharacterBehaviour.ID.FeverTabDunk)
        {
          // Because && binds tighter than ||, this skips a rebound that comes within 1.0 of a
          // chipout animation's start, and also skips any rebound while the current charBehaviour
          // is TabDunk.
          if (this.state.animation != null && this.state.animation.Contains("chipout") && ownBallReq.time < this.state.time + 1.0 || this.state.charBehaviour == CharacterBehaviour.ID.TabDunk)
            return;
          this.ReboundOwnedReq(ownBallReq.charID, ownBallReq.time, ownBallReq.charBehaviour, this.state.position, this.state.velocity, BallBehaviour.Type.RANGE_SHOOT);
        }
        else
        {
          this.state.behaviour = BallBehaviour.ID.OWNED;
          this.state.charID = ownBallReq.charID;
          this.state.charBehaviour = ownBallReq.charBehaviour;
          this.state.time = ownBallReq.time;
          this.state.animation = null;
          this.NotifyStateChanged();
        }
      }
    }

    /// <summary>
    /// Applies at most one shoot request per frame. CheckCancelable runs for every request that
    /// arrives, even one that is then ignored.
    /// </summary>
    public void HandleShootReq(float time)
    {
      if (m_Hook_HandleShootReq != null)
      {
        m_Hook_HandleShootReq.Call(new object[] { this, time });
      }
      else
      {
        if (m_Fix_HandleShootReq != null)
          m_Fix_HandleShootReq.Call(new object[] { this, time });
        ShootReq shootReq = Messenger.Receive<ShootReq>(11000U);
        if (shootReq == null)
          return;
        Singleton<Ball>.Instance.countingMachine.CheckCancelable(shootReq.characterBehaviour);
        Character byId = Character.GetByID(shootReq.charID);
        // A normal shot is accepted only from the character currently holding the ball, and it
        // copies every shot field, including skill and wide-open data.
        if (this.state.behaviour == BallBehaviour.ID.OWNED && this.state.charID == shootReq.charID)
        {
          this.state.behaviour = BallBehaviour.ID.SHOOT;
          this.state.charBehaviour = shootReq.characterBehaviour;
          this.state.charID = shootReq.charID;
          this.state.charanim = byId != null ? byId.state.mecanim : this.state.charanim;
          this.state.time = shootReq.time;
          this.state.animation = shootReq.animation;
          this.state.type = shootReq.type;
          this.state.marked = shootReq.marked;
          this.state.goalIn = shootReq.goalIn;
          this.state.loseballTime = shootReq.loseballTime;
          this.state.threePoint = shootReq.threePoint;
          this.state.position = shootReq.position;
          this.state.cancelTime = shootReq.cancelTime;
          this.state.wideopen = Singleton<Ball>.Instance.wideopen_shoot;
          this.state.passiveSkillId = shootReq.passiveSkillId;
          this.NotifyStateChanged();
        }
        // A chipout shot applies to a ball already in SHOOT. A second chipout within 1.0 of the
        // current chipout's time is ignored.
        if (this.state.behaviour == BallBehaviour.ID.SHOOT && shootReq.animation.Contains("chipout"))
        {
          if (this.state.animation != null && this.state.animation.Contains("chipout") && shootReq.time < this.state.time + 1.0)
            return;
          this.state.behaviour = BallBehaviour.ID.SHOOT;
          this.state.position = shootReq.position;
          this.state.time = shootReq.time;
          this.state.animation = shootReq.animation;
          this.state.type = shootReq.type;
          this.state.goalIn = false;
          this.state.charID = shootReq.charID;
          this.state.charanim = byId != null ? byId.state.mecanim : this.state.charanim;
          this.state.cancelTime = shootReq.cancelTime;
          this.state.marked = shootReq.marked;
          this.state.wideopen = Singleton<Ball>.Instance.wideopen_shoot;
          this.NotifyStateChanged();
        }
        else if (shootReq.type == BallBehaviour.Type.SHOTBLOCK)
        {
          this.state.behaviour = BallBehaviour.ID.SHOOT;
          this.state.position = shootReq.position;
          this.state.time = shootReq.time;
          this.state.animation = shootReq.animation;
          this.state.type = shootReq.type;
          this.state.goalIn = false;
          this.state.charID = shootReq.charID;
          this.state.charanim = byId != null ? byId.state.mecanim : this.state.charanim;
          this.state.cancelTime = shootReq.cancelTime;
          this.NotifyStateChanged();
        }
        // The nice-pass bonus ends once a shoot request has been processed.
        if (!this.state.nicePass)
          return;
        this.state.nicePass = false;
        this.state.nicepassPercent = 0.0f;
        this.state.nicepassTime = 0.0f;
      }
    }

    /// <summary>
    /// CountOff and the nice-pass reset run for every cancel request. The ball goes back to OWNED
    /// only if the canceller is the shooter and the ball is still in SHOOT.
    /// </summary>
    public void HandleShootCancelReq(float time)
    {
      if (m_Hook_HandleShootCancelReq != null)
      {
        m_Hook_HandleShootCancelReq.Call(new object[] { this, time });
      }
      else
      {
        if (m_Fix_HandleShootCancelReq != null)
          m_Fix_HandleShootCancelReq.Call(new object[] { this, time });
        ShootCancelReq shootCancelReq = Messenger.Receive<ShootCancelReq>(11000U);
        if (shootCancelReq == null)
          return;
        Singleton<Ball>.Instance.countingMachine.CountOff();
        if (this.state.nicePass)
        {
          this.state.nicePass = false;
          this.state.nicepassPercent = 0.0f;
          this.state.nicepassTime = 0.0f;
        }
        if (this.state.behaviour != BallBehaviour.ID.SHOOT || this.state.charID != shootCancelReq.charID)
          return;
        this.state.behaviour = BallBehaviour.ID.OWNED;
        this.state.charID = shootCancelReq.charID;
        this.state.animation = null;
        this.state.goalIn = false;
        this.NotifyStateChanged();
      }
    }

    /// <summary>
    /// Cancels a pass only when the ball is in PASS from the same character, returning it to that
    /// character as OWNED. The nice-pass reset happens for any request.
    /// </summary>
    public void HandlePassCancelReq(float time)
    {
      if (m_Hook_HandlePassCancelReq != null)
      {
        m_Hook_HandlePassCancelReq.Call(new object[] { this, time });
      }
      else
      {
        if (m_Fix_HandlePassCancelReq != null)
          m_Fix_HandlePassCancelReq.Call(new object[] { this, time });
        PassCancelReq passCancelReq = Messenger.Receive<PassCancelReq>(11000U);
        if (passCancelReq == null)
          return;
        if (this.state.nicePass)
        {
          this.state.nicePass = false;
          this.state.nicepassPercent = 0.0f;
          this.state.nicepassTime = 0.0f;
        }
        if (this.state.behaviour != BallBehaviour.ID.PASS || this.state.charID != passCancelReq.charID)
          return;
        this.state.behaviour = BallBehaviour.ID.OWNED;
        this.state.charID = passCancelReq.charID;
        this.state.animation = null;
        this.NotifyStateChanged();
      }
    }

    /// <summary>
    /// Knocks the ball into free physics. Which requests apply depends on the requester's
    /// behaviour.
    /// </summary>
    public void HandlePhysicsBallReq(float time)
    {
      if (m_Hook_HandlePhysicsBallReq != null)
      {
        m_Hook_HandlePhysicsBallReq.Call(new object[] { this, time });
      }
      else
      {
        if (m_Fix_HandlePhysicsBallReq != null)
          m_Fix_HandlePhysicsBallReq.Call(new object[] { this, time });
        PhysicsBallReq physicsBallReq = Messenger.Receive<PhysicsBallReq>(11000U);
        if (physicsBallReq == null)
          return;
        if (this.state.nicePass)
        {
          this.state.nicePass = false;
          this.state.nicepassPercent = 0.0f;
          this.state.nicepassTime = 0.0f;
        }
        switch (physicsBallReq.charBehaviour)
        {
          case CharacterBehaviour.ID.ShotBlock:
          case CharacterBehaviour.ID.SideBlock:
            // A block applies only to someone else's shot. The request's type is stored before the
            // cancel check, so it stays even when the block is deferred.
            if (this.state.behaviour != BallBehaviour.ID.SHOOT || this.state.charID == physicsBallReq.charID)
              return;
            this.state.type = physicsBallReq.ballBehaviourType;
            // While the shot can still be cancelled, the block is queued, and UpdateRequestedBlock
            // applies it once cancelTime has passed.
            if (this.state.cancelTime != 0.0)
            {
              this.AddRequestedBlock(physicsBallReq);
              return;
            }
            break;
          // An intercept applies in any ball state.
          case CharacterBehaviour.ID.Intercept:
            break;
          // A steal applies only to a ball owned by someone else.
          case CharacterBehaviour.ID.Steal:
            if (this.state.behaviour != BallBehaviour.ID.OWNED || this.state.charID == physicsBallReq.charID)
              return;
            break;
          default:
            // A chipout joins the rebound window instead of loosening the ball at once. Other
            // behaviours fall through and always apply.
            if (physicsBallReq.charBehaviour == CharacterBehaviour.ID.Chipout)
            {
              this.ReboundOwnedReq(physicsBallReq.charID, physicsBallReq.time, physicsBallReq.charBehaviour, physicsBallReq.position, physicsBallReq.velocity, physicsBallReq.ballBehaviourType);
              return;
            }
            break;
        }
        this.state.behaviour = BallBehaviour.ID.PHYSICS;
        this.state.charID = physicsBallReq.charID;
        this.state.charBehaviour = physicsBallReq.charBehaviour;
        this.state.time = physicsBallReq.time;
        this.state.position = physicsBallReq.position;
        this.state.animation = null;
        this.state.velocity = physicsBallReq.velocity;
        this.state.type = physicsBallReq.ballBehaviourType;
        this.NotifyStateChanged();
      }
    }

    /// <summary>
    /// Starts a pass only when the ball is OWNED by the sender. It stores the receiver, the pass
    /// type and the nice-pass bonus data.
    /// </summary>
    public void HandlePassBallReq(float time)
    {
      if (m_Hook_HandlePassBallReq != null)
      {
        m_Hook_HandlePassBallReq.Call(new object[] { this, time });
      }
      else
      {
        if (m_Fix_HandlePassBallReq != null)
          m_Fix_HandlePassBallReq.Call(new object[] { this, time });
        PassBallReq passBallReq = Messenger.Receive<PassBallReq>(11000U);
        if (passBallReq == null || this.state.behaviour != BallBehaviour.ID.OWNED || this.state.charID != passBallReq.sender)
          return;
        this.state.behaviour = BallBehaviour.ID.PASS;
        this.state.charID = passBallReq.sender;
        this.state.time = passBallReq.startTime;
        this.state.animation = passBallReq.animation;
        this.state.position = passBallReq.startPosition;
        this.state.passReceiver = passBallReq.receiver;
        this.state.passType = passBallReq.passType;
        this.state.nicePass = passBallReq.nicePass;
        this.state.nicepassPercent = passBallReq.nicePassPercent;
        this.state.nicepassTime = passBallReq.nicePassDuration;
        this.state.charBehaviour = passBallReq.behaviour;
        Character byId = Character.GetByID(passBallReq.sender);
        // If the sender's state records an intercepter, that ID is stored and the behaviour is
        // replaced by the sender's ColideTarget cast to a behaviour ID.
        if (byId.state.intercepter != 0U)
        {
          this.state.passintercepter = byId.state.intercepter;
          this.state.charBehaviour = (CharacterBehaviour.ID) byId.state.ColideTarget;
        }
        this.NotifyStateChanged();
      }
    }

    private void AddRequestedBlock(PhysicsBallReq req)
    {
      if (m_Hook_AddRequestedBlock != null)
      {
        m_Hook_AddRequestedBlock.Call(new object[] { this, req });
      }
      else
      {
        if (m_Fix_AddRequestedBlock != null)
          m_Fix_AddRequestedBlock.Call(new object[] { this, req });
        this.requestedBlockList.Add(req);
      }
    }

    /// <summary>
    /// Settles deferred blocks, returning true only if one was applied. Update ignores the result.
    /// </summary>
    private bool UpdateRequestedBlock(float time)
    {
      if (m_Hook_UpdateRequestedBlock != null)
        return Convert.ToBoolean(m_Hook_UpdateRequestedBlock.Call(new object[] { this, time })[0]);
      if (m_Fix_UpdateRequestedBlock != null)
        m_Fix_UpdateRequestedBlock.Call(new object[] { this, time });
      this.eraseBlockList.Clear();
      if (this.requestedBlockList.Count == 0)
        return false;
      // Once the ball has left SHOOT, every pending block is dropped.
      if (this.state.behaviour != BallBehaviour.ID.SHOOT)
      {
        this.requestedBlockList.Clear();
        return false;
      }
      for (int i = 0; i < this.requestedBlockList.Count; ++i)
      {
        PhysicsBallReq physicsBallReq = this.requestedBlockList[i];
        // Entries that are no longer a block action, or that come from the shooter, are removed.
        if (!physicsBallReq.charBehaviour.IsAction(CharacterState.ActionType.Block) || physicsBallReq.charID == this.state.charID)
        {
          this.eraseBlockList.Add(physicsBallReq);
        }
        else
        {
          // After the cancel time has passed, a block stamped within one unit after the shot time
          // wins. Example: for a shot at 10.0, a block at 10.4 applies, while one at 11.2 is
          // removed.
          if (this.state.cancelTime < time && physicsBallReq.time > this.state.time && physicsBallReq.time < this.state.time + 1.0)
          {
            this.state.behaviour = BallBehaviour.ID.PHYSICS;
            this.state.charID = physicsBallReq.charID;
            this.state.charBehaviour = physicsBallReq.charBehaviour;
            this.state.time = physicsBallReq.time;
            this.state.position = physicsBallReq.position;
            this.state.animation = null;
            this.state.velocity = physicsBallReq.velocity;
            // cancelTime is reset to 0 so later block requests for this ball go straight through
            // HandlePhysicsBallReq instead of being queued.
            this.state.cancelTime = 0.0f;
            this.requestedBlockList.Clear();
            this.NotifyStateChanged();
            return true;
          }
          // While cancelTime has not passed, a block outside the window stays queued and is
          // checked again next frame.
          if (this.state.cancelTime < time)
            this.eraseBlockList.Add(physicsBallReq);
        }
      }
      for (int index = 0; index < this.eraseBlockList.Count; ++index)
      {
        // Removal is done by value match after the scan, so indices in requestedBlockList stay
        // valid during the loop above.
        int requestedIndex = this.requestedBlockList.FindIndex(x => x == this.eraseBlockList[index]);
        if (requestedIndex >= 0)
          this.requestedBlockList.RemoveAt(requestedIndex);
      }
      return false;
    }

    /// <summary>
    /// Value-type snapshot of one rebound claim, holding everything UpdateRequestedReboundOwned
    /// needs to apply it without reading the original request again.
    /// </summary>
    private struct ReboundOwnedReqInfo
    {
      public uint charID;
      public float time;
      public CharacterBehaviour.ID charBehaviour;
      public UnityEngine.Vector3 position;
      public UnityEngine.Vector3 velocity;
      public BallBehaviour.Type ballBehavType;
    }
  }
}
