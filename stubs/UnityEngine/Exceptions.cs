// Stand-in for the Unity engine: the engine's exception types.
using System;

namespace UnityEngine
{
	public class UnityException : SystemException
	{
		public UnityException() : base("A Unity Runtime error occurred!") { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception innerException) : base(message, innerException) { }
	}
	public class UnassignedReferenceException : SystemException
	{
		public UnassignedReferenceException() { }
		public UnassignedReferenceException(string message) : base(message) { }
		public UnassignedReferenceException(string message, Exception innerException) : base(message, innerException) { }
	}
}
