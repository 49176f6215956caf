/*
 * Shows or hides the costume handbook page. Showing it opens the library list, closes the search
 * and detail panels, and asks the server for the costume list only while HandbookData reports it
 * has not been received.
 */
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Handbook;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Handbook;
using UnityEngine;

public class HandbookUI_ClothCtrl : NetMonoBehaviour
{
	//列表控制器
	[SerializeField]
	private HandbookUI_ClothLibraryCtrl mLibraryCtrl;

	//详细信息
	[SerializeField]
	private HandbookUI_DetailCtrl mDetailCtrl;

	//搜索
	[SerializeField]
	private HandbookUI_ClothSearch mSearch;

    //主界面控制器
    [SerializeField]
    private HandbookUI_Ctrl m_MainUICtrl;

    public void Show(bool bShow)
    {
        //激活窗口
        gameObject.SetActive(bShow);

        //隐藏详情页面
        mDetailCtrl.OnHide();

        if (bShow)
		{
			//显示图鉴列表
			mLibraryCtrl.Show(true);

			//隐藏搜索页面
			mSearch.OnShow(false);

            //请求服装列表
            RequestHandbookCostumeInfo();
		}
    }

	void OnClickSearch()
	{
		mSearch.OnShow(true);
	}

    /// <summary>
	/// 请求服装列表
	/// </summary>
	private void RequestHandbookCostumeInfo()
	{
		if (!HandbookData.HasGetHandbookInfo)
		{
			GameMsg_C2S_RequestHandbookCostumeInfo request = new GameMsg_C2S_RequestHandbookCostumeInfo();
			NetworkMgr.SendMsg(request);
		}
	}

    void OnClickCloseBtn()
    {
        //返回主界面
        m_MainUICtrl.BackToMainUI();
    }
}
