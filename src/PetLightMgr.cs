using System.Collections.Generic;
using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// One light per layer for pets shown through a UI camera; it lights only that layer.
/// </summary>
public static class PetLightMgr
{
	private static Dictionary<GameLayer, GameObject> s_Lights = new Dictionary<GameLayer, GameObject>();

	public static void CreatePetLight(GameLayer layer)
	{
		if (s_Lights.ContainsKey(layer))
		{
			return;
		}
		GameObject lightObj = new GameObject("PetLight_" + layer);
		Light light = lightObj.AddComponent<Light>();
		light.cullingMask = 1 << (int)layer;
		s_Lights.Add(layer, lightObj);
	}

	public static void DestoryPetLight(GameLayer layer)
	{
		GameObject lightObj;
		if (s_Lights.TryGetValue(layer, out lightObj))
		{
			s_Lights.Remove(layer);
			Object.Destroy(lightObj);
		}
	}
}
