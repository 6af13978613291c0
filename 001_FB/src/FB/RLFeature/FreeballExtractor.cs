/*
 * Builds the float feature list for one character, User, while the ball is loose, appending values
 * in a fixed order like the other extractors. After the geometry of each player, it describes the
 * ball: its distance from the User, its 3D position, and whether the User's team is the attacking
 * team. PlayerCount and RLAIConfig.instance.StrategyMode choose the layout. A Lua hook can replace
 * the method, and a Lua fix runs before it. None of the layouts include dribble, shoot or steal
 * values.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace FB.RLFeature
{
    /// <summary>
    /// Free-ball extractor. User, PlayerCount, the Gaussian settings and the lookups come from the
    /// IExtractor base class.
    /// </summary>
    public class FreeballExtractor : IExtractor
    {
        /// <summary>
        /// When set, this Lua function replaces GetFeature. Its first return value goes through an
        /// as cast, so a value that is not a List&lt;float&gt; gives null.
        /// </summary>
        private static LuaFunction m_Hook_GetFeature = null;
        /// <summary>
        /// When set, this Lua function runs first with the same arguments, and native building then
        /// proceeds.
        /// </summary>
        private static LuaFunction m_Fix_GetFeature = null;

        public FreeballExtractor(Character user, int playerCount) : base(user, playerCount) {}

        override public System.Collections.Generic.List<float> GetFeature(FB.RLActionHandler.IRLActionHandler actionHandler)
        {
            if (m_Hook_GetFeature != null)
            {
                return m_Hook_GetFeature.Call(this, actionHandler)[0] as System.Collections.Generic.List<float>;
            }

            if (m_Fix_GetFeature != null)
            {
                m_Fix_GetFeature.Call(this, actionHandler);
            }

            var vector = new List<float>();
            var teammate = GetNearestTeammate();
            // The nearest opponent's position is read in every layout for the User-to-opponent
            // distance, so it must be non-null.
            var opponent = GetNearestOpponent();
            if (PlayerCount > 1)
            {
                // Mode 1 and the other mode share the same tail. They differ only in whether each
                // player's GetOneHotFeature block is appended.
                if (RLAIConfig.instance.StrategyMode == 1)
                {
                    // The order is User, then opponents, then teammates. Null players are skipped,
                    // which shortens the vector.
                    var playerList = new System.Collections.Generic.List<Character>{User};
                    playerList.AddRange(GetOpponents());
                    playerList.AddRange(GetTeammates());
                    vector.AddRange(GetOneRankHotFeature(User));
                    foreach (var player in playerList)
                    {
                        if (player == null)
                        {
                            continue;
                        }
                        // Noise, when GaussianError is positive, goes only on the User's x and z,
                        // with one getNumberInNormalDistribution sample for each.
                        if (player == User && GaussianError > 0)
                        {
                            vector.Add((player.position.x + getNumberInNormalDistribution(GaussianMean, GaussianError)) / 7.5f);
                            vector.Add((player.position.z + getNumberInNormalDistribution(GaussianMean, GaussianError)) / 13.78f);
                        }
                        else
                        {
                            vector.Add(player.position.x / 7.5f);
                            vector.Add(player.position.z / 13.78f);
                        }
                        vector.Add(GetBaseketDistance(player) / 12f);
                        vector.Add(Mathf.Sin(Mathf.Deg2Rad * player.yaw));
                        vector.Add(Mathf.Cos(Mathf.Deg2Rad * player.yaw));
                    }
                    // The remaining attack time is divided by 24, so 12 gives 0.5.
                    vector.Add(GetAttackRemainTime() / 24f);
                    vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                    // The ball-to-User distance uses the same divisor of 18 as the player
                    // distance, so 9 gives 0.5.
                    vector.Add(Vector3.Distance(Singleton<Ball>.Instance.position, User.position) / 18f);
                    // This is 1 when GameManager's attackTeam equals the User's team and 0
                    // otherwise.
                    vector.Add(System.Convert.ToSingle(Singleton<GameManager>.Instance.state.attackTeam == User.team));
                    vector.Add(Singleton<Ball>.Instance.position.x / 7.5f);
                    // The ball's height is divided by 3.8, so 1.9 gives 0.5, while x and z use the
                    // player divisors.
                    vector.Add(Singleton<Ball>.Instance.position.y / 3.8f);
                    vector.Add(Singleton<Ball>.Instance.position.z / 13.78f);
                    vector.AddRange(GetGameStateOneHot());
                    // Energy from the action handler is the final entry in both multi-player
                    // layouts.
                    vector.Add(actionHandler.energy);
                }
                else
                {
                    var playerList = new System.Collections.Generic.List<Character>{User};
                    playerList.AddRange(GetOpponents());
                    playerList.AddRange(GetTeammates());
                    vector.AddRange(GetOneRankHotFeature(User));
                    foreach (var player in playerList)
                    {
                        if (player == null)
                        {
                            continue;
                        }
                        if (player == User && GaussianError > 0)
                        {
                            vector.Add((player.position.x + getNumberInNormalDistribution(GaussianMean, GaussianError)) / 7.5f);
                            vector.Add((player.position.z + getNumberInNormalDistribution(GaussianMean, GaussianError)) / 13.78f);
                        }
                        else
                        {
                            vector.Add(player.position.x / 7.5f);
                            vector.Add(player.position.z / 13.78f);
                        }
                        vector.Add(GetBaseketDistance(player) / 12f);
                        vector.Add(Mathf.Sin(Mathf.Deg2Rad * player.yaw));
                        vector.Add(Mathf.Cos(Mathf.Deg2Rad * player.yaw));
                        // In this mode every non-null player, including the User, adds its
                        // GetOneHotFeature block.
                        vector.AddRange(GetOneHotFeature(player));
                    }
                    vector.Add(GetAttackRemainTime() / 24f);
                    vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                    vector.Add(Vector3.Distance(Singleton<Ball>.Instance.position, User.position) / 18f);
                    vector.Add(System.Convert.ToSingle(Singleton<GameManager>.Instance.state.attackTeam == User.team));
                    vector.Add(Singleton<Ball>.Instance.position.x / 7.5f);
                    vector.Add(Singleton<Ball>.Instance.position.y / 3.8f);
                    vector.Add(Singleton<Ball>.Instance.position.z / 13.78f);
                    vector.AddRange(GetGameStateOneHot());
                    vector.Add(actionHandler.energy);
                }
            }
            else
            {
                // Clearing teammate leaves User and opponent as the only non-null entries, and the
                // loop skips the null third slot.
                teammate = null;
                var playerList = new System.Collections.Generic.List<Character>{User, opponent, teammate};
                foreach (var player in playerList)
                {
                    if (player == null)
                    {
                        continue;
                    }
                    if (player == User && GaussianError > 0)
                    {
                        vector.Add((player.position.x + getNumberInNormalDistribution(GaussianMean, GaussianError)) / 7.5f);
                        vector.Add((player.position.z + getNumberInNormalDistribution(GaussianMean, GaussianError)) / 13.78f);
                    }
                    else
                    {
                        vector.Add(player.position.x / 7.5f);
                        vector.Add(player.position.z / 13.78f);
                    }
                    vector.Add(GetBaseketDistance(player) / 12f);
                    vector.Add(Mathf.Sin(Mathf.Deg2Rad * player.yaw));
                    vector.Add(Mathf.Cos(Mathf.Deg2Rad * player.yaw));
                    // Only the opponent gets a GetOneHotFeature block in the one-player layout.
                    if (User != player)
                    {
                        vector.AddRange(GetOneHotFeature(player));
                    }
                }
                // This layout divides the remaining time by 20, so 10 gives 0.5, and it has no
                // game-state values or energy.
                vector.Add(GetAttackRemainTime() / 20f);
                vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                vector.Add(Vector3.Distance(Singleton<Ball>.Instance.position, User.position) / 18f);
                vector.Add(System.Convert.ToSingle(Singleton<GameManager>.Instance.state.attackTeam == User.team));
                vector.Add(Singleton<Ball>.Instance.position.x / 7.5f);
                vector.Add(Singleton<Ball>.Instance.position.y / 3.8f);
                vector.Add(Singleton<Ball>.Instance.position.z / 13.78f);
                // One Random.value, between 0 and 1, closes the vector.
                vector.Add(UnityEngine.Random.value);
            }
            return vector;
        }
    }
}
