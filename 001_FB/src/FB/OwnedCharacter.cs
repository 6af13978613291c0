/*
 * Holds only a nested Teams enum, HOME numbered 0 and AWAY 1.
 */
namespace FB
{
    public static class OwnedCharacter
    {
        public enum Teams { HOME = 0, AWAY = 1 }
    }
}
