/// <summary>
/// What a chat line carries (the colour byte of GameMsg_C2S_Chat): plain talk, or a dance group
/// invitation.
/// </summary>
public enum ChatContentType
{
	ChatContentType_Normal = 0,
	ChatContentType_DanceGroup = 1,
}
