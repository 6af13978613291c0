/*
 * Keeps a single scene-wide registry of debug shapes keyed by id. It is found or created on first
 * use of Instance, and every new shape is parented under it. Because shapes are parented here,
 * their local positions are relative to this object's transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugShapeManager : MonoBehaviour
{
    private static DebugShapeManager instance = null;
	public Dictionary<string, DebugShape> shapes = new Dictionary<string, DebugShape>();

	public static DebugShapeManager Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType<DebugShapeManager>();
			}
			
			if( instance == null )
			{
				GameObject go = new GameObject("DebugShapeManager", typeof(DebugShapeManager));
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				instance = go.GetComponent<DebugShapeManager>();
			}
			
			return instance;
		}
	}

	/// <summary>
	/// Returns the stored shape for a known id. Otherwise it creates one, names its GameObject
	/// after the id, parents it here and records it.
	/// </summary>
	public DebugShape GetOrCreate( string id, PrimitiveType shapeType )
	{
		DebugShape shape = null;
		if( shapes.ContainsKey(id) )
		{
			shape = shapes[id];
		}
		else
		{
			shape = DebugShape.Create(shapeType);
			shape.gameObject.name = id;
			shape.transform.SetParent(transform);
			shapes.Add(id, shape);
		}

		return shape;
	}
}
