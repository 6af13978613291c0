/*
 * Holds one AI movement path as a Vector3 curve asset and keeps a static list of all such assets,
 * loaded from an asset bundle on demand. Instance methods read the curve: its duration, sampled
 * positions and key positions, and whether its start or any key lies within a radius of a point.
 * The static finders pick a path from the list with those tests, loading the list first if it is
 * empty. Every method first checks a Lua pair: a set hook runs instead of the C# body and its
 * first return value becomes the result, while a set fix runs before the body and its result is
 * discarded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FB
{
	public class AIPath : ScriptableObject
	{
		/// <summary>
		/// Shared registry of loaded paths; LoadAIPath replaces its contents and the finders index
		/// into it.
		/// </summary>
		public static List<AIPath> aiPaths = new List<AIPath>();
		/// <summary>
		/// Scratch list of indices reused by FindAIPath, so it holds only the candidates of the
		/// most recent call.
		/// </summary>
		public static List<int> candidatePaths = new List<int>();

		/// <summary>
		/// Hook fields replace their method's body when set; Fix fields run before it. All start
		/// null.
		/// </summary>
		private static LuaInterface.LuaFunction m_Hook_ClearKeys = null;
		private static LuaInterface.LuaFunction m_Fix_ClearKeys = null;
		private static LuaInterface.LuaFunction m_Hook_AddKey = null;
		private static LuaInterface.LuaFunction m_Fix_AddKey = null;
		private static LuaInterface.LuaFunction m_Hook_AddKey_1 = null;
		private static LuaInterface.LuaFunction m_Fix_AddKey_1 = null;
		private static LuaInterface.LuaFunction m_Hook_GetDuration = null;
		private static LuaInterface.LuaFunction m_Fix_GetDuration = null;
		private static LuaInterface.LuaFunction m_Hook_GetEvaluate = null;
		private static LuaInterface.LuaFunction m_Fix_GetEvaluate = null;
		private static LuaInterface.LuaFunction m_Hook_GetKeyValues = null;
		private static LuaInterface.LuaFunction m_Fix_GetKeyValues = null;
		private static LuaInterface.LuaFunction m_Hook_InsideCircle = null;
		private static LuaInterface.LuaFunction m_Fix_InsideCircle = null;
		private static LuaInterface.LuaFunction m_Hook_IsClosePath = null;
		private static LuaInterface.LuaFunction m_Fix_IsClosePath = null;
		private static LuaInterface.LuaFunction m_Hook_Find = null;
		private static LuaInterface.LuaFunction m_Fix_Find = null;
		private static LuaInterface.LuaFunction m_Hook_FindPath = null;
		private static LuaInterface.LuaFunction m_Fix_FindPath = null;
		private static LuaInterface.LuaFunction m_Hook_FindClosestAIPath = null;
		private static LuaInterface.LuaFunction m_Fix_FindClosestAIPath = null;
		private static LuaInterface.LuaFunction m_Hook_FindClosest = null;
		private static LuaInterface.LuaFunction m_Fix_FindClosest = null;
		private static LuaInterface.LuaFunction m_Hook_FindClosestPath = null;
		private static LuaInterface.LuaFunction m_Fix_FindClosestPath = null;
		private static LuaInterface.LuaFunction m_Hook_FindAIPath = null;
		private static LuaInterface.LuaFunction m_Fix_FindAIPath = null;
		private static LuaInterface.LuaFunction m_Hook_LoadAIPath = null;
		private static LuaInterface.LuaFunction m_Fix_LoadAIPath = null;

		// members
		public Vector3Curve posCurve = new Vector3Curve();

		public void ClearKeys()
		{
		    if(m_Hook_ClearKeys != null)
            {
                m_Hook_ClearKeys.Call(new object[]{this});
                return;
            }
            
            if(m_Fix_ClearKeys != null)
            {
                // The fix runs first, and the curve is still cleared afterwards.
                m_Fix_ClearKeys.Call(new object[]{this});
            }
                
			posCurve.ClearKeys();
		}

		public int AddKey(float time, Transform t)
		{
		    if(m_Hook_AddKey != null)
            {
                // The hook's first return value is converted to int; a non-numeric value makes
                // Convert throw, while null gives 0.
                return System.Convert.ToInt32(m_Hook_AddKey.Call(new object[]{this, time, t})[0]);
            }
            
            if(m_Fix_AddKey != null)
            {
                m_Fix_AddKey.Call(new object[]{this, time, t});
            }
                
			// Only the transform's local position is keyed, so the key is relative to its parent.
			return posCurve.AddKey(time, t.localPosition);
		}

		public int AddKey(float time, Vector3 pos)
		{
		    if(m_Hook_AddKey_1 != null)
            {
                return System.Convert.ToInt32(m_Hook_AddKey_1.Call(new object[]{this, time, pos})[0]);
            }
            
            if(m_Fix_AddKey_1 != null)
            {
                m_Fix_AddKey_1.Call(new object[]{this, time, pos});
            }
                
			return posCurve.AddKey(time, pos);
		}

		public float GetDuration()
		{
		    if(m_Hook_GetDuration != null)
            {
                return System.Convert.ToSingle(m_Hook_GetDuration.Call(new object[]{this})[0]);
            }
            
            if(m_Fix_GetDuration != null)
            {
                m_Fix_GetDuration.Call(new object[]{this});
            }
                
			return posCurve.duration;
		}

		public Vector3 GetEvaluate (float time)
		{
		    if(m_Hook_GetEvaluate != null)
            {
                // Unboxing needs the hook to return a Vector3; any other type throws
                // InvalidCastException.
                return (Vector3)m_Hook_GetEvaluate.Call(new object[]{this, time})[0];
            }
            
            if(m_Fix_GetEvaluate != null)
            {
                m_Fix_GetEvaluate.Call(new object[]{this, time});
            }
                
			return posCurve.Evaluate(time);
		}

		public Vector3[] GetKeyValues ()
		{
		    if(m_Hook_GetKeyValues != null)
            {
                // The as cast yields null when the hook returns anything other than a Vector3
                // array.
                return m_Hook_GetKeyValues.Call(new object[]{this})[0] as Vector3[];
            }
            
            if(m_Fix_GetKeyValues != null)
            {
                m_Fix_GetKeyValues.Call(new object[]{this});
            }
                
			return posCurve.GetKeyValues();
		}

		public bool InsideCircle(Vector3 startPos, float radius)
		{
		    if(m_Hook_InsideCircle != null)
            {
                return System.Convert.ToBoolean(m_Hook_InsideCircle.Call(new object[]{this, startPos, radius})[0]);
            }
            
            if(m_Fix_InsideCircle != null)
            {
                m_Fix_InsideCircle.Call(new object[]{this, startPos, radius});
            }
                
			// A curve without positive duration matches nothing.
			if(posCurve.duration <= 0.0f)
				return false;
			// Only the curve's start point is tested, with an inclusive bound: a start at (3,0,4)
			// and a point at the origin are 5 apart, so radius 5 passes.
			if(Vector3.Distance(startPos, posCurve.Evaluate(0.0f)) <= radius)
				return true;
			return false;
		}

		public bool IsClosePath(Vector3 startPos, float radius)
		{
		    if(m_Hook_IsClosePath != null)
            {
                return System.Convert.ToBoolean(m_Hook_IsClosePath.Call(new object[]{this, startPos, radius})[0]);
            }
            
            if(m_Fix_IsClosePath != null)
            {
                m_Fix_IsClosePath.Call(new object[]{this, startPos, radius});
            }
                
			if(posCurve.duration <= 0.0f)
				return false;
			// Unlike InsideCircle, a match on any key point counts, not just the start.
			Vector3[] keys = posCurve.GetKeyValues();
			for(int i = 0; i < keys.Length; ++i)
			{
				if(Vector3.Distance(startPos, keys[i]) <= radius)
					return true;
			}
			return false;
		}

		
		public static AIPath Find(Vector3 startPos, float radius)
		{
		    if(m_Hook_Find != null)
            {
                return m_Hook_Find.Call(new object[]{startPos, radius})[0] as AIPath;
            }
            
            if(m_Fix_Find != null)
            {
                m_Fix_Find.Call(new object[]{startPos, radius});
            }
                
			return FindAIPath(startPos, radius);
		}

		public static Vector3[] FindPath(Vector3 startPos, float radius)
		{
		    if(m_Hook_FindPath != null)
            {
                return m_Hook_FindPath.Call(new object[]{startPos, radius})[0] as Vector3[];
            }
            
            if(m_Fix_FindPath != null)
            {
                m_Fix_FindPath.Call(new object[]{startPos, radius});
            }
                
			// Null when no path starts inside the circle; otherwise that path's key points.
			AIPath aiPath = Find(startPos, radius);
			if(aiPath == null)
				return null;
			return aiPath.GetKeyValues();
		}

		public static AIPath FindClosestAIPath(Vector3 startPos, float radius)
        {
            if(m_Hook_FindClosestAIPath != null)
            {
                return m_Hook_FindClosestAIPath.Call(new object[]{startPos, radius})[0] as AIPath;
            }
            
            if(m_Fix_FindClosestAIPath != null)
            {
                m_Fix_FindClosestAIPath.Call(new object[]{startPos, radius});
            }
                
            // Loads the registry lazily on first use.
            if(aiPaths.Count == 0)
            {
                LoadAIPath();
            }
            
            // A radius of exactly -1 skips the distance test and returns a random path from the
            // whole list. The list must not be empty: Random.Range(0, 0) returns 0 and indexing an
            // empty list throws.
            if(radius == -1)
            {
                int pathIndex = Random.Range(0, aiPaths.Count);
                return aiPaths[pathIndex];
            }

            // List.Find returns the first path in list order with any key inside the radius, not
            // the nearest one, or null when none qualifies.
            AIPath path = aiPaths.Find(x => x.IsClosePath(startPos,radius));

            return path;
        }

		public static AIPath FindClosest(Vector3 startPos, float radius)
        {
            if(m_Hook_FindClosest != null)
            {
                return m_Hook_FindClosest.Call(new object[]{startPos, radius})[0] as AIPath;
            }
            
            if(m_Fix_FindClosest != null)
            {
                m_Fix_FindClosest.Call(new object[]{startPos, radius});
            }
                
            return FindClosestAIPath(startPos, radius);
        }

        public static Vector3[] FindClosestPath(Vector3 startPos, float radius)
        {
            if(m_Hook_FindClosestPath != null)
            {
                return m_Hook_FindClosestPath.Call(new object[]{startPos, radius})[0] as Vector3[];
            }
            
            if(m_Fix_FindClosestPath != null)
            {
                m_Fix_FindClosestPath.Call(new object[]{startPos, radius});
            }
                
            // Same as FindPath, but with the first-match search of FindClosestAIPath.
            AIPath aiPath = FindClosest(startPos, radius);

            if(aiPath == null)
            {
                return null;
            }

            return aiPath.GetKeyValues();
        }

		public static AIPath FindAIPath(Vector3 startPos, float radius)
		{
		    if(m_Hook_FindAIPath != null)
            {
                return m_Hook_FindAIPath.Call(new object[]{startPos, radius})[0] as AIPath;
            }
            
            if(m_Fix_FindAIPath != null)
            {
                m_Fix_FindAIPath.Call(new object[]{startPos, radius});
            }
                
			if(aiPaths.Count == 0)
			{
				LoadAIPath();
			}
			if(radius == -1)
			{
				int iPath = Random.Range(0, aiPaths.Count);
				return aiPaths[iPath];
			}
			// Candidates are paths whose start lies within the radius; one is chosen uniformly,
			// since the integer Random.Range excludes its upper bound.
			candidatePaths.Clear();
			for(int i = 0; i < aiPaths.Count; ++i)
			{
				if(aiPaths[i].InsideCircle(startPos, radius))
					candidatePaths.Add(i);
			}
			if(candidatePaths.Count == 0)
				return null;
			int rand = Random.Range(0, candidatePaths.Count);
			return aiPaths[candidatePaths[rand]];
		}

		public static void LoadAIPath()
		{
		    // A set hook replaces loading entirely, leaving the registry as the hook leaves it.
		    if(m_Hook_LoadAIPath != null)
            {
                m_Hook_LoadAIPath.Call();
                return;
            }
            
            if(m_Fix_LoadAIPath != null)
            {
                m_Fix_LoadAIPath.Call();
            }
                
			// Clearing first makes a reload replace the registry rather than add to it.
			aiPaths.Clear();
			var paths = AssetBundleLoader.LoadAllAsset<AIPath>("Assets/FBGame/Res/AIPath");
			aiPaths.AddRange(paths);
		}
	}
}
