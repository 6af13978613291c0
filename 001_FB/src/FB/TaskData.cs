/*
 * Serializable record of one tutorial goal: required count, count reached so far, and completion
 * flag.
 */
namespace FB
{
    using System;
    using UnityEngine;

    [Serializable]
    public class TaskData
    {
        public string goalName;
        [HideInInspector]
        public int currentCount;
        public int conditionCount;
        [HideInInspector]
        public bool isComplete;
    }
}
