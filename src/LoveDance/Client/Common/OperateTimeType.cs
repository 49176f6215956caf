namespace LoveDance.Client.Common
{
	/// <summary>
	/// The time of use of an item (CItemBase.m_nMatune) that is not a number of seconds: for ever.
	/// </summary>
	public enum OperateTimeType
	{
		E_OTT_Permanent = -1,
	}
}
