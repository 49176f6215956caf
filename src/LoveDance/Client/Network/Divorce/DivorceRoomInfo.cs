using System.Collections.Generic;

namespace LoveDance.Client.Network.Divorce
{
	/// <summary>
	/// The divorce scene: the two, whether a third (unnamed) one stands by and its sex, and all the
	/// divorce's steps.
	/// </summary>
	public class DivorceRoomInfo
	{
		public DivorcePlayer m_MalePlayer = new DivorcePlayer();
		public DivorcePlayer m_FemalePlayer = new DivorcePlayer();
		public bool m_NeedThirdPlayer = false;
		public byte m_ThirdPlayerSex = 0;
		public List<DivorceActionInfo> m_AllDivorceActList = new List<DivorceActionInfo>();

		public void doDecode(NetReadBuffer DataIn)
		{
			m_MalePlayer.doDecode(DataIn);
			m_FemalePlayer.doDecode(DataIn);
			m_NeedThirdPlayer = DataIn.GetBool();
			m_ThirdPlayerSex = DataIn.GetByte();
			m_AllDivorceActList.Clear();
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				DivorceActionInfo info = new DivorceActionInfo();
				info.DoDecode(DataIn);
				m_AllDivorceActList.Add(info);
			}
		}
	}
}
