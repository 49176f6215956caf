// 定义舞蹈房间类型
namespace LoveDance.Client.Logic.Friend
{
	/// <summary>
	/// 关于好友的舞蹈房间状态定义
	/// </summary>
	public enum FriendRoomState
	{
		/// <summary>
		/// 无舞蹈房间
		/// </summary>
		FriendRoomState_Free = 0,	

		/// <summary>
		/// 创建的舞蹈房间
		/// </summary>
		FriendRoomState_Waiting,
		
		/// <summary>
		/// 进入的舞蹈房间
		/// </summary>
		FriendRoomState_Watching,

		/// <summary>
		/// 正在跳舞
		/// </summary>
		FriendRoomState_Dancing,
	}
}
