/*
 * Plain data holders filled by AIDataWarehouse. AISequenceProb keeps one position's sequence
 * values from the evaluation table. CourtMapInfo keeps a court grid and its world positions
 * grouped by cell value. CourtMapInfo's getters choose with UnityEngine.Random and fall back to
 * Vector3.zero, or null, when there is nothing to choose from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FB{
    /// <summary>
    /// doWandering is filled from the DoRoaming entry. Any sequence missing from the XML leaves its
    /// field at 0.
    /// </summary>
    public class AISequenceProb
    {
        public string gamePosition;
        public float doWandering;
        public float doPosition;
        public float doInsideShot;
        public float doMiddleShot;
        public float do3Ptshot;
        public float doPass;
        public float doMark;
        public float doBlock;
        public float doSteal;
        public float doPickup;
        public float doRebound;
        public float doBallClear;
    }

    public class CourtMapInfo
    {
        public uint index;
        public string type;
        public string info;
        public uint rows;
        public uint cols;
        /// <summary>
        /// Indexed [row, column] and sized rows × cols by the loader.
        /// </summary>
        public uint[,] world;
    
        /// <summary>
        /// Filled by AIDataWarehouse.TranslateCourtMapInfo. Only values that occur in the grid have
        /// a key, and each list is non-empty.
        /// </summary>
        public Dictionary<uint, List<Vector3>> preferencePositions;
        public CourtMapInfo()
        {
            preferencePositions = new Dictionary<uint, List<Vector3>>();
        }

        //random returned
        public Vector3 GetSuitablePosition(uint num)
        {
            if (preferencePositions.Count == 0)
                return Vector3.zero;

            List<Vector3> positionArray = null;
            foreach (KeyValuePair<uint, List<Vector3>> pair in preferencePositions)
            {
                if (pair.Key == num)
                {
                    positionArray = pair.Value;
                    break;
                }
            }

            if (positionArray == null)
                return Vector3.zero;
            if (positionArray.Count == 0)
                return Vector3.zero;

            // Random.Range with int bounds excludes the maximum, so the result lies in 0..Count−1.
            index = (uint)UnityEngine.Random.Range(0, positionArray.Count);
            Vector3 position = positionArray[(int)index];
            return position;
        }

        /// <summary>
        /// Chooses a group uniformly, then a position within it, so every group is equally likely
        /// whatever its size. With groups of 1 and 9 positions, the single one is picked half the
        /// time, and each of the nine 1/18.
        /// </summary>
        public Vector3 GetSuitablePosition()
        {
            if (preferencePositions.Count == 0)
                return Vector3.zero;

            //Random.Range 返回一个介于minInclusive和maxExclusive之间的随机数。
            uint num = (uint)UnityEngine.Random.Range(0, preferencePositions.Count);

            // Walks the dictionary's enumeration order to reach the num-th group.
            uint count = 0;
            List<Vector3> positionArray = null;
            foreach (KeyValuePair<uint, List<Vector3>> pair in preferencePositions)
            {
                if (count == num)
                {
                    positionArray = pair.Value;
                    break;
                }
                count++;
            }

            if (positionArray == null)
                return Vector3.zero;
            if (positionArray.Count == 0)
                return Vector3.zero;

            num = (uint)UnityEngine.Random.Range(0, positionArray.Count);
            Vector3 position = positionArray[(int)num];
            return position;
        }

        /// <summary>
        /// Returns the stored list of a randomly chosen group, not a copy, so changes made by the
        /// caller alter this map. Null when there are no groups.
        /// </summary>
        public List<Vector3> GetSuitablePositions()
        {
            if (preferencePositions.Count == 0)
                return null;

            //Random.Range 返回一个介于minInclusive和maxExclusive之间的随机数。
            uint num = (uint)UnityEngine.Random.Range(0, preferencePositions.Count);

            uint count = 0;
            List<Vector3> positionArray = null;
            foreach (KeyValuePair<uint, List<Vector3>> pair in preferencePositions)
            {
                if (count == num)
                {
                    positionArray = pair.Value;
                    break;
                }
                count++;
            }

            return positionArray;
        }
    }
}
