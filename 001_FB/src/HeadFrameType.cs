/*
 * Two explicit values, Head = 1 and Frame = 2; zero has no name.
 */
using UnityEngine;

public enum HeadFrameType
{
	Head = 1,
	Frame = 2,
}
