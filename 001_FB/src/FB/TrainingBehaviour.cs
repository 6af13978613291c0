/*
 * Base training mode for a behaviour ID. At construction it looks up that ID's training table row
 * and the training AI controller. SetAI resets the controller with the row and itself, or with no
 * arguments when the ID has no row. OnEnter and OnExit do nothing here.
 */
namespace FB {
	using System;

    [Serializable]
    public class TrainingBehaviour {
		private CharacterBehaviour.ID _ID;
		private SkillTrainingTable.Row _table;
		protected TrainingAIController aiController;

        public TrainingBehaviour(int id) {
            _ID = (CharacterBehaviour.ID)id;
            _table = SkillTrainingTable.Find_sIndex(id);
			aiController = Singleton<GameManager>.Instance.trainingManager.aiController;
        }

		public CharacterBehaviour.ID ID { get { return _ID; } }
        /// <summary>
        /// True when the fever style table has an entry for this ID.
        /// </summary>
        public bool isFeverStyle { get { return (SkillFeverStyleTable.Find_id((int)_ID) != null); } }
		public SkillTrainingTable.Row table { get { return _table; } }

        public virtual void OnEnter() {
       
        }

        public virtual void OnExit() {
      
        }

        public virtual void SetAI() {
            if (table == null) {
               aiController.ResetAI();
                return;
            }
            aiController.ResetAI(table, this);
        }
    }
}
