using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnvRenderController : MonoBehaviour
{
	public Transform[] roots;

	public Texture2D[] lightMap;

	public MeshRenderer[] renderers;

	public LightMapParams[] renderer_lightmap_params;

	/// <summary>
	/// Clears the light texture in every scene lightmap slot but keeps the array and its length.
	/// </summary>
	private void OnDisable()
	{
		if (lightMap != null)
		{
			LightmapData[] array = LightmapSettings.lightmaps;
			for (int i = 0; i < array.Length; i++)
			{
				if (array.Length > 0 && array[i] != null)
				{
					array[i].lightmapLight = null;
				}
			}
			LightmapSettings.lightmaps = array;
		}
	}

	private void OnEnable()
	{
		SetLightMap();
	}

	public void SetLightMap()
	{
		if (lightMap != null)
		{
			LightmapData[] array = LightmapSettings.lightmaps;
			// An existing array shorter than lightMap is grown to at least 4 slots, keeping the
			// scene's existing entries and filling the rest with empty slots.
			if (array == null || array.Length < lightMap.Length)
			{
				LightmapData[] old = array;
				array = new LightmapData[Mathf.Max(4, lightMap.Length)];
				for (int k = 0; k < array.Length; k++)
				{
					array[k] = (old != null && k < old.Length && old[k] != null) ? old[k] : new LightmapData();
				}
			}
			// Slots past lightMap.Length keep whatever the scene already had.
			for (int i = 0; i < lightMap.Length; i++)
			{
				array[i] = new LightmapData();
				array[i].lightmapLight = lightMap[i];
			}
			if (renderers != null)
			{
				// renderer_lightmap_params must be at least as long as renderers and in the same
				// order. BuildRenderersList fills both together.
				for (int j = 0; j < renderers.Length; j++)
				{
					if (renderers[j] != null)
					{
						renderers[j].lightmapIndex = renderer_lightmap_params[j].index;
						renderers[j].lightmapScaleOffset = renderer_lightmap_params[j].param;
					}
				}
			}
			LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
			LightmapSettings.lightmaps = array;
		}
	}

	/// <summary>
	/// Copies only the light textures, one per current scene slot. With no scene lightmaps,
	/// lightMap is left unchanged.
	/// </summary>
	public static void GrabSceneSettings(EnvRenderController targetObject)
	{
		if (LightmapSettings.lightmaps.Length > 0)
		{
			targetObject.lightMap = new Texture2D[LightmapSettings.lightmaps.Length];
			for (int i = 0; i < LightmapSettings.lightmaps.Length; i++)
			{
				targetObject.lightMap[i] = LightmapSettings.lightmaps[i].lightmapLight;
			}
		}
	}

	public static void AutoSetting(GameObject go)
	{
		EnvRenderController envRenderController = go.GetComponent<EnvRenderController>();
		if (envRenderController == null)
		{
			envRenderController = go.AddComponent<EnvRenderController>();
		}
		GrabSceneSettings(envRenderController);
		BuildRenderersList(envRenderController);
	}

	public static void BuildRenderersList(EnvRenderController targetObject)
	{
		Transform[] array = targetObject.roots;
		// With no roots set, this object's own transform is scanned.
		if (array == null || array.Length == 0)
		{
			array = new Transform[1] { targetObject.transform };
		}
		List<MeshRenderer> list = new List<MeshRenderer>();
		List<LightMapParams> list2 = new List<LightMapParams>();
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			// GetAllChildren excludes the root, so a MeshRenderer on the root itself is not
			// captured.
			Transform[] allChildren = GetAllChildren(transform);
			for (int j = 0; j < allChildren.Length; j++)
			{
				if (allChildren[j].GetComponent<MeshRenderer>() != null)
				{
					MeshRenderer component = allChildren[j].GetComponent<MeshRenderer>();
					list.Add(component);
					LightMapParams item = new LightMapParams
					{
						param = component.lightmapScaleOffset,
						index = component.lightmapIndex
					};
					list2.Add(item);
				}
			}
		}
		targetObject.renderer_lightmap_params = list2.ToArray();
		targetObject.renderers = list.ToArray();
	}

	/// <summary>
	/// Breadth-first walk that returns every descendant level by level, excluding root. Example: if
	/// root has children A and B, and A has child C, the result is [A, B, C].
	/// </summary>
	public static Transform[] GetAllChildren(Transform root)
	{
		ArrayList arrayList = new ArrayList();
		ArrayList arrayList2 = new ArrayList();
		arrayList2.Add(root);
		while (arrayList2.Count > 0)
		{
			ArrayList arrayList3 = new ArrayList();
			for (int i = 0; i < arrayList2.Count; i++)
			{
				Transform transform = arrayList2[i] as Transform;
				for (int j = 0; j < transform.childCount; j++)
				{
					arrayList3.Add(transform.GetChild(j));
					arrayList.Add(transform.GetChild(j));
				}
			}
			arrayList2.Clear();
			for (int k = 0; k < arrayList3.Count; k++)
			{
				arrayList2.Add(arrayList3[k]);
			}
		}
		Transform[] array = new Transform[arrayList.Count];
		for (int l = 0; l < arrayList.Count; l++)
		{
			array[l] = (Transform)arrayList[l];
		}
		return array;
	}
}
