/*
 * Builds the float feature list for one character, User, in the ball-clear situation, appending
 * values in a fixed order like the other extractors. PlayerCount chooses between a multi-player
 * layout, which RLAIConfig.instance.StrategyMode splits again, and a layout of just the User and
 * the nearest opponent. Unlike the attack features, it has no shoot percent and no three-point
 * flag. Instead it adds a steal value for the nearest opponent. A Lua hook can replace the method,
 * and a Lua fix can run before it.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace FB.RLFeature
{
    /// <summary>
    /// Ball-clear extractor. User, PlayerCount, the Gaussian settings and the helper lookups come
    /// from the IExtractor base class.
    /// </summary>
    public class BallclearExtractor : IExtractor
    {
        public BallclearExtractor(Character user, int playerCount) : base(user, playerCount) {}

        /// <summary>
        /// When set, this Lua function replaces GetFeature. Its first return value is cast with as,
        /// so a result that is not a List&lt;float&gt; becomes null.
        /// </summary>
        private static LuaFunction m_Hook_GetFeature = null;
        /// <summary>
        /// When set, this Lua function runs first with the same arguments, and the native building
        /// then continues.
        /// </summary>
        private static LuaFunction m_Fix_GetFeature = null;

        /// <summary>
        /// The result length depends on the branch and on how many non-null opponents and teammates
        /// are found.
        /// </summary>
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
            // The nearest opponent's position and steal value are read in every branch, so it must
            // be non-null.
            var opponent = GetNearestOpponent();
            if (PlayerCount > 1)
            {
                // Mode 1 differs from the other multi-player mode only by leaving out each
                // player's GetOneHotFeature block.
                if (RLAIConfig.instance.StrategyMode == 1)
                {
                    // The player order is User, then all opponents, then all teammates. A null
                    // player is skipped, which shortens the vector.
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
                        // Noise from getNumberInNormalDistribution is added only to the User's x
                        // and z, each with its own sample, and only when GaussianError is above
                        // zero.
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
                        // Basket distance is divided by 12, so a return of 6 gives 0.5.
                        vector.Add(GetBaseketDistance(player) / 12f);
                        vector.Add(Mathf.Sin(Mathf.Deg2Rad * player.yaw));
                        vector.Add(Mathf.Cos(Mathf.Deg2Rad * player.yaw));
                    }
                    // Here the dribble and drive-in values come straight after the player blocks.
                    // The teammates' giveMeTheBall flags follow, one 1-or-0 value per teammate.
                    vector.Add(GetCannotDribble(User));
                    vector.Add(System.Convert.ToSingle(User.m_drivein_coolTime));
                    foreach(var mate in GetTeammates())
                    {
                        vector.Add(System.Convert.ToSingle(mate.state.giveMeTheBall));
                    }
                    // The remaining attack time is divided by 24, so 12 gives 0.5. The opponent
                    // distance on the next line is divided by 18, so 9 gives 0.5.
                    vector.Add(GetAttackRemainTime() / 24f);
                    vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                    // GetCanSteal is asked about the nearest opponent, not the User.
                    vector.Add(GetCanSteal(opponent));
                    vector.AddRange(GetGameStateOneHot());
                    // Energy from the action handler closes the vector.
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
                    vector.Add(GetCannotDribble(User));
                    vector.Add(System.Convert.ToSingle(User.m_drivein_coolTime));
                    foreach(var mate in GetTeammates())
                    {
                        vector.Add(System.Convert.ToSingle(mate.state.giveMeTheBall));
                    }
                    vector.Add(GetAttackRemainTime() / 24f);
                    vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                    vector.Add(GetCanSteal(opponent));
                    vector.AddRange(GetGameStateOneHot());
                    vector.Add(actionHandler.energy);
                }
            }
            else
            {
                // With teammate cleared, only User and opponent remain non-null, and the loop
                // skips the null slot.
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
                    // The User gets no GetOneHotFeature block in this layout.
                    if (User != player)
                    {
                        vector.AddRange(GetOneHotFeature(player));
                    }
                }
                vector.Add(GetCannotDribble(User));
                vector.Add(System.Convert.ToSingle(User.m_drivein_coolTime));
                // This layout divides the remaining time by 20, so 10 gives 0.5.
                vector.Add(GetAttackRemainTime() / 20f);
                vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                vector.Add(GetCanSteal(opponent));
                // The vector ends with a single Random.value, between 0 and 1. This extractor adds
                // no position-based run of random values.
                vector.Add(Random.value);
            }
            return vector;
        }
    }
}
