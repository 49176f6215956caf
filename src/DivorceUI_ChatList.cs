using System.Text;
using UnityEngine;
using LoveDance.Client.Network.Divorce;

/// <summary>
/// The words the two sent each other while divorcing, oldest first, one line each: "sender: words".
/// </summary>
public class DivorceUI_ChatList : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelChat;

	public void InitChatInfo()
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < DivorceData.m_SubDivorceActList.Count; ++i)
		{
			DivorceActionInfo info = DivorceData.m_SubDivorceActList[i];
			if (text.Length > 0)
			{
				text.Append('\n');
			}
			text.Append(info.m_SenderName).Append(": ").Append(info.m_strWords);
		}
		m_LabelChat.text = text.ToString();
	}
}
