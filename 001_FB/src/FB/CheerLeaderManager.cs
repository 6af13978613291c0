/*
 * Spawns and tracks cheerleader models, at most one per owning character, keyed by character ID in
 * cheerLeaders. SetCheerLeader looks up the owner's NPC entry, loads and instantiates its prefab
 * under this object and registers the CheerLeader component. SetPositions then places each
 * registered cheerleader in a home or away slot, depending on whether its owner is on the user's
 * team. Ball and game state changes reach the cheerleaders only for a few behaviours, and
 * SetHighlightScene re-enables animators and re-runs placement during highlight replays. Every
 * public method first checks a static Lua pair: a set Hook function replaces the method body,
 * while a set Fix function runs before it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FB
{
    public class CheerLeaderManager : MonoBehaviour
    {
        /// <summary>
        /// Reads the shared Ball singleton on each access instead of caching it.
        /// </summary>
        private Ball ball { get { return Singleton<Ball>.Instance; } }

        /// <summary>
        /// Running slot counters, reset to zero by each SetPositions call and taken modulo the slot
        /// count, so extra cheerleaders wrap around and share earlier slots.
        /// </summary>
        private int home_position_idx;
        private int away_position_idx;

        /// <summary>
        /// Keyed by the owner's charID; only prefabs that carry a CheerLeader component are added
        /// here.
        /// </summary>
        public Dictionary<uint, CheerLeader> cheerLeaders = new Dictionary<uint, CheerLeader>();
        /// <summary>
        /// Holds every instantiated prefab, including ones without a CheerLeader component; it
        /// stays null until the first successful spawn.
        /// </summary>
        private List<GameObject> models;

        /// <summary>
        /// Static Lua functions shared by all instances: when Hook_X is set, method X calls it and
        /// returns at once; when Fix_X is set, it is called with the same arguments and then the C#
        /// body continues.
        /// </summary>
        private static LuaInterface.LuaFunction m_Hook_Awake = null;
        private static LuaInterface.LuaFunction m_Fix_Awake;
        private static LuaInterface.LuaFunction m_Hook_Initialize;
        private static LuaInterface.LuaFunction m_Fix_Initialize;
        private static LuaInterface.LuaFunction m_Hook_SetCheerLeader;
        private static LuaInterface.LuaFunction m_Fix_SetCheerLeader;
        private static LuaInterface.LuaFunction m_Hook_GetCheerLeader;
        private static LuaInterface.LuaFunction m_Fix_GetCheerLeader;
        private static LuaInterface.LuaFunction m_Hook_SetPositions;
        private static LuaInterface.LuaFunction m_Fix_SetPositions;
        private static LuaInterface.LuaFunction m_Hook_SetNameTag;
        private static LuaInterface.LuaFunction m_Fix_SetNameTag;
        private static LuaInterface.LuaFunction m_Hook_SetHighlightScene;
        private static LuaInterface.LuaFunction m_Fix_SetHighlightScene;
        private static LuaInterface.LuaFunction m_Hook_OnBallStateChanged;
        private static LuaInterface.LuaFunction m_Fix_OnBallStateChanged;
        private static LuaInterface.LuaFunction m_Hook_OnCharacterStateChanged;
        private static LuaInterface.LuaFunction m_Fix_OnCharacterStateChanged;
        private static LuaInterface.LuaFunction m_Hook_OnGameStateChanged;
        private static LuaInterface.LuaFunction m_Fix_OnGameStateChanged;

        #region Inspector parameter
        /// <summary>
        /// Slot i pairs home_positions[i] with a yaw of home_rotations[i] degrees about Y, so the
        /// rotation list needs at least as many entries as the position list; the away lists follow
        /// the same rule.
        /// </summary>
        [SerializeField]
        public List<Vector3> home_positions = new List<Vector3>();
        public List<float> home_rotations = new List<float>();
        [SerializeField]
        public List<Vector3> away_positions = new List<Vector3>();
        public List<float> away_rotations = new List<float>();
        #endregion

        /// <summary>
        /// Unless hooked, runs the Fix function and then Initialize, so Initialize's own Hook or
        /// Fix also fires on Awake.
        /// </summary>
        void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(new object[] { this });
                return;
            }
            if (m_Fix_Awake != null)
                m_Fix_Awake.Call(new object[] { this });

            Initialize();
        }

		/// <summary>
		/// Has no C# work beyond the Lua dispatch; whatever it does comes from the Hook or Fix
		/// function.
		/// </summary>
		public void Initialize()
		{
            if (m_Hook_Initialize != null)
            {
                m_Hook_Initialize.Call(new object[] { this });
                return;
            }
            if (m_Fix_Initialize != null)
                m_Fix_Initialize.Call(new object[] { this });
		}

		/// <summary>
		/// Returns early outside the main mode, for an owner who already has a cheerleader, for an
		/// unknown NPC ID or for a missing prefab. The Fix function still runs before all of these
		/// checks.
		/// </summary>
		public void SetCheerLeader(Character owner)
        {
            if (m_Hook_SetCheerLeader != null)
            {
                m_Hook_SetCheerLeader.Call(new object[] { this, owner });
                return;
            }
            if (m_Fix_SetCheerLeader != null)
                m_Fix_SetCheerLeader.Call(new object[] { this, owner });

            if (GameModeHelper.isNotMainMode)
                return;

            if (cheerLeaders.ContainsKey(owner.charID))
                return;

            // The owner's cheerLeaderID is cast to int to match the NPC table lookup.
            var npcInfo = NPCListTable.Find_NpcID((int)owner.cheerLeaderID);
            if (npcInfo == null)
                return;

            // The NPC's Model value becomes the bundle path, e.g. a Model of "abc" loads
            // "abc.prefab".
            var path = string.Format("{0}.prefab", npcInfo.Model);
            var prefab = AssetBundleLoader.LoadPrefab(path);
            if (prefab == null)
                return;

            // The instance is parented under this manager with its transform reset; SetPositions
            // later moves it to a slot.
            var go = (GameObject)Instantiate(prefab);
            go.transform.SetParent(transform);
            go.transform.Reset();

            if (models == null)
                models = new List<GameObject>();

            // It is recorded before the component check, so a prefab without CheerLeader stays in
            // the scene but never enters cheerLeaders.
            models.Add(go);

            var model = go.GetComponent<CheerLeader>();
            if (model != null)
            {
                model.Initialize(owner);
                model.modelobj = go;
                // Unity's Instantiate appends "(Clone)" to the name; removing it turns
                // "abc(Clone)" into "abc".
                model.modelName = go.name.Replace("(Clone)", string.Empty);
                model.path = path;
                cheerLeaders.Add(owner.charID, model);
            }
        }

        /// <summary>
        /// With a Hook set, the Hook's first return value is returned, becoming null if it is not a
        /// CheerLeader. Otherwise this is a dictionary lookup that returns null for an unknown
        /// charID.
        /// </summary>
        public CheerLeader GetCheerLeader(uint charID)
        {
            if (m_Hook_GetCheerLeader != null)
                return m_Hook_GetCheerLeader.Call(new object[] { this, charID })[0] as CheerLeader;
            if (m_Fix_GetCheerLeader != null)
                m_Fix_GetCheerLeader.Call(new object[] { this, charID });

            if (cheerLeaders.ContainsKey(charID))
                return cheerLeaders[charID];

            return null;
        }

        /// <summary>
        /// Re-parents and resets each model, then assigns it the next home slot if its owner shares
        /// the user's team, or the next away slot otherwise. Example: three home cheerleaders and
        /// two home slots get slots 0, 1 and 0.
        /// </summary>
        public void SetPositions()
        {
            if (m_Hook_SetPositions != null)
            {
                m_Hook_SetPositions.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetPositions != null)
                m_Fix_SetPositions.Call(new object[] { this });

            if(cheerLeaders.Count == 0)
                return;

            home_position_idx = 0;
            away_position_idx = 0;

            // Iterates a copied list of the values in dictionary enumeration order; that order
            // decides which cheerleader gets which slot.
            var queue = cheerLeaders.Values.ToList();
            for (int i = 0; i < queue.Count; i++)
            {
                var cheerleader = queue[i];
                // Skipped entries do not use up a slot, because the counters only advance after a
                // placement.
                if (cheerleader == null || cheerleader.ownerCharacter == null)
                    continue;

                if (cheerleader.modelobj != null)
                {
                    cheerleader.modelobj.transform.SetParent(transform);
                    cheerleader.modelobj.transform.Reset();
                }
                    
                if (Character.user.team == cheerleader.ownerCharacter.team)
                {
                    // Needs at least one home position; an empty list makes this modulo divide by
                    // zero.
                    int home_position_index = home_position_idx % home_positions.Count;
                    cheerleader.SetTransform(home_positions[home_position_index], Quaternion.Euler(0, home_rotations[home_position_index], 0));
                    home_position_idx++;
                }
                else
                {
                    int away_position_index = away_position_idx % away_positions.Count;
                    cheerleader.SetTransform(away_positions[away_position_index], Quaternion.Euler(0, away_rotations[away_position_index], 0));
                    away_position_idx++;
                }
            }
        }

        /// <summary>
        /// Applies the same nametag visibility to every registered cheerleader.
        /// </summary>
        public void SetNameTag(bool active)
        {
            if (m_Hook_SetNameTag != null)
            {
                m_Hook_SetNameTag.Call(new object[] { this, active });
                return;
            }
            if (m_Fix_SetNameTag != null)
                m_Fix_SetNameTag.Call(new object[] { this, active });

            if(cheerLeaders.Count == 0)
                return;

            var queue = cheerLeaders.Values.ToList();
            for (int i = 0; i < queue.Count; i++)
            {
                var cheerleader = queue[i];
                cheerleader.SetNametag(active);
            }     
        }

        /// <summary>
        /// Does nothing outside highlight replays. Inside one, it enables the Animator on each
        /// model, which must have that component, and then places every cheerleader again.
        /// </summary>
        public void SetHighlightScene()
        {
            if (m_Hook_SetHighlightScene != null)
            {
                m_Hook_SetHighlightScene.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetHighlightScene != null)
                m_Fix_SetHighlightScene.Call(new object[] { this });

            if (ReplayManager.IsHighlight() == false)
                return;

            if (cheerLeaders.Count == 0)
                return;
                
            var queue = cheerLeaders.Values.ToList();
            for (int i = 0; i < queue.Count; i++)
            {
                var cheerleader = queue[i];
                if (cheerleader.modelobj != null)
                    cheerleader.modelobj.GetComponent<Animator>().enabled = true;
            }

            SetPositions();
        }

        /// <summary>
        /// Only OWNED and PHYSICS ball behaviours are passed to cheerleaders whose owner is still
        /// set; all other behaviours are ignored.
        /// </summary>
        public void OnBallStateChanged(BallState ballState)
        {
            if (m_Hook_OnBallStateChanged != null)
            {
                m_Hook_OnBallStateChanged.Call(new object[] { this, ballState });
                return;
            }
            if (m_Fix_OnBallStateChanged != null)
                m_Fix_OnBallStateChanged.Call(new object[] { this, ballState });

            if (cheerLeaders.Count == 0)
                return;

            switch (ballState.behaviour)
            {
                case BallBehaviour.ID.OWNED:
                case BallBehaviour.ID.PHYSICS:
                {
                    var queue = cheerLeaders.Values.ToList();
                    for (int i = 0; i < queue.Count; i++)
                    {
                        var cheerleader = queue[i];
                        if (cheerleader == null || cheerleader.ownerCharacter == null)
                            continue;

                        cheerleader.OnBallStateChanged(ballState);
                    }
                }
                break;
            }
        }

        /// <summary>
        /// After the Lua dispatch and the empty check, the C# body does nothing, so any reaction
        /// must come from the Hook or Fix function.
        /// </summary>
        public void OnCharacterStateChanged(CharacterState characterState, Character character)
        {
            if (m_Hook_OnCharacterStateChanged != null)
            {
                m_Hook_OnCharacterStateChanged.Call(new object[] { this, characterState, character });
                return;
            }
            if (m_Fix_OnCharacterStateChanged != null)
                m_Fix_OnCharacterStateChanged.Call(new object[] { this, characterState, character });

            if (cheerLeaders.Count == 0)
                return;
        }
        
        /// <summary>
        /// Only Jumpball and GoalIn game behaviours are passed on; all other game states are
        /// ignored.
        /// </summary>
        public void OnGameStateChanged(GameState gameState)
        {
            if (m_Hook_OnGameStateChanged != null)
            {
                m_Hook_OnGameStateChanged.Call(new object[] { this, gameState });
                return;
            }
            if (m_Fix_OnGameStateChanged != null)
                m_Fix_OnGameStateChanged.Call(new object[] { this, gameState });

            if (cheerLeaders.Count == 0)
                return;

            switch (gameState.behaviour)
            {
                case GameBehaviour.ID.Jumpball:
                case GameBehaviour.ID.GoalIn:
                {
                    var queue = cheerLeaders.Values.ToList();
                    for (int i = 0; i < queue.Count; i++)
                    {
                        var cheerleader = queue[i];
                        if (cheerleader == null || cheerleader.ownerCharacter == null)
                            continue;

                        cheerleader.OnGameStateChanged(gameState);
                    }
                }
                break;
            }
        }
    }
}
