// Stand-in for the Unity engine: the engine's exception types.
using System;

namespace UnityEngine
{
	public class UnityException : SystemException
	{
		public UnityException() : base("A Unity Runtime error occurred!") { }
		public UnityException(string message) : base(message) { }
	}
	public class UnassignedReferenceException : SystemException
	{
		public UnassignedReferenceException() { }
	}
}
