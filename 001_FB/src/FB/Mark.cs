/*
 * Passive behaviour that only reports the Mark ID; everything else is inherited.
 */
namespace FB
{
    public class Mark : PassiveBehaviour
    {
        public override PassiveBehaviour.ID passiveID
        {
            get
            {
                return PassiveBehaviour.ID.Mark;
            }
        }
    }
}
