/*
 * Base for passive skills. Each subclass reports its ID, Initialize stores the table row, and
 * duration reads from that row.
 */
namespace FB
{
    public abstract class PassiveBehaviour
    {
        public enum ID
        {
            None = 0,
            Mark = 1,
        }

        /// <summary>
        /// Set only through Initialize; both data and duration read it.
        /// </summary>
        private SkillPassiveTable.Row _data;

        public abstract PassiveBehaviour.ID passiveID { get; }

        public SkillPassiveTable.Row data
        {
            get { return this._data; }
        }

        public float duration
        {
            get
            {
                return this.data.duration;
            }
        }

        public virtual bool Initialize(SkillPassiveTable.Row data)
        {
            this._data = data;
            return true;
        }
    }
}
