/*
 * Exposes ActionFailType.None under the constant name NONE.
 */
namespace FB
{
    public static class ACTION_FAIL
    {
        public const ActionFailType NONE = ActionFailType.None;
    }
}
