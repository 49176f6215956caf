using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Chat;
using LoveDance.Client.Network.Chat;
using UnityEngine;

/// <summary>
/// The last horn (a line on the global channel), as "name: text"; hidden while there is none.
/// </summary>
public class ChatUI_HornRecord : MonoBehaviour
{
    [SerializeField] UILabel m_HornLabel = null;

    public void RefreshHornWindowList()
    {
        List<GameMsg_S2C_Chat> hornList = ChatData.GetChatList(ChatChannel.Global);
        if (hornList.Count == 0)
        {
            m_HornLabel.text = string.Empty;
            m_HornLabel.gameObject.SetActive(false);
            return;
        }
        GameMsg_S2C_Chat horn = hornList[hornList.Count - 1];
        m_HornLabel.text = horn.m_strSenderName + ": " + horn.m_strText;
        m_HornLabel.gameObject.SetActive(true);
    }
}
