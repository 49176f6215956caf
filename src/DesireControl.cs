/*
 * Shows a wish window for one mall good. OnShow activates the window; a precious good only raises
 * a tip box, while any other good is wrapped in a Desire that fills the goods item and the count
 * label. OnClickDesire sends the good's type id to the server and waits for the result. The result
 * handler, registered in Start, shows the returned tip text and hides the window, dropping the
 * Desire.
 */
using System;
using UnityEngine;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;

public class DesireControl : NetMonoBehaviour
{
    #region 成员
    #region Inspector配置成员
    [SerializeField]
    private UILabel desireCount;
    [SerializeField]
    private GlobUI_GoodsItem mGlobUI_GoodsPrefab;
    [SerializeField]
    private Transform mDesireParent;
    #endregion

    #region 数据成员
    Desire desire;
    #endregion

    #endregion

    #region 成员方法
    #region public
    public void Init()
    {
        // Init only hides the window; OnShow brings it up.
        this.gameObject.SetActive(false);
    }

    public void OnShow(MallGood good)
    {
        this.gameObject.SetActive(true);

        InitWnd(good);
    }

    public void OnHide()
    {
        desire = null;
        this.gameObject.SetActive(false);
    }
    #endregion

    #region Init
    void InitWnd(MallGood good)
    {
        MallGood mallGood = good;
        if (mallGood != null)
        {
			// Precious goods cannot be wished for: only the tip box is shown, and no Desire is
			// built.
			if(mallGood.IsPrecious)
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mall_Can_Not_Make_Wish"), null);
			}
			else
			{
	            // The count starts at 0, so the label shows 0 on each opening.
	            desire = new Desire(0, mallGood);               
	            InitResource();
	            desireCount.text = desire.Count.ToString();				
			}
        }

    }
    #endregion

    #region MonoBehavior 方法
    void Start()
    {
        // Registered once in Start; the handler both reports the outcome and closes the window.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_DESIRERESULT, OnDesireResult);
    }
    #endregion
   
    #region private

    void InitResource()
    {
        mGlobUI_GoodsPrefab.InitGlobItem(desire.GoodsId);
    }

    void OnClickClose()
    {
        CloseWindow();
    }

    void OnClickDesire()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_MallDesire { nTypeID = desire.GoodsId });
        // Blocks input until the result message arrives; OnDesireResult then closes the window
        // whatever the outcome.
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_MALL_DESIRERESULT });
    }

    void CloseWindow()
    {
        OnHide();
    }

	void OnDesireResult(GameMsgBase msg)
	{
		if(null == msg)
		{
			return;
		}

		GameMsg_S2C_MallDesireResult msgResult = (GameMsg_S2C_MallDesireResult)msg;

		if(null != msgResult)
		{
            TipsBoxMgr.ShowOKTipsBox(LoveDance.Client.Data.Tips.SystemTips.GetTipsContent(msgResult.strReturn),null);
		}

		CloseWindow();
	}
    #endregion
    #endregion

    #region 数据
    /// <summary>
    /// Wraps the wished good with a count; the properties read through to the good's item info, so
    /// that must be set.
    /// </summary>
    public class Desire
    {
        #region 成员
        #region 数据成员
        int count;
        MallGood goods;
        #endregion
        #endregion

        #region 成员方法
        #region 构造函数
        public Desire(int c, MallGood g)
        {
            count = c;
            goods = g;
        }
        #endregion
        #endregion

        #region 属性
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public string IconAtlas
        {
            get { return goods.m_ItemInfo.m_strAtlas; }
        }

        public string IconName
        {
            get { return goods.m_ItemInfo.m_strIcon; }
        }

        public string GoodsName
        {
            get { return goods.m_ItemInfo.m_strName; }
        }

        public UInt32 GoodsId
        {
            get { return goods.m_nType; }
        }
        #endregion
    }

    #endregion
}
