using UnityEngine;

/// <summary>
/// Chooses the group's badge (view 1) or badge effect (view 2); the choice is saved by the control.
/// </summary>
public class MyDanceGroupUI_ChangeTuanhui : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private GameObject m_GoBadgeView;

	[SerializeField]
	private GameObject m_GoEffectView;

	[SerializeField]
	private UILabel m_LabelChoice;

	public int m_selectBadgeId = 0;
	public int m_selectEffectId = 0;

	/// <summary>
	/// With bReset the choice starts again from the group's own badge and effect.
	/// </summary>
	public void ShowTuanhuiInfo(int nType, bool bReset)
	{
		if (bReset)
		{
			m_selectBadgeId = MyDanceGroupData.m_MyGroupInfo.m_nBadge;
			m_selectEffectId = MyDanceGroupData.m_MyGroupInfo.m_nEffect;
		}
		m_GoBadgeView.SetActive(nType == 1);
		m_GoEffectView.SetActive(nType != 1);
		m_LabelChoice.text = m_selectBadgeId + " / " + m_selectEffectId;
	}

	void OnChooseBadge(GameObject go)
	{
		int id;
		if (int.TryParse(go.name, out id))
		{
			m_selectBadgeId = id;
			ShowTuanhuiInfo(1, false);
		}
	}

	void OnChooseEffect(GameObject go)
	{
		int id;
		if (int.TryParse(go.name, out id))
		{
			m_selectEffectId = id;
			ShowTuanhuiInfo(2, false);
		}
	}

	void OnClickUnlockEffectBtn()
	{
		m_Control.RequestUnlockDanceGroupTuanhui((ushort)m_selectEffectId);
	}

	void OnClickSaveBtn()
	{
		m_Control.RequestSaveDanceGroupTuanhui(null);
	}
}
