using LoveDance.Client.Network;
using LoveDance.Client.Network.Share;

/// <summary>
/// The studio type and how many played in a shared studio photo.
/// </summary>
public class ActivityStudioShareData : ActivitySocialShareData
{
	public byte m_StudioType = 0;
	public int m_PlayerConut = 0;

	public override void doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(m_StudioType);
		DataOut.PutInt(m_PlayerConut);
	}
}
