/// <summary>
/// Where a request was made from, sent with it and sent back with the reply so that the reply is
/// handled by the screen that asked (GameMsg_C2S_RequestMyDanceGroup.m_ClickPlace).
/// </summary>
public enum ClickPositionType
{
    CLICK_POSITION_NONE = 0,
    CLICK_POSITION_WORLD = 1,
}
