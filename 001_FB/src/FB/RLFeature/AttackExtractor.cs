/*
 * Builds a flat list of floats that describes the court from the point of view of one character,
 * User, when attacking, and returns it from GetFeature. Values are appended in a fixed order, so
 * the index of each value depends on every append before it. PlayerCount chooses the layout first,
 * and RLAIConfig.instance.StrategyMode chooses between two multi-player layouts. Each player gets
 * the same geometry block: scaled x and z, scaled basket distance, and facing as sine and cosine.
 * Only the User's coordinates may get noise. An optional Lua function can replace the native work,
 * and another can run before it.
 */
using System.Collections.Generic;
using FB.RLActionHandler;
using LuaInterface;
using UnityEngine;

namespace FB.RLFeature
{
    /// <summary>
    /// Attack-side extractor. User, PlayerCount, the Gaussian settings and the player lookups it
    /// uses are not declared here, so they come from the IExtractor base class.
    /// </summary>
    public class AttackExtractor : IExtractor
    {
        /// <summary>
        /// Number of extra Random.value entries appended in the one-player layout, keyed by the
        /// User's game position: SG and SF give 10, PG gives 5, C gives 4 and PF gives 3. A
        /// position missing from this table makes the indexer lookup throw KeyNotFoundException.
        /// </summary>
        private static System.Collections.Generic.Dictionary<Character.GamePosition, int> STYLE_VECTOR_LENGTH = new System.Collections.Generic.Dictionary<Character.GamePosition, int>()
        {
            { Character.GamePosition.SG, 10 },
            { Character.GamePosition.PG, 5 },
            { Character.GamePosition.SF, 10 },
            { Character.GamePosition.C, 4 },
            { Character.GamePosition.PF, 3 },
        };

        /// <summary>
        /// When set, this Lua function replaces GetFeature completely. Its first return value is
        /// cast with as, so anything that is not a List&lt;float&gt; comes back as null.
        /// </summary>
        private static LuaFunction m_Hook_GetFeature = null;
        /// <summary>
        /// When set, this Lua function is called with the same arguments, and the native feature
        /// building then runs as usual.
        /// </summary>
        private static LuaFunction m_Fix_GetFeature = null;

        /// <summary>
        /// Passes the character and the player count to the base extractor unchanged.
        /// </summary>
        public AttackExtractor(Character user, int playerCount) : base(user, playerCount) {}

