using System.Text;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Divorce;

/// <summary>
/// The steps of the divorce so far, one line each: when, and who did what (tip "Divorce_Action_" +
/// the MediaInvitationOpType name, with the sender's and receiver's names).
/// </summary>
public class DivorceUI_ActionInfo : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelActions;

	public void InitActionInfo()
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < DivorceData.m_MainDivorceActList.Count; ++i)
		{
			DivorceActionInfo info = DivorceData.m_MainDivorceActList[i];
			if (text.Length > 0)
			{
				text.Append('\n');
			}
			text.Append(CommonFunc.GetDateTimeByUnsignedInt32From1970(info.m_Time).ToString("yyyy-MM-dd HH:mm"));
			text.Append(' ');
			text.Append(SystemTips.GetTipsContent("Divorce_Action_" + (MediaInvitationOpType)info.m_ActionType,
				new string[] { string.Empty, info.m_SenderName, info.m_ReciverName }));
		}
		m_LabelActions.text = text.ToString();
	}
}
