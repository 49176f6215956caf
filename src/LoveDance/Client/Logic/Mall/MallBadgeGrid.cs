using System.Collections;
using UnityEngine;
using LoveDance.Client.Data.Item;

namespace LoveDance.Client.Logic.Mall
{
	/// <summary>
	/// A slot of the mall's model for a badge, wedding ring or vehicle tried on: its icon.
	/// </summary>
	public class MallBadgeGrid : MonoBehaviour
	{
		[SerializeField]
		private UISprite m_Icon = null;

		public int BadgePos = 0;

		private CItemInfo m_BadgeItem = null;

		public CItemInfo BadgeItem
		{
			get { return m_BadgeItem; }
		}

		public void InitBadgeGrid()
		{
			m_BadgeItem = null;
			m_Icon.spriteName = string.Empty;
			m_Icon.gameObject.SetActive(false);
		}

		public void SetBadgeItem(CItemInfo item)
		{
			m_BadgeItem = item;
			m_Icon.spriteName = item.m_strIcon;
			m_Icon.gameObject.SetActive(true);
		}

		/// <summary>
		/// A ring's icon is a texture, loaded before it shows.
		/// </summary>
		public IEnumerator SetWeddingRingItem(CItemInfo item)
		{
			IEnumerator itor = LoveDance.Client.Loader.IconLoader.LoadTextureSync(item.m_strIcon);
			while (itor.MoveNext())
			{
				yield return null;
			}
			SetBadgeItem(item);
		}
	}
}
