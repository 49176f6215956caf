namespace LoveDance.Client.Common
{
	/// <summary>
	/// None 0 is the default; roles follow by position, Groom 1 to Guest 6.
	/// </summary>
	public enum WeddingPlayerType
	{
		None,
		Groom,
		Bride,
		BestMan,//伴郎
		BridesMaid,//伴娘
		Minister,//牧师
		Guest,//宾客
	}
}
