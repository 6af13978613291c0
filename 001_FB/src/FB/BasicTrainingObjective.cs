/*
 * Serializable goal record: goalCount is set in the inspector, while the hidden counters and the
 * completed and finished flags hold progress.
 */
using System;
using UnityEngine;

namespace FB
{
    [Serializable]
    public class BasicTrainingObjective
    {
        public int goalCount;

        [HideInInspector]
        public int failCount;

        [HideInInspector]
        public int successCount;

        [HideInInspector]
        public int currentCount;

        [HideInInspector]
        public bool isCompleted;

        [HideInInspector]
        public bool isFinished;
    }
}
