/*
 * Builds the training behaviour for an ID by reflection, taking the class name "FB.<ID
 * name>Training" and matching it case-insensitively. Any exception, such as an unknown type or no
 * constructor taking the int id, falls back to a plain TrainingBehaviour.
 */
using System;

namespace FB {
    public static class TrainingBehaviourFactory {
        public static TrainingBehaviour Create(int id) {
            TrainingBehaviour obj = null;
            try {
                var type = GetTrainingType(id);
                obj = Activator.CreateInstance(type, new object[] { id }) as TrainingBehaviour;
            }
            catch (Exception) {
                obj = new TrainingBehaviour(id);
            }
            return obj;
        }

        public static Type GetTrainingType(int id) {
            var name = string.Format("FB.{0}Training", ((CharacterBehaviour.ID)id).ToString());
            Type type = Type.GetType(name, true, true);
            return type;
        }
    }
}
