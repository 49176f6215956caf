namespace LoveDance.Client.Common
{
	/// <summary>
	/// Values follow position, None 0 to Handbook 15; append new styles after Handbook.
	/// </summary>
	public enum PlayerStyleType
	{
		None,		//空行为
		World,		//大厅
		Room,   //房间
		Stage,	//表演
		Guide,  //舞台指引
		WeddingOut,//户外庄园
		WeddingIn,//室内教堂
		Studio,
        Amusement, //游乐场
		Constellation, //星座
		Encounter,//偶遇
		Divorce, //离婚
        Create,  //创建角色
        CeremonyOut,    //团体婚礼户外场景
        CeremonyIn,     //团体婚礼室内场景
        Handbook,   //图鉴
	}
}
