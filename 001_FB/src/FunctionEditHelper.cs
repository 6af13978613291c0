/*
 * Shows the open or closed state of one feature tag on a UI element. Awake puts the tag in hide
 * mode or mask mode by checking two static lists, and subscribes to the Function_Edit_TagChange
 * message. FuncSwitch then reapplies the state, read from CommonData.FindFunTag, on each enable
 * and each time that message arrives. A tag in neither list gets no visual change, and the hide
 * check runs first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 功能开放工具类
/// </summary>
public class FunctionEditHelper : View
{
	public GameObject MaskObj;

	public GameObject LockObj;

	public FunTag FuncSwitchTag;

	private bool IsHide;

	private bool IsMask;

	private static List<FunTag> FunTagHideList = new List<FunTag>
	{
		FunTag.Character_Train,
		FunTag.Character_Skill,
		FunTag.Character_Data,
		FunTag.Qualifying_Single,
		FunTag.Qualifying_Team
	};

	private static List<FunTag> FunTagMaskList = new List<FunTag>
	{
		FunTag.Battle_Room,
		FunTag.Battle_1v1,
		FunTag.Battle_2v2,
		FunTag.Battle_3v3,
		FunTag.Battle_3v3Single,
		FunTag.Single_Machine,
		FunTag.Single_Story,
		FunTag.Single_Teach,
		FunTag.Joy_League,
		FunTag.Joy_Profession,
		FunTag.Joy_Room
	};

	private List<string> MessageList
	{
		get
		{
			return new List<string>
			{
				"Function_Edit_TagChange"
			};
		}
	}

	private void Awake()
	{
		RemoveMessage(this, MessageList);
		RegisterMessage(this, MessageList);
		// The mode is decided only once, in Awake, so changing FuncSwitchTag later does not change
		// the mode.
		this.IsHide = FunctionEditHelper.FunTagHideList.Contains(this.FuncSwitchTag);
		this.IsMask = FunctionEditHelper.FunTagMaskList.Contains(this.FuncSwitchTag);
	}

	private void OnEnable()
	{
		this.FuncSwitch();
	}

	private void OnDestroy()
	{
		RemoveMessage(this, MessageList);
	}

	public override void OnMessage(IMessage message)
	{
		string name = message.Name;
		object data = message.Body;
		if (name != null)
		{
			if (name == "Function_Edit_TagChange")
			{
				// Any other message name is ignored.
				this.FuncSwitch();
			}
		}
	}

	private void FuncSwitch()
	{
		// The two modes read switchedOff in opposite ways. Hide mode shows MaskObj when it is false,
		// while mask mode applies the mask and lock when it is true.
		bool switchedOff = CommonData.FindFunTag(this.FuncSwitchTag);
		if (this.IsHide)
		{
			// In hide mode MaskObj may be unassigned, and LockObj is never touched.
			if (null != this.MaskObj)
			{
				this.MaskObj.SetActive(!switchedOff);
			}
		}
		else if (this.IsMask)
		{
			if (switchedOff)
			{
				CommonFunc.SetMask(this.MaskObj, 0.5f);
			}
			else
			{
				CommonFunc.ReturnColor(this.MaskObj);
			}
			// LockObj follows switchedOff directly: it is shown only while switchedOff is true.
			if (null != this.LockObj)
			{
				this.LockObj.SetActive(switchedOff);
			}
		}
	}
}
