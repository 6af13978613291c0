/*
 * Three language choices numbered from zero, KOR being the default value.
 */
namespace FE
{
  public enum Language
  {
    KOR = 0,
    ENG = 1,
    CHN = 2
  }
}
