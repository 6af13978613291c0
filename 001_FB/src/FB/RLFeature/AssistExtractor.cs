/*
 * Builds an assist observation vector as a flat list of floats. Characters are listed user first,
 * then opponents, then teammates, and each gives scaled position, basket distance and the sine and
 * cosine of yaw. Ball-owner, shooting, clock, distance, ball position, game-state and energy
 * values follow. The two branches match except that the non-strategy one appends a per-character
 * one-hot block, so its list is longer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace FB.RLFeature
{
    public class AssistExtractor : IExtractor
    {
        public AssistExtractor(Character user, int playerCount)
            : base(user, playerCount)
        {
        }
        /// <summary>
        /// The order of the Add calls fixes each value's index in the returned list, so any
        /// reordering shifts every later feature.
        /// </summary>
        public override List<float> GetFeature(RLActionHandler.IRLActionHandler actionHandler)
        {

            List<float> state = new List<float>();
            var oppoClosest = GetNearestOpponent();
            var ownerClosest = GetBallOwner();

            if(RLAIConfig.instance.StrategyMode==1)
            {
                List<Character> characters = new List<Character>();
                characters.Add(User);
                characters.AddRange(GetOpponents());
                characters.AddRange(GetTeammates());
                // The user's one-hot rank block leads the vector in both branches.
                state.AddRange(GetOneRankHotFeature(User));
                foreach (var c in characters)
                {
                    // Only the user's own x and z get noise, drawn separately per axis; without
                    // noise x = 3.75 becomes 0.5 and z = 13.78 becomes 1.
                    if (c == User && GaussianError > 0)
                    {
                        state.Add((c.position.x + IExtractor.getNumberInNormalDistribution(GaussianMean, GaussianError)) / 7.5f);

                        state.Add((c.position.z + IExtractor.getNumberInNormalDistribution(GaussianMean, GaussianError)) / 13.78f);
                    }
                    else
                    {
                        state.Add(c.position.x / 7.5f);
                        state.Add(c.position.z / 13.78f);
                    }

                    state.Add(GetBaseketDistance(c) / 12f);

                    // Yaw is given as sine and cosine so headings of 359 and 1 degree end up close
                    // together.
                    state.Add(Mathf.Sin(c.yaw * Mathf.Deg2Rad));
                    state.Add(Mathf.Cos(c.yaw * Mathf.Deg2Rad));
                }

                // The ball owner's dribble state and shooting percentage are followed by the
                // user's own percentage, each percentage divided by 100.
                state.Add(GetCannotDribble(ownerClosest));
                state.Add(ownerClosest.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0, 0) / 100);
                state.Add(User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0, 0) / 100);
                state.Add(Convert.ToSingle(User.IsThreePoint()));

                // Remaining attack time over 24, so 12 s gives 0.5; the nearest opponent's
                // distance is divided by 18.
                state.Add(GetAttackRemainTime() / 24);
                state.Add(Vector3.Distance(User.position, oppoClosest.position) / 18);
                state.Add(Ball.Instance.position.x / 7.5f);
                state.Add(Ball.Instance.position.y / 3.8f);
                state.Add(Ball.Instance.position.z / 13.78f);

                state.AddRange(GetGameStateOneHot());
                state.Add(actionHandler.energy);
            }
            else
            {
                List<Character> characters = new List<Character>();
                characters.Add(User);
                characters.AddRange(GetOpponents());
                characters.AddRange(GetTeammates());
                state.AddRange(GetOneRankHotFeature(User));
                foreach(var c in characters)
                {
                    if (c == User && GaussianError > 0)
                    {
                        state.Add((c.position.x + IExtractor.getNumberInNormalDistribution(GaussianMean, GaussianError)) / 7.5f);

                        state.Add((c.position.z + IExtractor.getNumberInNormalDistribution(GaussianMean, GaussianError)) / 13.78f);
                    }
                    else
                    {
                        state.Add(c.position.x / 7.5f);
                        state.Add(c.position.z / 13.78f);
                    }

                    state.Add(GetBaseketDistance(c) / 12f);

                    state.Add(Mathf.Sin(c.yaw * Mathf.Deg2Rad));
                    state.Add(Mathf.Cos(c.yaw * Mathf.Deg2Rad));
                    // Only this branch adds each character's one-hot features after its yaw
                    // values.
                    state.AddRange(GetOneHotFeature(c));
                }

                state.Add(GetCannotDribble(ownerClosest));
                state.Add(ownerClosest.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0, 0) / 100);
                state.Add(User.stat.GetShootPercent(CharacterBehaviour.ID.Shoot, 0, 0) / 100);
                state.Add(Convert.ToSingle(User.IsThreePoint()));

                state.Add(GetAttackRemainTime() / 24);
                state.Add(Vector3.Distance(User.position, oppoClosest.position) / 18);
                state.Add(Ball.Instance.position.x / 7.5f);
                state.Add(Ball.Instance.position.y / 3.8f);
                state.Add(Ball.Instance.position.z / 13.78f);

                state.AddRange(GetGameStateOneHot());
                state.Add(actionHandler.energy);
            }


            return state;
        }
    }
}
