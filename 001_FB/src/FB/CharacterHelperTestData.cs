/*
 * Holds editable character test settings as a ScriptableObject asset: a main_mentor id, sub mentor
 * ids, skill level entries and rune effect values, with each list starting empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    public class CharacterHelperTestData : ScriptableObject
    {
        /// <summary>
        /// Serializable so Unity can show and save these entries inside the asset's lists.
        /// </summary>
        [System.Serializable]
        public struct test_runes
        {
            public int effect_id;
            public float value;
        }

        [System.Serializable]
        public struct test_skillup
        {
            public int skill_id;
            public int level;
        }
        public int main_mentor;
        public List<int> sub_mentor_list = new List<int>();
        public List<test_skillup> skillup_list = new List<test_skillup>();
        public List<test_runes> rune_list = new List<test_runes>();
        
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