        /// <summary>
        /// The returned length depends on the branch taken and on how many non-null players the
        /// opponent and teammate lookups return.
        /// </summary>
        override public System.Collections.Generic.List<float> GetFeature(IRLActionHandler actionHandler)
        {
            // The hook is checked first, so a set hook skips both the fix call and all native
            // work.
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
            // opponent supplies the User-to-opponent distance in every branch, and its position is
            // read directly, so it must be non-null there.
            var opponent = GetNearestOpponent();
            if (PlayerCount > 1)
            {
                // Mode 1 builds the same layout as the other mode, except that it leaves out each
                // player's GetOneHotFeature block, so its vector is shorter.
                if (RLAIConfig.instance.StrategyMode == 1)
                {
                    // The order is User first, then all opponents, then all teammates. A null
                    // entry is skipped in the loop, which shortens the vector instead of leaving a
                    // gap.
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
                        // Only the User's own coordinates get noise, and only when GaussianError
                        // is positive. x and z each take a separate sample from
                        // getNumberInNormalDistribution.
                        if (player == User && GaussianError > 0)
                        {
                            vector.Add((player.position.x + getNumberInNormalDistribution(GaussianMean, GaussianError)) / 7.5f);
                            vector.Add((player.position.z + getNumberInNormalDistribution(GaussianMean, GaussianError)) / 13.78f);
                        }
                        else
                        {
                            // Scaling example: an x of 3.75 gives 0.5, and a z of 6.89 gives 0.5.
                            vector.Add(player.position.x / 7.5f);
                            vector.Add(player.position.z / 13.78f);
                        }
                        vector.Add(GetBaseketDistance(player) / 12f);
                        // Facing is stored as the sine and cosine of yaw in degrees. Yaw 0 gives
                        // (0, 1) and yaw 90 gives (1, 0), and 359 and 1 degrees come out close
                        // together.
                        vector.Add(Mathf.Sin(Mathf.Deg2Rad * player.yaw));
                        vector.Add(Mathf.Cos(Mathf.Deg2Rad * player.yaw));
                    }
                    foreach(var mate in GetTeammates())
                    {
                        // Each teammate adds two values: its giveMeTheBall flag as 1 or 0, then
                        // the User's shoot percent. A shoot percent of 45 becomes 0.45.
                        vector.Add(System.Convert.ToSingle(mate.state.giveMeTheBall));
                        vector.Add(User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0F) / 100f);
                    }
                    vector.Add(GetCannotDribble(User));
                    vector.Add(System.Convert.ToSingle(User.m_drivein_coolTime));
                    vector.Add(User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0F) / 100f);
                    vector.Add(System.Convert.ToSingle(User.IsThreePoint()));
                    // The remaining attack time is divided by 24, so 12 gives 0.5.
                    vector.Add(GetAttackRemainTime() / 24f);
                    // The distance to the nearest opponent is divided by 18, so 9 gives 0.5.
                    vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                    vector.AddRange(GetGameStateOneHot());
                    // The action handler's energy value is the last entry in both multi-player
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
                        // Unlike mode 1, every non-null player here, including the User, appends
                        // its GetOneHotFeature block after its five geometry values.
                        vector.AddRange(GetOneHotFeature(player));
                    }
                    foreach(var mate in GetTeammates())
                    {
                        vector.Add(System.Convert.ToSingle(mate.state.giveMeTheBall));
                        vector.Add(User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0F) / 100f);
                    }
                    vector.Add(GetCannotDribble(User));
                    vector.Add(System.Convert.ToSingle(User.m_drivein_coolTime));
                    vector.Add(User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0F) / 100f);
                    vector.Add(System.Convert.ToSingle(User.IsThreePoint()));
                    vector.Add(GetAttackRemainTime() / 24f);
                    vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                    vector.AddRange(GetGameStateOneHot());
                    vector.Add(actionHandler.energy);
                }
            }
            else
            {
                // Clearing teammate leaves User and opponent as the only non-null entries, and the
                // check in the loop skips the null third slot.
                teammate = null;
                var playerList = new System.Collections.Generic.List<Character>{User, opponent, teammate};
                if (PlayerCount > 1)
                {
                    vector.AddRange(GetOneRankHotFeature(User));
                }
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
                        vector.Add(player.position.x / 7.8f);
                        vector.Add(player.position.z / 13.78f);
                    }
                    vector.Add(GetBaseketDistance(player) / 12f);
                    vector.Add(Mathf.Sin(Mathf.Deg2Rad * player.yaw));
                    vector.Add(Mathf.Cos(Mathf.Deg2Rad * player.yaw));
                    // In this layout the User gets no GetOneHotFeature block; only the opponent
                    // does.
                    if (player != User)
                    {
                        vector.AddRange(GetOneHotFeature(player));
                    }
                }
                vector.Add(GetCannotDribble(User));
                vector.Add(System.Convert.ToSingle(User.m_drivein_coolTime));
                vector.Add(User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0f, 0F) / 100f);
                vector.Add(System.Convert.ToSingle(User.IsThreePoint()));
                // Here the remaining time is divided by 20, so 10 gives 0.5.
                vector.Add(GetAttackRemainTime() / 20f);
                vector.Add(Vector3.Distance(User.position, opponent.position) / 18f);
                // One Random.value, between 0 and 1, follows the fixed features.
                vector.Add(Random.value);
                // The vector then gets as many more Random.value entries as STYLE_VECTOR_LENGTH
                // gives for the User's position, for example 10 for SG or 3 for PF.
                var length = STYLE_VECTOR_LENGTH[User.gamePosition];
                for (var index = 0; index < length; index++)
                {
                    vector.Add(Random.value);
                }
            }
            return vector;
        }
    }
}
