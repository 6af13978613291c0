/*
 * Equality comparer for enum-like structs that compares and hashes values by their Convert.ToInt32
 * result. Two values are equal exactly when their integer values match.
 */
using System;
using System.Collections.Generic;


internal struct FastEnumIntEqualityComparer<TEnum> : IEqualityComparer<TEnum>
	where TEnum : struct
{
	#region Convert

	private int ToInt(TEnum en)
	{
		return Convert.ToInt32(en);
	}

	#endregion
	
	
	#region IEqualityComparer implementation

	public bool Equals(TEnum firstEnum, TEnum secondEnum)
	{
		return ToInt(firstEnum) == ToInt(secondEnum);
	}

	public int GetHashCode(TEnum firstEnum)
	{
		return ToInt(firstEnum);
	}

	#endregion
}
