/*
 * Gives a current position and a position predicted for a game time.
 */
using UnityEngine;

namespace FB
{
  public interface IPredictable
  {
    Vector3 PredictPosition(float gameTime);
    Vector3 position { get; }
  }
}
