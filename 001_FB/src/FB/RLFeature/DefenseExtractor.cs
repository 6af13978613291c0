/*
 * Builds the float feature list for a defending character, User, paired with the opponent from
 * GetMatchOpponent rather than the nearest one. Every layout describes only those two players. It
 * then adds the opponent's threat values and a steal value for the User. The multi-player layouts
 * also add the ball's 3D position and the game-state values. PlayerCount picks the layout, and
 * above one player RLAIConfig.instance.StrategyMode splits it again; a Lua hook or fix can take
 * over or run first.
 */
using System.Collections.Generic;
using FB.RLActionHandler;
using LuaInterface;
using UnityEngine;

namespace FB.RLFeature
{
    /// <summary>
    /// Defense-side extractor. User, PlayerCount, the Gaussian settings and the lookups come from
    /// the IExtractor base class.
    /// </summary>
    public class DefenseExtractor : IExtractor
    {
        /// <summary>
        /// When set, this Lua function replaces GetFeature. Its first return value is cast with as,
        /// so a value that is not a List&lt;float&gt; becomes null.
        /// </summary>
        private static LuaFunction m_Hook_GetFeature = null;
        /// <summary>
        /// When set, this Lua function runs first with the same arguments, and the native code then
        /// continues.
        /// </summary>
        private static LuaFunction m_Fix_GetFeature = null;

        public DefenseExtractor(Character user, int playerCount) : base(user, playerCount) {}

        /// <summary>
        /// The two-player layouts here have a fixed length, apart from whatever GetOneHotFeature
        /// and GetGameStateOneHot return.
        /// </summary>
        override public List<float> GetFeature(IRLActionHandler actionHandler)
        {
            if (m_Hook_GetFeature != null)
            {
                return m_Hook_GetFeature.Call(this, actionHandler)[0] as List<float>;
            }

            if (m_Fix_GetFeature != null)
            {
                m_Fix_GetFeature.Call(this, actionHandler);
            }

            var vector = new List<float>();
            // The player arrays below are not null-checked, so both User and this matched opponent
            // must be non-null.
            var opponent = GetMatchOpponent();
            // offense is used only for the flag that says whether the matched opponent owns the
            // ball.
            var offense = GetBallOwner();
            if (PlayerCount > 1)
            {
                // Mode 1 leaves out the per-player GetOneHotFeature block that the other
                // multi-player mode appends.
                if (RLAIConfig.instance.StrategyMode == 1)
                {
                    var playerList = new Character[] { this.User, opponent };
                    foreach (var player in playerList)
                    {
                        // Only the User's x and z get noise, with a separate
                        // getNumberInNormalDistribution sample each, and only when GaussianError
                        // is positive.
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
                    // The opponent's dribble state and shoot percent are used, not the User's. A
                    // shoot percent of 60 becomes 0.6.
                    vector.Add(GetCannotDribble(opponent));
                    vector.Add(opponent.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0F) / 100f);
                    // This is 1 when the matched opponent is the ball owner and 0 otherwise, which
                    // includes GetBallOwner returning another player or null.
                    vector.Add(System.Convert.ToSingle(opponent == offense));
                    vector.Add(GetAttackRemainTime() / 24f);
                    vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                    // Here the steal value is asked about the User, while the attack-side
                    // extractors ask about the opponent.
                    vector.Add(GetCanSteal(User));
                    // The ball's x and z use the same divisors as player positions. Height y is
                    // divided by 3.8, so 1.9 gives 0.5.
                    vector.Add(Singleton<Ball>.Instance.position.x / 7.5f);
                    vector.Add(Singleton<Ball>.Instance.position.y / 3.8f);
                    vector.Add(Singleton<Ball>.Instance.position.z / 13.78f);
                    vector.AddRange(GetGameStateOneHot());
                    vector.Add(actionHandler.energy);
                }
                else
                {
                    var playerList = new Character[] { this.User, opponent };
                    foreach (var player in playerList)
                    {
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
                        // In this mode both the User and the opponent append their
                        // GetOneHotFeature blocks.
                        vector.AddRange(GetOneHotFeature(player));
                    }
                    vector.Add(GetCannotDribble(opponent));
                    vector.Add(opponent.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0F) / 100f);
                    vector.Add(System.Convert.ToSingle(opponent == offense));
                    vector.Add(GetAttackRemainTime() / 24f);
                    vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                    vector.Add(GetCanSteal(User));
                    vector.Add(Singleton<Ball>.Instance.position.x / 7.5f);
                    vector.Add(Singleton<Ball>.Instance.position.y / 3.8f);
                    vector.Add(Singleton<Ball>.Instance.position.z / 13.78f);
                    vector.AddRange(GetGameStateOneHot());
                    vector.Add(actionHandler.energy);
                }
            }
            else
            {
                var playerList = new Character[] { this.User, opponent };
                foreach (var player in playerList)
                {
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
                    // In the one-player layout only the opponent gets a GetOneHotFeature block.
                    if (player != User)
                    {
                        vector.AddRange(GetOneHotFeature(player));
                    }
                }
                vector.Add(GetCannotDribble(opponent));
                // Only this layout includes the opponent's drive-in cooldown. It has no ball
                // position, game-state values or energy.
                vector.Add(System.Convert.ToSingle(opponent.m_drivein_coolTime));
                vector.Add(opponent.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0F) / 100f);
                // The remaining time is divided by 20 here, so 10 gives 0.5.
                vector.Add(GetAttackRemainTime() / 20f);
                vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                vector.Add(GetCanSteal(User));
                // This is 1 when GameManager's current behaviour is BallClear and 0 otherwise.
                vector.Add(System.Convert.ToSingle(Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear));
                // One Random.value, between 0 and 1, ends the vector.
                vector.Add(UnityEngine.Random.value);
            }
            return vector;
        }
    }
}
