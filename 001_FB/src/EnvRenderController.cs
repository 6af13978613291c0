/*
 * Restores baked lightmaps for a hierarchy at runtime. On enable, the stored light textures are
 * written into the global LightmapSettings slots and each saved renderer gets back its lightmap
 * index and scale/offset. On disable, the light texture of every global slot is cleared. The
 * static helpers capture these values: GrabSceneSettings copies the scene's current light textures
 * in slot order, and BuildRenderersList records every MeshRenderer under the roots with its
 * current index and scale/offset. Capture the textures and the renderers together, so that each
 * recorded index points at the matching position in lightMap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnvRenderController : MonoBehaviour
{
	/// <summary>
	/// Hierarchies scanned by BuildRenderersList. When this is null or empty, the component's own
	/// transform is scanned instead.
	/// </summary>
	public Transform[] roots;

	/// <summary>
	/// SetLightMap puts entry i into global slot i. When this array is null, both SetLightMap and
	/// the clearing in OnDisable do nothing.
	/// </summary>
	public Texture2D[] lightMap;

	public MeshRenderer[] renderers;

	/// <summary>
	/// Parallel to renderers: entry j holds the index and scale/offset for renderers[j], so it
	/// needs at least as many entries as renderers.
	/// </summary>
	public LightMapParams[] renderer_lightmap_params;

	/// <summary>
	/// Only lightmapLight is cleared; the array keeps its length. It is assigned back at the end so
	/// the change reaches LightmapSettings.
	/// </summary>
	private void OnDisable()
	{
		if (lightMap != null)
		{
			LightmapData[] lightmaps = LightmapSettings.lightmaps;
			for (int i = 0; i < lightmaps.Length; i++)
			{
				if (lightmaps.Length > 0 && lightmaps[i] != null)
				{
					lightmaps[i].lightmapLight = null;
				}
			}
			LightmapSettings.lightmaps = lightmaps;
		}
	}

	private void OnEnable()
	{
		SetLightMap();
	}

	/// <summary>
	/// Example: the scene has 2 slots and lightMap has 3, so the array grows to 4. Slots 0–1 keep
	/// their old entries and slots 2–3 get empty data. Slots 0–2 are then replaced with fresh
	/// LightmapData holding lightMap[0..2].
	/// </summary>
	public void SetLightMap()
	{
		if (lightMap != null)
		{
			LightmapData[] lightmaps = LightmapSettings.lightmaps;
			// An existing array shorter than lightMap is grown to at least 4 slots, keeping the
			// scene's existing entries and filling the rest with empty slots.
			if (lightmaps == null || lightmaps.Length < lightMap.Length)
			{
				LightmapData[] old = lightmaps;
				lightmaps = new LightmapData[Mathf.Max(4, lightMap.Length)];
				for (int k = 0; k < lightmaps.Length; k++)
				{
					lightmaps[k] = (old != null && k < old.Length && old[k] != null) ? old[k] : new LightmapData();
				}
			}
			for (int i = 0; i < lightMap.Length; i++)
			{
				// A new LightmapData is used here rather than the existing one, so anything else
				// the scene slot held is dropped for these slots.
				lightmaps[i] = new LightmapData();
				lightmaps[i].lightmapLight = lightMap[i];
			}
			if (renderers != null)
			{
				for (int j = 0; j < renderers.Length; j++)
				{
					// A null renderer is skipped but still uses up its index j, which keeps the
					// two arrays aligned.
					if (renderers[j] != null)
					{
						renderers[j].lightmapIndex = renderer_lightmap_params[j].index;
						renderers[j].lightmapScaleOffset = renderer_lightmap_params[j].param;
					}
				}
			}
			// Only light textures are supplied above, and the mode is set before the array is
			// assigned.
			LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
			LightmapSettings.lightmaps = lightmaps;
		}
	}

	/// <summary>
	/// When the scene has no lightmaps, the existing lightMap array is left unchanged.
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

	/// <summary>
	/// The scan root itself is never recorded, because GetAllChildren returns only descendants. If
	/// roots overlap, the same renderer is recorded more than once.
	/// </summary>
	public static void BuildRenderersList(EnvRenderController targetObject)
	{
		Transform[] scanRoots = targetObject.roots;
		if (scanRoots == null || scanRoots.Length == 0)
		{
			scanRoots = new Transform[1] { targetObject.transform };
		}
		List<MeshRenderer> meshRenderers = new List<MeshRenderer>();
		List<LightMapParams> lightmapParams = new List<LightMapParams>();
		for (int i = 0; i < scanRoots.Length; i++)
		{
			Transform root = scanRoots[i];
			Transform[] allChildren = GetAllChildren(root);
			for (int j = 0; j < allChildren.Length; j++)
			{
				if (allChildren[j].GetComponent<MeshRenderer>() != null)
				{
					MeshRenderer meshRenderer = allChildren[j].GetComponent<MeshRenderer>();
					meshRenderers.Add(meshRenderer);
					LightMapParams lightmapParam = new LightMapParams
					{
						param = meshRenderer.lightmapScaleOffset,
						index = meshRenderer.lightmapIndex
					};
					lightmapParams.Add(lightmapParam);
				}
			}
		}
		targetObject.renderer_lightmap_params = lightmapParams.ToArray();
		targetObject.renderers = meshRenderers.ToArray();
	}

	/// <summary>
	/// Breadth-first walk, one level at a time. Example: root has children A and B, and A has child
	/// C, so the result is [A, B, C].
	/// </summary>
	public static Transform[] GetAllChildren(Transform root)
	{
		ArrayList children = new ArrayList();
		ArrayList currentLevel = new ArrayList();
		currentLevel.Add(root);
		while (currentLevel.Count > 0)
		{
			ArrayList nextLevel = new ArrayList();
			for (int i = 0; i < currentLevel.Count; i++)
			{
				Transform parent = currentLevel[i] as Transform;
				for (int j = 0; j < parent.childCount; j++)
				{
					nextLevel.Add(parent.GetChild(j));
					children.Add(parent.GetChild(j));
				}
			}
			currentLevel.Clear();
			for (int k = 0; k < nextLevel.Count; k++)
			{
				currentLevel.Add(nextLevel[k]);
			}
		}
		Transform[] result = new Transform[children.Count];
		for (int l = 0; l < children.Count; l++)
		{
			result[l] = (Transform)children[l];
		}
		return result;
	}
}
