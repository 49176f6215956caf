using System.Collections;
using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// A pet egg in the incubator: the object made first, then its model loaded from the egg bundle
/// of that name; destroying it lets go of the bundle.
/// </summary>
public class PetEgg : MonoBehaviour
{
	private string m_ModelName = null;
	private GameObject m_Model = null;

	public static PetEgg CreatePetEggLogic(string modelName, bool dontDestroyOnLoad)
	{
		GameObject go = new GameObject("PetEgg_" + modelName);
		if (dontDestroyOnLoad)
		{
			DontDestroyOnLoad(go);
		}
		return go.AddComponent<PetEgg>();
	}

	public IEnumerator CreatePetEggPhysics(string modelName)
	{
		IEnumerator itor = PetEggLoader.LoadAsset(modelName, false);
		while (itor.MoveNext())
		{
			yield return null;
		}
		m_ModelName = modelName;
		GameObject asset = PetEggLoader.GetMainAsset(modelName) as GameObject;
		if (asset != null)
		{
			m_Model = (GameObject)Object.Instantiate(asset);
			m_Model.transform.parent = transform;
			m_Model.transform.localPosition = Vector3.zero;
			m_Model.layer = gameObject.layer;
		}
		else
		{
			Debug.LogError("PetEgg: no egg model " + modelName);
		}
	}

	public IEnumerator DestroyPetEgg()
	{
		if (m_ModelName != null)
		{
			PetEggLoader.ReleaseAsset(m_ModelName);
			m_ModelName = null;
		}
		Object.Destroy(gameObject);
		yield break;
	}
}
