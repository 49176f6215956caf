namespace LoveDance.Client.Common
{
    /// <summary>
    /// Finish is 1, below every step from 2 to 15, so a greater-than test on the state puts a
    /// finished guide before every step.
    /// </summary>
    public enum ProcGuide
    {
        None,//无引导
        Finish,//引导已经完成
        World_ToEnterLobby,//大厅点击进入"快速游戏"界面 (打开界面)
        Lobby_ToCreateRoom,//创建房间
        Lobby_ToConfirmRoom,//确认申请并进入房间
        Room_ToEnterMall,//房间内进入商城
        Mall_ToUseFilter,//商城提示过滤特效操作
        Mall_ToFilterCoat,//商城点击过滤"外衣"
        Mall_ToBuyCoat,// 商城购买外衣
        Mall_ToSaveRole, // 商城保存服装方案
        Cart_ToPayGoods,// 商城经验结算界面（点击结算界面中的"付费"按钮）
        Cart_ToReturnRoom,// 经验结算界面中点击"前往房间按钮",其他情况直接到达引导结束状态
        Room_ToStartDance, //在房间游戏中
        World_ToPressBoard, //回到大厅提示排行榜界面
        World_ToPressQuest, //回到大厅提示茧的位置
        World_ToCompleteQuest, //回到大厅提示完成任务
        COUNT,
    }
}
