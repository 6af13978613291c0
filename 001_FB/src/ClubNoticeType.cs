/*
 * Club notice kinds, numbered from one.
 */
using UnityEngine;



public enum ClubNoticeType
{
	/// <summary>
	/// Starting at 1 makes TransferCaptain equal 6, and no member equals the default 0.
	/// </summary>
	AgreeApply = 1,
	KickedOutClub,
	Apply,
	JoinClub,
	LeaveClub,
	TransferCaptain
}
