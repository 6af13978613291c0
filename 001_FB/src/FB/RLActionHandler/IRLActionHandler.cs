/*
 * Base for handlers that turn a per-step choice among scripted actions into key input for a
 * character. ActionMeta and config must be set before use. Each decision step calls
 * UpdateActionByQValue or UpdateAction; the chosen index passes through a delay queue, may be
 * repeated for moving actions, and the index that comes out of the queue becomes nowAction. Each
 * tick GetNextKeySet reads presses from nowAction, while UpdateBehavior marks LastMetaInfo once
 * the character's behaviour matches the chosen ids. Direction reversals between choices wear down
 * energy, and Clear resets all of this.
 */
using FB;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FB.RLActionHandler
{
    [HotFix]
    public abstract class IRLActionHandler
    {
        /// <summary>
        /// Lateral side of each movement name, 0 for left and 1 for right; it is used with
        /// ENERGY_FB to detect reversals.
        /// </summary>
        private static Dictionary<string, int> ENERGY_LR = new Dictionary<string, int>
        {
            { "Dribble_Left", 0 },
            { "Dribble_Forward_Left", 0 },
            { "Dribble_Back_Left", 0 },
            { "Defstance_Left", 0 },
            { "Defstance_Forward_Left", 0 },
            { "Defstance_Back_Left", 0 },
            { "CharacterMove_Left", 0 },
            { "CharacterMove_Forward_Left", 0 },
            { "CharacterMove_Back_Left", 0 },
            { "Dribble_Right", 1 },
            { "Dribble_Forward_Right", 1 },
            { "Dribble_Back_Right", 1 },
            { "Defstance_Right", 1 },
            { "Defstance_Forward_Right", 1 },
            { "Defstance_Back_Right", 1 },
            { "CharacterMove_Right", 1 },
            { "CharacterMove_Forward_Right", 1 },
            { "CharacterMove_Back_Right", 1 },
        };

        private static Dictionary<string, int> ENERGY_FB = new Dictionary<string, int>
        {
            { "Dribble_Forward", 0 },
            { "Dribble_Forward_Left", 0 },
            { "Dribble_Forward_Right", 0 },
            { "Defstance_Forward", 0 },
            { "Defstance_Forward_Left", 0 },
            { "Defstance_Forward_Right", 0 },
            { "CharacterMove_Forward", 0 },
            { "CharacterMove_Forward_Left", 0 },
            { "CharacterMove_Forward_Right", 0 },
            { "Dribble_Back", 1 },
            { "Dribble_Back_Left", 1 },
            { "Dribble_Back_Right", 1 },
            { "Defstance_Back", 1 },
            { "Defstance_Back_Left", 1 },
            { "Defstance_Back_Right", 1 },
            { "CharacterMove_Back", 1 },
            { "CharacterMove_Back_Left", 1 },
            { "CharacterMove_Back_Right", 1 }
        };

        /// <summary>
        /// Actions with any of these ids may be queued ignore+1 times in UpdateAction; all others
        /// are queued once.
        /// </summary>
        private static HashSet<int> MOVING_ACTION_ID_SET = new HashSet<int>() { 5, 7, 19, 20, 27 };

        protected RLAction nowAction = null;

        /// <summary>
        /// An index into a score array q is used directly as an index into this list.
        /// </summary>
        public List<RLActionInputMeta> ActionMeta;
        /// <summary>
        /// Pending action indices, where -1 means no action.
        /// </summary>
        public Queue<int> ActionIndexQueue;

        /// <summary>
        /// Starts at 1 and shrinks by 10% on each reversal; only Clear restores it.
        /// </summary>
        public float energy;
        public int lastLRDirection;
        public int lastFBDirection;

        public IRLActionHandler(Character user, int playerCount)
        {
            User = user;
            PlayerCount = playerCount;
            ActionIndexQueue = new Queue<int>();
            energy = 1;
            lastLRDirection = -1;
            lastFBDirection = -1;
        }

        public int ActionCount
        {
            get
            {
                return ActionMeta.Count;
            }
        }

        public Character User
        {
            get;
            set;
        }

        public int PlayerCount
        {
            get;
            set;
        }

        /// <summary>
        /// Summary from GetMetaJson for the playing action, or null; its index and behavior_showed
        /// fields are read by UpdateBehavior and IgnoreLastFailedArgMax.
        /// </summary>
        public JsonData LastMetaInfo
        {
            get; set;
        }

        /// <summary>
        /// Used as the key into config.ItemSubDict for this handler's delay, ignore and level
        /// settings.
        /// </summary>
        public virtual string GetName()
        {
            return "none";
        }

        /// <summary>
        /// True once more than 1 has passed on GameTime.local; CheckCanFeverTime uses 5 the same
        /// way.
        /// </summary>
        public bool CheckCanImmiAction(float lastForbiddenTime)
        {
            return GameTime.local - lastForbiddenTime > 1d;
        }

        public bool CheckCanFeverTime(float lastFeverTime)
        {
            return GameTime.local - lastFeverTime > 5d;
        }

        public RLConfigItem config
        {
            get; set;
        }

        /// <summary>
        /// Reversals are counted for every requested index, even one the queue later drops.
        /// Example: Dribble_Left then Dribble_Forward_Right flips the lateral side from 0 to 1, so
        /// energy goes from 1 to 0.9. A name missing from a map resets that axis to -1, so a choice
        /// without a side placed in between hides the reversal.
        /// </summary>
        public void UpdateAction(int index)
        {
            bool directionChanged = false;
            if (ENERGY_LR.ContainsKey(ActionMeta[index].name))
            {
                int thislrdir = ENERGY_LR[ActionMeta[index].name];
                if (lastLRDirection != -1 && lastLRDirection != thislrdir)
                {
                    directionChanged = true;
                }
                lastLRDirection = thislrdir;
            }
            else
            {
                lastLRDirection = -1;
            }
            if (ENERGY_FB.ContainsKey(ActionMeta[index].name))
            {
                int thisfbdir = ENERGY_FB[ActionMeta[index].name];
                if (lastFBDirection != -1 && lastFBDirection != thisfbdir)
                {
                    directionChanged = true;
                }
                lastFBDirection = thisfbdir;
            }
            else
            {
                lastFBDirection = -1;
            }
            if (directionChanged)
            {
                energy *= 0.9f;
            }
            // Padding with -1 up to delay makes the output lag the input by delay calls. With
            // delay 2 and an empty queue, the first call queues [-1,-1,a] and yields -1, the
            // second queues b and yields -1, and the third yields a.
            int delay = config.ItemSubDict[GetName()].delay;
            while (ActionIndexQueue.Count < delay)
            {
                ActionIndexQueue.Enqueue(-1);
            }
            // New indices are queued only when the queue holds exactly delay entries. A moving
            // action is queued ignore+1 times, so the following ignore calls only dequeue and drop
            // the index passed to them; with delay 0 and ignore 2, one choice plays for three
            // calls.
            if (ActionIndexQueue.Count == delay)
            {
                int ignore = config.ItemSubDict[GetName()].ignore;
                HashSet<int> thisActoinIDSet = ActionMeta[index].GetIDSet();
                thisActoinIDSet.IntersectWith(MOVING_ACTION_ID_SET);
                if (thisActoinIDSet.Count == 0)
                {
                    ignore = 0;
                }
                for (int i = 0; i <= ignore; i++)
                {
                    ActionIndexQueue.Enqueue(index);
                }
            }
            int acitonIndex = ActionIndexQueue.Dequeue();
            if (acitonIndex >= 0)
            {
                // basketYaw is the yaw from the user to the rim and personYaw is the user's own
                // yaw, matching the direction bands in RLPressMeta.GetPressObject.
                nowAction = GenerateAction(acitonIndex, VectorEx.Yaw(Singleton<Stage>.Instance.rim.position - User.position), User.state.yaw);
                LastMetaInfo = GetMetaJson(acitonIndex);
            }
            else
            {
                // Until a real index comes out of the queue, GetNextKeySet returns empty key sets.
                nowAction = null;
                LastMetaInfo = null;
            }
        }

        /// <summary>
        /// Returns the first of equal maxima, and 0 for an empty array.
        /// </summary>
        public static int ArgMax(float[] q)
        {
            int actionIndex = 0;
            for (int i = 1; i < q.Length; i++)
            {
                if (q[i] > q[actionIndex])
                {
                    actionIndex = i;
                }
            }
            return actionIndex;
        }

        //获得按value排序后的第rank个 从0开始，rank从1开始
        //用于消掉随机性
        private int GetByRank(float[] q, int rank)
        {
            // A rank beyond the array returns q.Length-1 directly rather than a sorted position.
            if (rank > q.Length)
            {
                return q.Length - 1;
            }
            List<int> indexlist = new List<int>();
            for (int i = 0; i < q.Length; i++)
            {
                indexlist.Add(i);
            }
            // Sorts by descending score: for q = {0.2, 0.9, 0.5} the order is [1, 2, 0], so rank 2
            // gives index 2. List.Sort is unstable, so tied scores may come back in either order.
            indexlist.Sort((x, y) => q[y].CompareTo(q[x]));
            return indexlist[rank - 1];
        }

        /// <summary>
        /// Skips the previous choice when its behaviour was never seen, and returns -1 when no
        /// index remains.
        /// </summary>
        private int IgnoreLastFailedArgMax(float[] q)
        {
            int actionIndex = -1;
            for (int i = 0; i < q.Length; i++)
            {
                if (LastMetaInfo != null && i == (int)LastMetaInfo["index"] && !(bool)LastMetaInfo["behavior_showed"])
                {
                    continue;
                }
                if (actionIndex == -1 || q[i] > q[actionIndex])
                {
                    actionIndex = i;
                }
            }
            return actionIndex;
        }

        /// <summary>
        /// Only scores above 0.1 are kept, each weighted by its square, so q = {0.05, 0.5, 1.0}
        /// gives weights [0.25, 1.0] for indices 1 and 2. If no score exceeds 0.1, the method falls
        /// back to ArgMax.
        /// </summary>
        private int RandomByQValue(float[] q)
        {
            List<float> list = new List<float>();
            List<int> DeicisionIndex = new List<int>();
            for (int i = 0; i < q.Length; i++)
            {
                if (q[i] > 0.1f)
                {
                    list.Add(q[i] * q[i]);
                    DeicisionIndex.Add(i);
                }
            }
            if (list.Count < 1)
            {
                return IRLActionHandler.ArgMax(q);
            }
            float sum = list.Sum();
            // Weights summing above 100 are rescaled to total 100; the drawn position is clamped
            // to the list and mapped back to its q index.
            if (sum > 100)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i] = list[i] / sum * 100;
                }
            }
            int a = RandomEx.Range(list.ToArray());
            if (a >= list.Count)
            {
                a = list.Count - 1;
            }
            return DeicisionIndex[a];
        }

        public virtual void UpdateActionByQValue(float[] q)
        {
            // The configured level is the rank, so level 1 picks the top score.
            UpdateAction(GetByRank(q, config.ItemSubDict[GetName()].level));
        }

        /// <summary>
        /// True while the press in progress has a fixed duration, such as a pass still playing; an
        /// indefinite move press gives false.
        /// </summary>
        public bool CannotStop
        {
            get
            {
                return nowAction != null && nowAction.HasPress && nowAction.PressList.Last().During >= 0;
            }
        }

        public RLKeySet GetNextKeySet(float delta)
        {
            // Returns a fresh key set with no movement and CommandIndex -1; this check keeps
            // RLAction.GetNextKeySet off an empty list.
            if (nowAction == null||!nowAction.HasPress) return new RLKeySet();
            return nowAction.GetNextKeySet(delta);
        }

        public void Clear()
        {
            nowAction = null;
            LastMetaInfo = null;
            ActionIndexQueue.Clear();
            energy = 1;
            lastFBDirection = -1;
            lastLRDirection = -1;
        }

        public RLAction GenerateAction(int index, float basketYaw, float personYaw)
        {
            return ActionMeta[index].GenerateAction(basketYaw, personYaw);
        }

        /// <summary>
        /// Packs the chosen record with its merged ids or single id as an array, fever and drive-in
        /// flags and the index; behavior_showed starts false for UpdateBehavior to set.
        /// </summary>
        public JsonData GetMetaJson(int index)
        {
            RLActionInputMeta meta = ActionMeta[index];
            JsonData data = new JsonData();
            data["state"] = meta.state;
            data["id"] = new JsonData();
            data["id"].SetJsonType(JsonType.Array);
            if (meta.SamePressID != null)
            {
                foreach (int temp_id in meta.SamePressID)
                {
                    data["id"].Add(temp_id);
                }
            }
            else
            {
                data["id"].Add(meta.id);
            }
            data["name"] = meta.name;
            data["desc"] = meta.desc;
            data["is_fever"] = meta.IsFever();
            data["is_drive_in"] = meta.IsDriveIn();
            data["behavior_showed"] = false;
            data["index"] = index;
            return data;
        }

        public void UpdateBehavior()
        {
            // Matches the user's current behaviour id against each id, and 505 also counts when
            // the behaviour is Steal. Once behavior_showed is set, the check is skipped until a
            // new action replaces LastMetaInfo.
            if (LastMetaInfo != null && User != null && !(bool)LastMetaInfo["behavior_showed"])
            {
                for (int i = 0; i < LastMetaInfo["id"].Count; i++)
                {
                    int charid = (int)LastMetaInfo["id"][i];
                    if (charid == (int)User.currentBehaviour.charBehavID || (charid == 505 && User.currentBehaviour.charBehavID == CharacterBehaviour.ID.Steal))
                    {
                        LastMetaInfo["behavior_showed"] = true;
                        return;
                    }
                }
            }
        }

        public virtual bool TryImmeAction()
        {
            return false;
        }

        /// <summary>
        /// Horizontal distance between Y_Zero positions to the nearest opponent, or -1 when the
        /// opposing team is empty.
        /// </summary>
        public float GetNearestOpponentDistance(Character user)
        {
            List<Character> list = Character.GetAllByTeam(user.opponentTeam);
            float minDistance = -1;
            foreach (Character characher in list)
            {
                var distance = Vector3.Distance(user.position.Y_Zero(), characher.position.Y_Zero());
                if (minDistance < 0 || minDistance > distance)
                {
                    minDistance = distance;
                }
            }
            return minDistance;
        }

        /// <summary>
        /// Returns the first teammate, in GetAllByTeam order, who is not the user, not AI and wants
        /// the ball, with the nearest opponent more than 2.5 away. A teammate facing no opponents
        /// gets -1 and is skipped.
        /// </summary>
        public Character PassImmediatelyCharacter()
        {
            List<Character> list = Character.GetAllByTeam(User.team);
            foreach (Character characher in list)
            {
                if (characher == User)
                {
                    continue;
                }
                if (characher.isAI)
                {
                    continue;
                }
                if (!characher.state.giveMeTheBall)
                {
                    continue;
                }
                if (GetNearestOpponentDistance(characher) > 2.5f)
                {
                    return characher;
                }
            }
            return null;
        }
        
        /// <summary>
        /// True only when the user is in Keep, Dribble is allowed and has dribbled, and Keep exists
        /// with m_receiveAndShootcancel unset.
        /// </summary>
        public bool CannotDribble()
        {
            Dribble dribble = User.skill.GetFBBehaviour<Dribble>();
            Keep keep = User.skill.GetFBBehaviour<Keep>();
            return User.state.behaviour == CharacterBehaviour.ID.Keep && User.skill.CanFBBehaviour(CharacterBehaviour.ID.Dribble) && dribble != null && dribble.dribbled && keep != null && !keep.m_receiveAndShootcancel;
        }
    }
}
