/*
 * A plain value type of public fields with no methods, so it carries data only; assigning an item
 * copies every field, so editing a copy leaves the row it came from unchanged.
 */
namespace FB
{
    /// <summary>
    /// One row of AI_Behaviac.csv: the behaviour tree file and the AI's action probabilities
    /// (percent) and reaction delays (seconds) for a mode, scene, character and user_ai.
    /// </summary>
    public struct BehaviacConfigItem
    {
        public string gameMode;
        public int SceneIndex;
        public int CharID;
        public string BehaviacFile;
        public int user_ai;
        public int level;
        public int ThreePtsShoot_probability;
        public float ThreePtsShoot_delay;
        public int Layup_probability;
        public float Layup_delay;
        public int InsideDunk_probability;
        /// <summary>
        /// InsideDunk, like PostUp, ThreeLineMoving and DefStance below, has a probability but no
        /// matching delay field.
        /// </summary>
        public int InsideShot_probability;
        public float InsideShot_delay;
        public int MiddleShot_probability;
        public float MiddleShot_delay;
        public int PostUp_probability;
        public int ThreeLineMoving_probability;
        public int Block_probability;
        public float Block_delay;
        public int DefStance_probability;
        public int Steal_probability;
        public float Steal_delay;
        public int Rebound_probability;
        public float Rebound_delay;
        public int BoxOut_probability;
        public float BoxOut_delay;
        public int Dunk_probability;
        public float Dunk_delay;
        /// <summary>
        /// From here on only goalIn_probability follows the probability naming; the other remaining
        /// fields stand alone, with no delay beside them.
        /// </summary>
        public int FeverMaxCount;
        public int MinScoreUserBeyondAI;
        public int NicePassGoalIn;
        public int goalIn_probability;
        public int maxOwnerBallTime;
    }
}
