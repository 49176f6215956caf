using LoveDance.Client.Logic.Role;

namespace LoveDance.Client.Logic.Friend
{
	#region Find item info

	/// <summary>
	/// 寻找人类型枚举
	/// </summary>
	public enum FindFriendType {
		/// <summary>
		/// Max comes last, so it equals 2, the number of search types.
		/// </summary>
		ID = 0,
		Name = 1,
		Max
	}

	#endregion

	#region Basic Data Define
	/// <summary>
	/// 好友关系枚举
	/// </summary>
	public enum FriendRelation
	{
		/// <summary>
		/// Members count up implicitly from None = 0, which makes Max 10. Append new relations just
		/// before Max.
		/// </summary>
		None = 0,
		Friend,
		BrotherAndBrother,
		BrotherAndSister,
		SisterAndBrother,
		SisterAndSister,
		Faction,
		MasterAndApprentice,
		HostAndServant,
		LdolAndFans,
		Max
	}

	/// <summary>
	/// 好友关系枚举中文判断
	/// </summary>
	public enum FriendRelationName
	{
		/// <summary>
		/// Only Friend lines up with FriendRelation at 1. The later values follow a different order
		/// and cannot be cast across.
		/// </summary>
		Friend = 1,
		BrotherOld,
		BrotherYoung,
		SisterOld,
		SisterYong,
		FactionBoss,
		FactionBrother,
		Master,
		Apprentice,
		Host,
		Servant,
		Ldol,
		Fans
	}

	#endregion

	/// <summary>
	/// 好友面板需要添加数据的界面类型
	/// </summary>
	public enum FriendType
	{
		/// <summary>
		/// The numbers are explicit and have no gaps, 0 to 6.
		/// </summary>
		FriendList = 0, //好友列表界面
		BlackList = 1,	//黑名单列表界面
		PlayerMate = 2,	//玩伴列表界面
		ChatFriend = 3,	//聊天界面
		ChatContent = 4, //聊天内容界面
		FindPlayer = 5,	//查找界面
		NearPlayerList = 6,		//附近列表
		/// <summary>
		/// As a relation the server gives (FriendInfo.m_bRelationType): the role has black-listed the player.
		/// </summary>
		MSG_RELATION_BLOCKED_BY = 7,
	}

	/// <summary>
	/// 查找界面搜索后需要添加数据的界面类型
	/// </summary>
	public enum LBSGetInfoType
	{
		/// <summary>
		/// Value 0 is the default, so an unset field means entering the world map.
		/// </summary>
		WorldUI_EnterMap = 0, //进入世界地图
		FriendUI_GetNearby = 1,	//查找到附近界面
	}

	/// <summary>
	/// 进入聊天界面的方式
	/// </summary>
	public enum FriendTempType
	{
		PlayMate = 0,
		ChatMate = 1,
	}
}
