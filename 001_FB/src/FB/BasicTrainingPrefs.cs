/*
 * Holds the current training group and step, and exposes saved step flags backed by
 * GlobalConfigureManager's list. Reading copies that list into a new array, and writing replaces
 * the list with one built from the given array.
 */
namespace FB
{
    using UnityEngine;
    using System.Linq;

    public class BasicTrainingPrefs : MonoBehaviour
    {
        public int currentGroup;

        private CharacterBehaviour.ID _currentPorgress;
        public CharacterBehaviour.ID currentProgress
        {
            get
            {
                return _currentPorgress;
            }
            set
            {
                _currentPorgress = value;
            }
        }

        public bool[] allProgress
        {
            get
            {
                return GlobalConfigureManager.BASIC_TRAINING_INIT_SMALL_TYPELIST.ToArray();
            }
            set
            {
                GlobalConfigureManager.BASIC_TRAINING_INIT_SMALL_TYPELIST = value.OfType<bool>().ToList();
            }
        }
    }
}
