namespace LoveDance.Client.Common
{
	/// <summary>
	/// Starts at Aquarius 0, not Aries; with no empty member, the default is Aquarius.
	/// </summary>
	public enum eConstellation
	{
		Aquarius,//水瓶座
		Pisces,//双鱼座
		Aries,//白羊座
		Taurus,//金牛座
		Gemini,//双子座
		Cancer,//巨蟹座
		Leo,//狮子座
		virgo,//处女座
		libra,//天平座
		Scorpio,//天蝎座
		Sagittarius,//射手座
		Capricornus//摩羯座
	}
}
