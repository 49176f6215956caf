/*
 * Fills a pet cell. The level and quality labels are set at once. The icon texture, named from the
 * pet type, then loads one frame per loader step and goes on the icon texture when it is done.
 */
using System.Collections;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Network.Pet;
using UnityEngine;

/// <summary>
/// A pet's icon ("pet_icon_" and its type) with its level and quality.
/// </summary>
public class Pet_GlobItem : MonoBehaviour
{
	[SerializeField]
	private UITexture m_TextureIcon;

	[SerializeField]
	private UILabel m_LabelLevel;

	[SerializeField]
	private UILabel m_LabelQuality;

	public IEnumerator InitPetGlobItem(PetBaseInfo petInfo)
	{
		m_LabelLevel.text = "Lv" + petInfo.m_nPetLevel;
		m_LabelQuality.text = PetMgr.GetPetQualityName(petInfo.m_nPetQuality);
		string iconName = "pet_icon_" + petInfo.m_nPetTypeID;
		IEnumerator itor = IconLoader.LoadTextureSync(iconName);
		while (itor.MoveNext())
		{
			yield return null;
		}
		m_TextureIcon.mainTexture = IconLoader.GetTexture(iconName);
	}
}
