/*
 * Names the two sides of a match: home is 0 and away is 1.
 */
namespace FB
{
    public enum TEAM { HOME = 0, AWAY = 1 }
}
