using System.Collections.Generic;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Chat;
using LoveDance.Client.Network.Chat;
using UnityEngine;

/// <summary>
/// The last m_MaxLines chat lines of every channel, one per line as "name: text" (system lines
/// without a name).
/// </summary>
public class ChatUI_SmallRecord : MonoBehaviour
{
    [SerializeField] UILabel m_ChatLabel = null;
    [SerializeField] int m_MaxLines = 4;

    public void RefreshSmallWindowList()
    {
        List<GameMsg_S2C_Chat> chatList = ChatData.GetChatList(ChatChannel.None);
        StringBuilder text = new StringBuilder();
        for (int i = Mathf.Max(0, chatList.Count - m_MaxLines); i < chatList.Count; ++i)
        {
            if (text.Length > 0)
            {
                text.Append('\n');
            }
            if (chatList[i].m_strSenderName.Length > 0)
            {
                text.Append(chatList[i].m_strSenderName).Append(": ");
            }
            text.Append(chatList[i].m_strText);
        }
        m_ChatLabel.text = text.ToString();
    }
}
