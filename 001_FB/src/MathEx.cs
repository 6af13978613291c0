public static class MathEx {
	/// <summary>
	/// 与えられた値を、基数ににより近い0までの間で切り捨てます
	/// </summary>
	/// <returns>The truncated value.</returns>
	/// <param name="value">Value.</param>
	/// <param name="unit">Base unit.</param>
	public static float TruncateByUnit( float value, float unit ){
		float result = 0;
		while( result+unit <= value ){
			result += unit;
		}
		return result;
	}
	
}
