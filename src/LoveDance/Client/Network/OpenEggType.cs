namespace LoveDance.Client.Network
{
	/// <summary>
	/// How a time egg is opened (AmusementActionParam_OpenTimeEgg.m_bOpenType): together with the
	/// partner, after the opening animation, or alone, shown at once.
	/// </summary>
	public enum OpenEggType : byte
	{
		Together = 1,
		OpenAlone = 2,
		OpenEgg_IQ = Together,
		OpenEgg_IQ_PH = OpenAlone,
	}
}
