using LoveDance.Client.Common;

namespace LoveDance.Client.Data.Chat
{
    /// <summary>
    /// Chat channels by the names of the chat table (as ChatChannel numbers).
    /// </summary>
    public enum ChatTypeData
    {
        CHAT_TYPE_TEAM = ChatChannel.DanceGroup,
    }
}
