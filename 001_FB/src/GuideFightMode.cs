using UnityEngine;

/// <summary>
/// None is 0, the value of an unset field.
/// </summary>
public enum GuideFightMode
{
	None = 0,
	GuideSingle3V3 = 1,//单人3v3引导
	GuideMulty3V3 = 2,//多人3v3引导
	GuideSingle2V2 = 3,//单人2v2引导
	GuideSingle1V1 = 4,//单人1v1引导
	GuideNotMoni1V1=5,//单人非模拟1v1
	GuideNotMoni2V2=6,//单人非模拟2v2
	GuideNotMoni3V3=7,//单人非模拟3v3
}
