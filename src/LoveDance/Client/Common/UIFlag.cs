namespace LoveDance.Client.Common
{
    /// <summary>
    /// Each value is set by hand, and source order does not follow value: UI_Lobby 48 sits after
    /// UI_Signin 144. Pick an unused value for a new flag, since C# accepts a repeat and the two
    /// names would compare equal.
    /// </summary>
    public enum UIFlag
    {
        /// <summary>
        /// None 0 is default(UIFlag) and not a screen; the lowest screen is UI_OwnLogin at 16.
        /// </summary>
        None = 0,
        /// <summary>
        /// Not a screen: a message-box notice that sends its function to a target object
        /// (MsgBoxData.AddTipMsg) instead of opening a window.
        /// </summary>
        UI_WndMsgEvent = 1,
        UI_OwnLogin = 16,//登录界面
        UI_ThirdLogin = 17,//第三方登录界面
        UI_CreateRole = 18,//创建角色界面
        UI_World = 32,//世界界面
        UI_Room = 64,//房间界面
        UI_MusicChoose = 80,//音乐选择界面
		UI_InfoCard=96,//玩家信息
        UI_Signin = 144,//签到界面
		UI_Lobby = 48,//大厅界面
        UI_Chat=112,//聊天界面
        UI_Friend = 128,//好友界面
        UI_Friend_Apply = 160,//好友申请界面
        UI_Friend_Accept = 176,//好友接受界面
        UI_ItemBag = 272,//物品背包界面
        /// <summary>
        /// Related screens take neighbouring values, as UI_Mall 288 and UI_MallCart 289, or
        /// UI_Studio_Create 896 to UI_Studio_Invitee 898.
        /// </summary>
        UI_Mall = 288,//商城界面
        UI_MallCart = 289,//商城购物车界面
        UI_Activity = 304,//活动界面
        UI_Desire = 320,//许愿界面
        UI_Mail = 336,//邮件界面
        UI_MailWriter = 337,//写邮件界面
        UI_AskForBy = 352,//找人代付界面
        UI_Quest = 384,//任务界面
        UI_Invitee = 368,  //邀请好友界面
        UI_MyWish = 400,  //许愿界面
        UI_SwitchLine=416,//切换线路界面
        UI_Score = 432,//成绩界面
        UI_TaiGu = 448,//太鼓界面
        UI_Tranditional = 464,//传统跳舞界面
        UI_Osu = 480,//osu 
        UI_SuperOsu = 481,//超级osu
        UI_Audition = 496,
        UI_Rainbow = 497,
        UI_Reward = 512,//兑换奖励界面
        UI_RewardLevUp = 513,//升级礼界面
        UI_RewardWithVip = 514,//VIP礼品界面
        UI_FirstRecharge = 528,//首充界面
        UI_ReCharge = 529,//充值界面
        UI_ReChargeCumulation = 530,//累充界面
        UI_MsgBox = 544,//通用提示界面
        UI_Rhythm = 560,//节拍器界面
        UI_Guide = 576,//引导界面
        UI_CommunitySharing=592,//分享界面
		UI_MyDanceGroup = 608,
		UI_DanceGroupInfo = 624,
		UI_DanceGroupHall = 640,
		UI_Couple_Apply = 656,
        UI_Couple_Accept = 672,
        UI_Couple_Separate = 704,
		UI_WeddingHall =736,
        UI_WeddingBlessCard = 737, // 结婚祝福面板
        UI_WeddingRoom = 768,
        UI_WeddingStart = 784,
        UI_RoomKick = 752,  //踢人界面
        UI_VIP = 800,
        UI_MonthCard = 801,
        UI_Activeness = 802,
        UI_Welfare = 805,//福利界面
        UI_InviteCode = 806,
        UI_AllGameSetting = 807,//全局设置界面
        UI_PhotoUpload = 816,//相片上传界面
        UI_PhotoScan = 832,//相片查看界面
        UI_Festival = 848, //十周年活动界面
        UI_ActivityCenter = 864,//活动中心界面
        UI_LuckDraw = 880,//福袋(幸运抽奖界面)
        UI_Studio_Create = 896,//创建摄影棚房间界面
        UI_Studio_Interior = 897,//摄影棚内部界面
        UI_Studio_Invitee = 898,//摄影棚邀请界面
        UI_Puzzle = 912,
        UI_AmusementRoom = 928,//游乐场房间
        UI_AmusementHall = 944, //游乐场主界面

        UI_AmusementInvite = 960, //游乐场邀请界面
        UI_AmusementInviteDevice = 976,  //游乐场邀请设备界面

        UI_Recruit = 992, //招募活动界面
        UI_SecurityQuiz = 994,//安全问答界面
        UI_HeartBeat = 1008,    //心动节拍主界面
        UI_HeartBeatMakeFriend = 1009,  //心动节拍交友界面
        UI_FresherReward = 1024,    //new新人日常奖励
        UI_ActivityXuliang = 1040,  //蓄谋已久
        UI_LiveLobby = 1056,//直播房间界面
        UI_LiveRoom = 1072,//直播房间界面

        UI_LiveRoomScore = 1088,//直播界面

        UI_LiveRoomCountDown = 1104,//倒计时界面
        UI_LiveRoomDancerHot = 1105, //主持人人气界面		
		UI_LiveRoomAuditionScore = 1106,//直播界面（试演界面）

        UI_UCVIPReward=1120,//元家园礼包界面
        UI_FresherQuest = 1136,//新手任务

        UI_ConstellationLobby = 1152,    //星座界面

        UI_TimeEggState = 1280,
        UI_TimeEggReward = 1281,
        UI_TimeEggSetting = 1282,
        UI_TimeEggMessage = 1283,

        UI_EncounterReward = 1284,
        UI_EncounterStart = 1285,
        UI_NoviceTeaching = 1286,

        UI_LanternWorld = 1296,
        UI_LanternCrystalTrade = 1297,
        UI_LanternZone = 1298,  //简述
        UI_LanternHelpProp = 1299,
        UI_LanternStageScore = 1300,
        UI_LanternStory = 1302,
        UI_LanternInvite = 1303,

        //离婚流程界面
        UI_Divorce = 1312,
        UI_DivorceAnimation = 1313,

        UI_PlayerBuff = 1536,
        UI_GuideRhythm = 1552,  //节拍器教学
        UI_GuideAudition =1553, //Audition教学
        UI_GuideRainbow = 1554, //Rainbow教学
        UI_GuideSuperOsu = 1555, //Osu教学
		UI_ChangeConstellation=1808,//改变星座审核界面
        /// <summary>
        /// 738 sits numerically beside UI_WeddingBlessCard 737, though listed here.
        /// </summary>
        UI_SendRedEnvelope = 738, //发红包  // 发红包界面
        UI_SpecialMall = 1824,  //  特权商城界面
        UI_Ranking = 1840,
        UI_GuideOsu = 1856,
        UI_FriendRecommend = 1857,
        UI_PetSystem = 2048,
        UI_PetInfomation = 2064,
        UI_PetHatchEgg = 2096,
        UI_PetImproveQuality = 2112,
        UI_PetUpgrade = 2128,
        UI_PetFeeding = 2144,
        UI_PetSkillTraining = 2160,
        UI_PetMall = 2176,
        UI_PetRoom = 2304,
        UI_PetGuide = 2320,

        /// <summary>
        /// 4096 is listed before the 2336 to 2432 flags; only the value matters.
        /// </summary>
        UI_GuideDialog = 4096,
        
        UI_DanceGroupCeremonyRoom= 2336,
        UI_DanceGroupCeremony = 2352,
        UI_DanceGroupCeremonyRecord = 2368,
        UI_DanceGroupChallenge = 2384,
        UI_DanceGroupChallengeScore = 2400,


        // 衣服特效
        UI_ClothEffect = 256 * 257 + 0,
        /// <summary>
        /// The pair is folded at compile time: 256 * 257 is 65792, so UI_ClothEffect is 65792 and
        /// this is 65793, above every other flag.
        /// </summary>
        UI_ClothEffectSuc = 256 * 257 + 1,

        UI_FetterScore = 2432,

        UI_Medal = 4352,

        UI_Handbook= 4608,  //图鉴

        UI_RedEnvelope = 4864,  //红包

        UI_Vehicle = 5120,  //载具系统

        UI_VehicleInvite = 5136, //载具邀请某人

        UI_VehicleReceive = 5152, //收到邀请确认

        /// <summary>
        /// 5168 is the highest flag apart from the cloth-effect pair.
        /// </summary>
        UI_MagicArray = 5168,   //魔法阵
    }
}
