/*
 * Pairs a CoachCondition with an int value. Read consumes two Int32 values, eight bytes, from the
 * caller's reader, casting the first to the enum without a range check.
 */
using System.IO;
using UnityEngine;

namespace Config
{
	public class CoachConditionState
	{
		public CoachConditionState(CoachCondition condition, int value)
		{
			this.condition = condition;
			this.value = value;
		}

		public CoachCondition condition { get; private set; }
		public int value { get; private set; }

		internal static CoachConditionState Read(BinaryReader reader)
		{
			CoachCondition _condition = (CoachCondition)reader.ReadInt32();
			int _value = reader.ReadInt32();
			return new CoachConditionState(_condition, _value);
		}
	}
}
