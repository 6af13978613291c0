/*
 * Create returns null for every goal name it receives.
 */
using System.IO;
using FileStream = System.IO.FileStream;

namespace FB
{
    internal class AIGoalFactory
    {
        #region Create Goal
        public static AIGoal Create(string goalName)
        {
            return null;
        }
        #endregion
    }
}
