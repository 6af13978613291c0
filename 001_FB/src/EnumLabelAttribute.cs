/*
 * Attribute that attaches a display label, and optionally a list of integers called order, to an
 * enum or a field. With only a label given, order is an empty array.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public class EnumLabelAttribute : PropertyAttribute
{
	public string label;

	public int[] order = new int[0];

	public EnumLabelAttribute(string label)
	{
		this.label = label;
	}

	public EnumLabelAttribute(string label, params int[] order)
	{
		this.label = label;
		this.order = order;
	}
}
