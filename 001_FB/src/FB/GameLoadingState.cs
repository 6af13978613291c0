/*
 * Four loading stages numbered 0 to 3, Init being the default value.
 */
namespace FB 
{
  public enum GameLoadingState
  {
    Init             = 0,
    NetworkEstablished = 1,
    Loading          = 2,
    Complete         = 3,
  }
}
