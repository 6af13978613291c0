/*
 * Turns table-driven physics presets into random launch forces. Initialize groups a character's
 * PhysicsPresetBinderTable rows by Type into TypeBinder arrays of weighted preset indices and
 * caches them per character ID. SelectPreset must come after Initialize for that ID. It normalises
 * the weights of the requested type, draws one entry through RandomEx.Range and returns the
 * matching inspector-configured preset. GetForceToAdd then samples a vector inside that preset's
 * per-axis ranges and scales it by the multiplier, rotating it by yaw first unless the preset is
 * in world space. Each public method defers to an assigned Lua hook, whose first return value
 * replaces the result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace FB
{
    public class PhysicsPreset : Singleton<PhysicsPreset>
    {
        #region Serialized
        /// <summary>
        /// Slider bounds for the per-axis velocity ranges; the Range attributes below only limit
        /// what the inspector offers.
        /// </summary>
        public const float MIN_POSITION_RANGE = -1f;
        public const float MAX_POSITION_RANGE = 1f;
        /// <summary>
        /// Slider bounds for the multiplier, which can be negative and so reverse the force.
        /// </summary>
        public const float MIN_MULTIPLIER_RANGE = -10f;
        public const float MAX_MULTIPLIER_RANGE = 10f;

        /// <summary>
        /// Looked up by position: SelectPreset indexes this array with the PhysicsPreset column of
        /// the binder table, so reordering entries changes which rows point where.
        /// </summary>
        [Header("Enter size and then enter a value.")]
        public PhysicsPresetStruct[] physicsPreset;

        /// <summary>
        /// GetForceToAdd samples each axis independently between its min and max, so min greater
        /// than max still yields a value between the two.
        /// </summary>
        [Serializable]
        public struct PhysicsPresetStruct
        {
            [Header("Velocity")]
            [Range(MIN_POSITION_RANGE, MAX_POSITION_RANGE)]
            public float minX;
            [Range(MIN_POSITION_RANGE, MAX_POSITION_RANGE)]
            public float maxX;
            [Range(MIN_POSITION_RANGE, MAX_POSITION_RANGE)]
            public float minY;
            [Range(MIN_POSITION_RANGE, MAX_POSITION_RANGE)]
            public float maxY;
            [Range(MIN_POSITION_RANGE, MAX_POSITION_RANGE)]
            public float minZ;
            [Range(MIN_POSITION_RANGE, MAX_POSITION_RANGE)]
            public float maxZ;
            [Header("Multiplier")]
            [Range(MIN_MULTIPLIER_RANGE, MAX_MULTIPLIER_RANGE)]
            public float multiplier;
            [Header("Rebound")]
            public bool canRebound;
            [Header("Ball Animation")]
            public bool      useBallAnimation;
            public string    ballAnimationName;
            [Header("Use world space")]
            public bool      isWorldSpace;
        }

        /// <summary>
        /// One weighted choice inside a type, pointing at an element of physicsPreset.
        /// </summary>
        [Serializable]
        public struct PercentGroup
        {
            [Tooltip("Enter the element number of the physics preset.")]
            public int physicsPrestIndex;
            /// <summary>
            /// A relative weight: SelectPreset divides by the sum of the group, so the weights need
            /// not add up to 1.
            /// </summary>
            [Range(0f, 1f)]
            public float probability;
        }

        #endregion
        #region Unserialized

        private Vector3 currentForce = Vector3.zero;

        /// <summary>
        /// Filled once per character ID by Initialize and never cleared, so later table changes for
        /// an already-initialised ID are ignored.
        /// </summary>
        private Dictionary<CharacterBehaviour.ID, TypeBinder[]> typeBinderDictionary
            = new Dictionary<CharacterBehaviour.ID, TypeBinder[]>();
        private PhysicsPresetStruct? currentPhyshicsPreset;

        /// <summary>
        /// A value type: copies taken from the stored arrays are independent, though they share the
        /// same percentGroup array reference.
        /// </summary>
        private struct TypeBinder
        {
            public int type;
            public PercentGroup[] percentGroup;
            public TypeBinder(int type, PercentGroup[] percentGroup)
            {
                this.type = type;
                this.percentGroup = percentGroup;
            }
            public void SetValues(int currentType, PercentGroup[] currentPercentGroup)
            {
                type = currentType;
                percentGroup = currentPercentGroup;
            }
        }
        #endregion

        /// <summary>
        /// Does nothing for an ID already present. If the table has no rows for the ID, no entry is
        /// added and SelectPreset then returns null.
        /// </summary>
        public void Initialize(CharacterBehaviour.ID characterBehaviourID)
        {
            if (!typeBinderDictionary.ContainsKey(characterBehaviourID))
            {
                var physicsPresetBinderTable = PhysicsPresetBinderTable.FindAll_CharacterBehaviour(characterBehaviourID.ToString());
                if (physicsPresetBinderTable.Count > 0)
                {
                    Dictionary<int, List<PhysicsPresetBinderTable.Row>> typeDic = new Dictionary<int, List<PhysicsPresetBinderTable.Row>>();
                    for (int i = 0; i < physicsPresetBinderTable.Count; i++)
                    {
                        if (!typeDic.ContainsKey(physicsPresetBinderTable[i].Type))
                            typeDic.Add(physicsPresetBinderTable[i].Type, new List<PhysicsPresetBinderTable.Row>());
                        // A row already in its type's list is skipped, so duplicates do not double
                        // that preset's weight.
                        if (!typeDic[physicsPresetBinderTable[i].Type].Contains(physicsPresetBinderTable[i]))
                            typeDic[physicsPresetBinderTable[i].Type].Add(physicsPresetBinderTable[i]);
                    }

                    TypeBinder[] currentTypeBinder = new TypeBinder[typeDic.Keys.Count];
                    int index = 0;
                    foreach (int key in typeDic.Keys)
                    {
                        // Array elements of a struct array are assigned in place, so these writes
                        // land in currentTypeBinder itself.
                        currentTypeBinder[index].type = key;
                        currentTypeBinder[index].percentGroup = new PercentGroup[typeDic[key].Count];
                        for (int i = 0; i < typeDic[key].Count; i++)
                        {
                            currentTypeBinder[index].percentGroup[i].physicsPrestIndex = typeDic[key][i].PhysicsPreset;
                            currentTypeBinder[index].percentGroup[i].probability = typeDic[key][i].Probability;
                        }

                        index++;
                    }

                    typeBinderDictionary.Add(characterBehaviourID, currentTypeBinder);
                }
            }
        }

        /// <summary>
        /// Returns null with selectedIndex -1 when the ID was never initialised; otherwise
        /// selectedIndex is the chosen position in physicsPreset.
        /// </summary>
        public PhysicsPresetStruct? SelectPreset(CharacterBehaviour.ID characterBehaviourID, int type, out int selectedIndex)
        {
            PhysicsPresetStruct? returnValue = null;
            selectedIndex = -1;

            if(typeBinderDictionary.ContainsKey(characterBehaviourID))
            {
                TypeBinder[] typeBinder = typeBinderDictionary[characterBehaviourID];
                int typeIndex = -1;
                // Starts as a copy of the first binder, which Initialize guarantees exists because
                // it only stores non-empty arrays; an unknown type therefore falls back to it.
                TypeBinder currentTypeBinder = new TypeBinder(typeBinder[0].type, typeBinder[0].percentGroup);
                for(int i = 0; i < typeBinder.Length; i++)
                {
                    if (typeBinder[i].type == type)
                    {
                        typeIndex = i;
                        currentTypeBinder.SetValues(typeBinder[i].type, typeBinder[i].percentGroup);
                        break;
                    }
                }

                // Only logs; selection still goes ahead with the first type's group.
                if (typeIndex < 0)
                    TypeDebug.err(TypeDebug.LogType.Probability, "<PhysicsPreset> : Can't find physics preset type Index " + type + ". please check fbcharacter.prefab's inspector.");

                float totalProbability = 0f;
                for(int i = 0; i < currentTypeBinder.percentGroup.Length; i++)
                {
                    totalProbability += currentTypeBinder.percentGroup[i].probability;
                }

                float[] probability = new float[currentTypeBinder.percentGroup.Length];
                for(int i = 0; i < probability.Length; i++)
                {
                    // Converts weights to percentages, for example weights 0.2 and 0.6 give a
                    // total of 0.8 and become 25 and 75.
                    probability[i] = (currentTypeBinder.percentGroup[i].probability / totalProbability) * 100f;
                }

                // The index RandomEx.Range returns picks the entry of the group; selection is in
                // group order, not preset order.
                int selectedIndexOfGroup = RandomEx.Range(probability);
                selectedIndex = currentTypeBinder.percentGroup[selectedIndexOfGroup].physicsPrestIndex;
                // selectedIndex comes straight from the table, so a value outside physicsPreset
                // makes this access throw.
                returnValue = Singleton<PhysicsPreset>.Instance.physicsPreset[selectedIndex];
                currentPhyshicsPreset = returnValue;
            }
            
            return returnValue;
        }

        /// <summary>
        /// Same selection with the chosen index discarded.
        /// </summary>
        public PhysicsPresetStruct? SelectPreset(CharacterBehaviour.ID characterBehaviourID, int type)
        {
            int dump;
            return SelectPreset(characterBehaviourID, type, out dump);
        }

        /// <summary>
        /// yaw is only used for presets that are not in world space.
        /// </summary>
        public Vector3 GetForceToAdd(PhysicsPresetStruct physhicsPresetStruct, float yaw)
        {
            // An assigned hook fully replaces the computation; the other function is called first
            // and then the normal computation runs.
            if (m_Hook_GetForceToAdd != null)
            {
                return (Vector3)m_Hook_GetForceToAdd.Call(this,physhicsPresetStruct,yaw)[0];
            }
            if (m_Fix_GetForceToAdd != null)
            {
                m_Fix_GetForceToAdd.Call(this,physhicsPresetStruct,yaw);
            }


            Vector3 currentValue = Vector3.zero;

            float randomX = UnityEngine.Random.Range(physhicsPresetStruct.minX, physhicsPresetStruct.maxX);
            float randomY = UnityEngine.Random.Range(physhicsPresetStruct.minY, physhicsPresetStruct.maxY);
            float randomZ = UnityEngine.Random.Range(physhicsPresetStruct.minZ, physhicsPresetStruct.maxZ);
            Vector3 currentForce = new Vector3(randomX, randomY, randomZ);
            // World space keeps the sampled length: with the vector (0, 0.5, 0.5) and multiplier 4
            // the result is (0, 2, 2).
            if (physhicsPresetStruct.isWorldSpace)
            {
                currentValue = currentForce * physhicsPresetStruct.multiplier;
            }
            else
            {
                // Local space is rotated by yaw and normalised, so the result always has length
                // equal to the absolute multiplier; only the direction stays random, and a zero
                // sample stays zero.
                Vector3 newAddForce = VectorEx.LocalToWorldVector(yaw, currentForce).normalized;
                currentValue = newAddForce * physhicsPresetStruct.multiplier;
            }

            this.currentForce = currentValue;
            return currentValue;
        }


        private static LuaInterface.LuaFunction m_Fix_GetForceToAdd;
        private static LuaInterface.LuaFunction m_Hook_GetForceToAdd = null;
    }
}
