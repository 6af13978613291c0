/*
 * Runs a goal tree for AI-controlled characters, in which each goal keeps a stack of subgoals and
 * the front entry is the one running. OnEnter resets the timers, initializes the evaluators and
 * calls Activate, which builds the subgoals through MakeSubGoal and enters the first one. Each
 * Process call advances the front subgoals through ProcessSubGoal, runs InvokeAction once when
 * they finish, and re-arbitrates on failure. It then applies the goal's own evaluation and
 * completion hooks. Arbitrate makes a weighted random pick among evaluators with a positive
 * desirability and asks the chosen one to add goals.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Single AIGoalEvaluation Success or not (AIGoalEvaluation is... such as Dribble)

namespace FB {
  public abstract class AIGoal {
    public string goalName;               // 任务名称
    public AIGoalEvaluator currentEvaluator;
    public AIGOALSTATE state;             // 状態
    
    /// <summary>
    /// True only between OnEnter and OnLeave; a parent reads it to decide whether this goal still
    /// needs OnEnter or needs OnLeave.
    /// </summary>
    bool initialize = false;
    /// <summary>
    /// Cleared in OnEnter and set when InvokeAction runs, so the COMPLETE branch of Process calls
    /// InvokeAction at most once per entry.
    /// </summary>
    bool invokeAction = false;

    public List<AIGoalEvaluator> evaluators = new List<AIGoalEvaluator>();
    /// <summary>
    /// Index 0 is the running subgoal; AddSubGoal prepends, so subgoals run in the reverse of the
    /// order they were added.
    /// </summary>
    public List<AIGoal> subGoals = new List<AIGoal>();    // 子任务列表

    /// <summary>
    /// When the front subgoal has this set, its parent's OnSubGoalEvaluation returns before any
    /// timed re-arbitration.
    /// </summary>
    public bool forceGoal = false;        // 強制実行フラグ
    public float timeAfterStart = 0;      // 経過した時間
    /// <summary>
    /// Refreshed each time OnSubGoalEvaluation passes the minimum-thinking-time gate, while
    /// timeAfterStart keeps the entry time.
    /// </summary>
    public float thinkingTime = 0;        // 思考時間

    /// <summary>
    /// Seconds. timeAfterStart is set when the goal is entered, so this is compared against time
    /// since the goal started.
    /// </summary>
    float updateTick = 0.2f;              // 評価時間

    public Transform rim {       // リングオブジェクト取得
      get { return Singleton<Stage>.Instance.rim; }
    }

    public AIBehaviourControl control;    // 挙動制御
    public Character character;

    public AIGoal () {
      state = AIGOALSTATE.INIT;
      ClearSubGoals();
    }
    
    public AICoreData GetAICoreData() {
      // Needs character to be set first, by Init or OnEnter, and needs an AIControl component on
      // it.
      return character.GetComponent<AIControl>().aiCoreData;
    }

    /**
    * @brief 初期化
    * @param Character character ターゲットキャラクター
    */
    public virtual void Init(Character character) {
      this.character = character;
    }

    /**
     * @brief 子任务清除
     * */    
    public void ClearSubGoals() {

      // This class only ever enters the front subgoal, so only that one can need OnLeave; the rest
      // are dropped as they are.
      if (this.subGoals.Count != 0 && this.subGoals[0].initialize) {
        this.subGoals[0].OnLeave();
      }
      
      this.subGoals.Clear();
    }

    /**
     * @brief Goal入场
     * */    
    public void OnEnter(Character character) {
      DebugAI.Text(character.transform, goalName);

      this.initialize = true;
      this.invokeAction = false;

      this.character = character;
      this.control = character.GetComponent<AIBehaviourControl>();
      this.thinkingTime = Time.realtimeSinceStartup;
      this.timeAfterStart = Time.realtimeSinceStartup;
      
      // Evaluators are reset before Activate because Activate reaches Arbitrate through the
      // default MakeSubGoal, which reads their cool time and desirability.
      this.InitEvaluator();
      
      this.Activate();
      
      // Cleared after building, so the evaluator chosen while building is not excluded from the
      // next Arbitrate call.
      currentEvaluator = null;
      this.OnEnterGoal();

    }

    /**
     * @brief Goal进行中的
     * */    
    virtual public void OnEnterGoal() {

    }

    /**
     * @brief Goal离开时
     * */    
    public void OnLeave() {
      // The hook runs before the state reset and the subgoal clearing, so overrides still see the
      // character, the control and the current subgoals.
      this.OnLeaveGoal();
      
      this.state = AIGOALSTATE.INIT;
      this.initialize = false;
      this.ClearSubGoals();
      
      if (character != null) {
        DebugAI.RemoveText(character.transform, goalName);
      }

      currentEvaluator = null;
    }

    /**
     * @brief Goal结束中
     * */    
    virtual public void OnLeaveGoal() {
    }

    /**
     * @brief 检验子Goal
     * @param inString 子Goal名
     * */    
    public bool CheckCurrentSubGoal(string goalName) {

      if (subGoals.Count == 0) {
        return false;
      }
      
      if (subGoals[0].goalName == goalName) {
        return true;
      }
      
      return false;
    }

    /**
     * @brief 追加子Goal
     * @param inGoal 子Goal数据
     * */    
    public void AddSubGoal(AIGoal goal) {
      // Example: AddSubGoal(A) then AddSubGoal(B) gives [B, A], so B runs first; the goal is not
      // entered here.
      subGoals.Insert(0, goal);
    }

    /**
     * @brief 子Goal处理
     * @return AIGOALSTATE Goal状态
     * */    
    AIGOALSTATE ProcessSubGoal() {

      // Returns COMPLETE for an empty list, so a goal with no subgoals goes straight to its
      // action.
      AIGOALSTATE status = AIGOALSTATE.COMPLETE;

      if (subGoals.Count == 0) {
        return status;
      }

      // Several subgoals can finish in one call if each returns COMPLETE at once; the loop stops
      // at the first FAIL or INCOMPLETE and leaves that subgoal at the front.
      while (subGoals.Count > 0) {            
        AIGoal subGoal = subGoals[0];

        // Subgoals behind the first were not entered by Activate, so each is entered when it
        // reaches the front.
        if (subGoal.initialize == false) {
          subGoal.OnEnter(character);
        }

        // End of Goal / Fail之前继续
        status = subGoal.Process();
        
        // 如果子Goal执行失败时，处理终止。
        if (status == AIGOALSTATE.FAIL || status == AIGOALSTATE.INCOMPLETE) {
          break;
        }
        
        // 如果子Goal正常结束，则离开当前，删除Goal
        subGoals.RemoveAt(0);
        // Removed before OnLeave, so a later ClearSubGoals on this goal cannot call OnLeave on it
        // a second time.
        subGoal.OnLeave();

        // 全部的子Goal结束时，结束。
        if (subGoals.Count == 0) {
          return status;
        }
      }

      return status;
    }

    /**
     * @brief Goal激活
     * */    
    public void Activate() {

      // Goal状态更新
      this.state = AIGOALSTATE.INCOMPLETE;

      // 构建时领域清除
      if (subGoals != null) {
        ClearSubGoals();
      }

      // subGoal结构构建
      MakeSubGoal();

      // 最初的subGoal启动
      if (subGoals.Count > 0) {
        AIGoal goal = subGoals[0];
        goal.OnEnter(character);
      }
    }

    /**
     * @brief 処理部
     * @return AIGOALSTATE Goal状态
     * */    
    public AIGOALSTATE Process() {

      // FAIL and COMPLETE are sticky: Process keeps returning them until OnLeave resets state to
      // INIT.
      if (state == AIGOALSTATE.FAIL || state == AIGOALSTATE.COMPLETE) {
        return state;
      }

      // 子Goal处理
      AIGOALSTATE childState = ProcessSubGoal();
      
      switch (childState) {

      // 子Goal失败时
      case AIGOALSTATE.FAIL:
        // A child failure drops the whole plan and tries to arbitrate a replacement; this goal
        // fails only if no replacement is chosen.
        ClearSubGoals();
        state = SubGoalFailed();
        break;
        
        // 子Goal结束时
      case AIGOALSTATE.COMPLETE:
        // Action只执行一次
        if (invokeAction == false) {
          // On later calls with an empty list, childState is still COMPLETE but invokeAction is
          // set, so state is left as is and OnGoalEvaluation decides.
          invokeAction = true;
          
          ClearSubGoals();
          InvokeAction();

          state = AIGOALSTATE.INCOMPLETE;
        }
        break;

        // 子Goal处理中
      case AIGOALSTATE.INCOMPLETE:
        // An override that returns COMPLETE cuts the running subgoals short: they are cleared and
        // the action runs at once.
        state = OnSubGoalEvaluation();
        if (state == AIGOALSTATE.COMPLETE) {
          invokeAction = true;
          
          ClearSubGoals();
          InvokeAction();           
          
          state = AIGOALSTATE.INCOMPLETE;
        }
        break;
      }

      // With the default hooks, an empty subgoal list makes OnGoalEvaluation return COMPLETE, and
      // OnGoalCompleted then tries Arbitrate; a new pick turns the goal back to INCOMPLETE.
      if (state == AIGOALSTATE.INCOMPLETE) {
        // Goal評価
        state = OnGoalEvaluation();
      } 
      
      if (state == AIGOALSTATE.COMPLETE) {
        // Goal結束時
        state = OnGoalCompleted();
      }

      return state;
    }

    /**
     * @brief 破棄
     * */    
    public void OnDestroy() {

      if (this.subGoals != null) {
        // Finally reaches only direct subgoals, not their children; ClearSubGoals then calls
        // OnLeave on the front one if it was entered.
        for (int i = 0; i < this.subGoals.Count; i++) {
          AIGoal subGoal = this.subGoals[i];        
          subGoal.Finally();
        }
        this.ClearSubGoals();
      }
      
      // 处理の最後
      Finally();            
    }

    /**
     * @brief subGoal结构构建
     * */          
    virtual protected void MakeSubGoal() {
      // The result is ignored; with no usable evaluator the goal simply has no subgoals.
      Arbitrate();        
    }

    /**
     * @brief 必须構造の最後在
     * */          
    virtual public void InvokeAction() {
    }

    virtual public void Finally() {
    }

    /**
     * @brief Goal評価
     * */                
    virtual public AIGOALSTATE OnGoalEvaluation() {

      if (subGoals.Count > 0) {
        return AIGOALSTATE.INCOMPLETE;
      }
      
      return AIGOALSTATE.COMPLETE;
    }

    /**
     * @brief 新しいGoal欲しい
     * @return 新しいGoalのみ仲裁行います
     * */                
    bool SelectNewGoal() {

      // Cleared first, so the evaluator whose plan just failed may be picked again.
      currentEvaluator = null;

      if (Arbitrate()) {
        AIGoal goal = subGoals[0];
        // The new front subgoal is entered right away, unlike after the timed re-arbitration in
        // OnSubGoalEvaluation.
        goal.OnEnter(character);
        return true;
      }
      
      return false;
    }

    /**
     * @brief サブゴールが失敗したときの処理
     * @return 現在の状態
     * */                
    AIGOALSTATE SubGoalFailed() {

      // 新しいGoal欲しい
      if (SelectNewGoal()) {
        return AIGOALSTATE.INCOMPLETE;        
      }

      return AIGOALSTATE.FAIL;
    }

    /**
     * @brief 子Goal処理中の評価
     * @return AIGOALSTATE 現在の状態
     * */                
    virtual public AIGOALSTATE OnSubGoalEvaluation() {
      
      if (subGoals.Count == 0) {
        return AIGOALSTATE.COMPLETE;
      }

      // 优先项
      if (subGoals[0].forceGoal == true) {
        return AIGOALSTATE.INCOMPLETE;
      }

      // 思考時間确认
      if ((Time.realtimeSinceStartup - thinkingTime) < GetAICoreData().aiParameter.minThinkingTime) {
        return AIGOALSTATE.INCOMPLETE;
      }

      // 思考時間更新
      thinkingTime = Time.realtimeSinceStartup;

      // 评价余裕时间确认
      if (Time.realtimeSinceStartup - timeAfterStart > updateTick) {

        // A successful pick replaces the running subgoals, and ProcessSubGoal enters the new front
        // on the next Process call.
        if (this.evaluators.Count > 0 && Arbitrate()) {
          return AIGOALSTATE.INCOMPLETE;
        }
      }

      if (subGoals.Count > 0) {
        return AIGOALSTATE.INCOMPLETE;
      }

      return AIGOALSTATE.COMPLETE;
    }

    /**
     * @brief Goal完了時
     * @return AIGOALSTATE 現在の状態
     * */                
    virtual public AIGOALSTATE OnGoalCompleted() {
      
      // Goal完了後、次のGoalに移るかしれない。
      if (Arbitrate()) {
        return AIGOALSTATE.INCOMPLETE;
      }
      
      return AIGOALSTATE.COMPLETE;
    }

    /**
     * @brief 仲裁
     * @return 构造完了しているかどうか
     * */                
    public bool Arbitrate() {

      // 评价の実行
      List<AIGoal.EvaluatorInfo> infoList = new List<EvaluatorInfo>();
      // Accumulates the total of all positive scores, which is the upper bound of the random draw
      // below.
      double bestScore = 0;

      for (int i = 0; i < this.evaluators.Count; ++i) {

        AIGoalEvaluator evaluator = this.evaluators[i];
        
        // AIGoal默认是否评估
        if (!evaluator.defaultEvaluation) {
          continue;
        }
        
        // CoolTime确认        
        if (evaluator.IsCoolTime()) {
          continue;
        }

        double score = evaluator.GetDesirability(character);
        
        // 评价结果确认
        if (score > 0) {
          AIGoal.EvaluatorInfo info = new AIGoal.EvaluatorInfo();
          info.eval = evaluator;
          info.prob = score;
          infoList.Add(info);

          // 评价总和注册
          bestScore += score;
        }
      }

      if (infoList.Count > 0) {

        // 評価値内に収まるランダム数値を生成する
        float random = UnityEngine.Random.Range(0, (float)bestScore);

        float result = 0;

        // ランダム数値に収まる数値を取得して、その評価Goalを取得する
        for (int i = 0; i < infoList.Count; i++) {
          AIGoal.EvaluatorInfo info = infoList[i];
          // Random评价値确认 (現在の評価と同じものは選ばない)
          if (random >= result && random <= result + info.prob && currentEvaluator != info.eval) {
            // 评价適用
            currentEvaluator = info.eval;
            
            // subGoal之前清除
            ClearSubGoals();

            // subGoal构建
            currentEvaluator.AddGoal();
            
            return true;
          }

          result += (float)info.prob;
        }
      }

      return false;
    }

    /**
     * @brief 评价器初始化
     * */                
    public  void InitEvaluator() {

      // 全ての评価に初期値を設定する
      for (int i = 0; i < evaluators.Count; i++) {
        AIGoalEvaluator eval = evaluators[i];
        // Runs on every OnEnter, so evaluator parameters start afresh each time the goal is
        // entered.
        eval.InitParameter();
      }
    }

    /// 評価が選ばれるかどうかのチェック
    class EvaluatorInfo {              // 评价器信息
      public AIGoalEvaluator eval;
      /// <summary>
      /// Holds the raw score, not a normalised probability.
      /// </summary>
      public double prob;              // 评价値
    }

    /// 状態
    public enum AIGOALSTATE 
    {
      INIT ,
      INCOMPLETE ,                        // サブゴール作業中
      FAIL ,                              // 目的失敗
      COMPLETE                            // 目的成功
    }
  }
}
