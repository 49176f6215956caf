using System.Collections;
using LoveDance.Client.Loader;
using LoveDance.Client.Network.Item;
using UnityEngine;

/// <summary>
/// An egg of the bag in the hatch list: its icon, name and count. Clicking it chooses the egg;
/// clicking its hook (HookObj) puts it back.
/// </summary>
public class PetEggGlobItem : MonoBehaviour
{
	[SerializeField]
	private UITexture m_TextureIcon;

	[SerializeField]
	private UILabel m_LabelName;

	[SerializeField]
	private UILabel m_LabelCount;

	[SerializeField]
	private GameObject m_HookObj;

	private CItemBase m_CurItemBase = null;

	public GameObject HookObj
	{
		get { return m_HookObj; }
	}

	public CItemBase CurItemBase
	{
		get { return m_CurItemBase; }
	}

	/// <summary>
	/// The hook shows on the egg chosen for hatching.
	/// </summary>
	public void EnableHook(bool enable)
	{
		m_HookObj.SetActive(enable);
	}

	public IEnumerator InitEggItem(CItemBase item)
	{
		m_CurItemBase = item;
		gameObject.SetActive(true);
		m_LabelName.text = item.ItemInfo != null ? item.ItemInfo.m_strName : string.Empty;
		m_LabelCount.text = item.Count.ToString();
		if (item.ItemInfo != null && !string.IsNullOrEmpty(item.ItemInfo.m_strIcon))
		{
			IEnumerator itor = IconLoader.LoadTextureSync(item.ItemInfo.m_strIcon);
			while (itor.MoveNext())
			{
				yield return null;
			}
			m_TextureIcon.mainTexture = IconLoader.GetTexture(item.ItemInfo.m_strIcon);
		}
	}
}
