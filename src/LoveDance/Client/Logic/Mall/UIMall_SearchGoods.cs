using UnityEngine;

namespace LoveDance.Client.Logic.Mall
{
	/// <summary>
	/// The mall's search box: the goods whose name holds the text typed.
	/// </summary>
	public class UIMall_SearchGoods : MonoBehaviour
	{
		[SerializeField]
		private UIMallControl m_MallControl = null;
		[SerializeField]
		private UIInput m_Input = null;

		void OnClickSearch()
		{
			m_MallControl.ProcSearchGoodsName(m_Input.text);
			gameObject.SetActive(false);
		}

		void OnClickClose()
		{
			gameObject.SetActive(false);
		}
	}
}
