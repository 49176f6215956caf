namespace LoveDance.Client.Network.Encounter
{
	/// <summary>
	/// One photo spot of the encounter (1-based m_PhotoIndex): its stage, and whether the boy and the
	/// girl took a photo there.
	/// </summary>
	public class EncounterPhotoInfo
	{
		public int m_PhotoIndex = 0;
		public string m_StageName = string.Empty;
		public bool m_bMalePhoto = false;
		public bool m_bFemalePhoto = false;

		public void doDecode(NetReadBuffer DataIn)
		{
			m_PhotoIndex = DataIn.GetInt();
			m_StageName = DataIn.GetPerfixString();
			m_bMalePhoto = DataIn.GetBool();
			m_bFemalePhoto = DataIn.GetBool();
		}
	}
}
