using LoveDance.Client.Common;
using LoveDance.Client.Logic.Chat;
using UnityEngine;

/// <summary>
/// The chat shown over a scene's window (world, lobby, rooms): the last lines (smallChatRecord) and
/// the last horn (hornChatRecord). The one enabled last is m_Singletion, refreshed when chat arrives.
/// A tap opens the chat window on the channel (and whisper target) last sent on, else the current one.
/// </summary>
public class ChatUI_HSCtrl : MonoBehaviour
{
    public static ChatUI_HSCtrl m_Singletion = null;

    public ChatUI_SmallRecord smallChatRecord = null;
    public ChatUI_HornRecord hornChatRecord = null;

    void OnEnable()
    {
        m_Singletion = this;
        smallChatRecord.RefreshSmallWindowList();
        hornChatRecord.RefreshHornWindowList();
    }

    void OnDisable()
    {
        if (m_Singletion == this)
        {
            m_Singletion = null;
        }
    }

    void OnClick()
    {
        ChatWndParam param = ChatData.m_CurrentChatParam;
        if (param == null)
        {
            param = new ChatWndParam();
            param.m_Channel = ChatChannel.Current;
        }
        UIMgr.ShowUISync(UIFlag.UI_Chat, param);
    }
}
