/*
 * Drives the cloth-effect library panel. Show builds one suit data entry for each static suit
 * info, combining it with the main player's handbook and seven-color progress, and passes the list
 * to the grid while also keeping the same entries in a linked list. When an item is clicked it
 * calls ShowSuitEffectPreview, which moves the selection highlight, restarts the ShowPreview
 * coroutine to load the preview texture and remembers the chosen suit. The detail button finds
 * that suit in the linked list and hands its node to the handbook controller. Hide clears the
 * selected id and releases the loaded texture.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Data.ClothEffect;
using System.Collections.Generic;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network.Player;

public class ClothEffect_LibraryCtrl : NetMonoBehaviour
{
    [SerializeField]
    ClothEffect_LibraryGrid m_LibraryGrid;
    [SerializeField]
    HandbookUI_ClothEffectCtrl m_ClothEffectCtrl;
    [SerializeField]
    UILabel m_LabelSuitName;
    [SerializeField]
    UITexture m_TexturePreview;

    [SerializeField]
    PlayMakerFSM m_ItemCountFSM;

    /// <summary>
    /// Key of the preview texture currently loaded through UIWndLoader, or empty when none is
    /// loaded; ShowPreview uses it to skip reloads and ReleaseTexture frees it.
    /// </summary>
    string mTextName = string.Empty;
    /// <summary>
    /// Suit id of the current selection; Hide sets it back to 0, so clicking the previously
    /// selected suit after reopening reloads its preview.
    /// </summary>
    uint mCurrentSelectedSuit = 0;

    ClothEffect_LibraryItem m_CurrentSelectedItem = null;
    ClothEffectSuitData mCurrentSuitData = null;

    /// <summary>
    /// Holds the same entry objects, in the same order, as the list given to the grid;
    /// OnClickDetail searches it for the data held by the selected item.
    /// </summary>
    LinkedList<ClothEffectSuitData> m_LinkedList = new LinkedList<ClothEffectSuitData>();

    public void Show()
    {
        gameObject.SetActive(true);
        // Cleared before the player check, so a missing player leaves an empty linked list while
        // the grid keeps the contents of the previous Show.
        m_LinkedList.Clear();
        PlayerBase player = CommonLogicData.MainPlayer;
        if(null == player)
        {
            Debug.LogError("ClothEffect_LibraryCtrl Show, NewPlayer can not be null.");
            return;
        }
        List<ClothEffectSuitData> listSuit = new List<ClothEffectSuitData>();
        // 验证当前服装的状态
        ClothEffectStaticDataMgr clothEffectMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;

        List<ClothEffectSuitInfo> listSuitInfo = clothEffectMgr.ListSuitInfo();
        int nSize = listSuitInfo.Count;
        for (int i = 0; i < nSize; ++i)
        {
            ClothEffectSuitInfo suit = clothEffectMgr.GetSuitInfoBySuitId(listSuitInfo[i].m_SuitID);
            ClothEffectHandbookProgress progress = player.RoleItem.GetClothEffectHandbookcProgress(listSuitInfo[i].m_SuitID);
            ClothEffectSevenColorProgress colorProgress = player.RoleItem.GetClothEffectSevenColorProgress(listSuitInfo[i].m_SuitID);
            // The same object goes into both the grid list and the linked list, so the data later
            // held by an item can be found again in OnClickDetail.
            ClothEffectSuitData suitData = ClothEffectData.GetSuitData(suit, progress, colorProgress);
            listSuit.Add(suitData);

            m_LinkedList.AddLast(suitData);
        }

        m_LibraryGrid.RefreshSuitGrid(listSuit);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        mCurrentSelectedSuit = 0;
        ReleaseTexture();
    }

    public void ShowSuitEffectPreview(ClothEffect_LibraryItem item)
    {
        if (null != item && null != item.SuitData)
        {
            // Clicking the suit that is already selected skips the highlight change and the
            // texture reload.
            if (mCurrentSelectedSuit != item.SuitData.SuitInfo.ID)
			{
                if (m_CurrentSelectedItem != null)
                {
                    m_CurrentSelectedItem.IsSelected = false;
                }

                item.IsSelected = true;

                m_CurrentSelectedItem = item;

                // Stopping by name first means only the load for the latest click goes on to set
                // the label and texture.
                StopCoroutine("ShowPreview");
                StartCoroutine("ShowPreview", item.SuitData);

                mCurrentSuitData = item.SuitData;
			}
			// Assigned outside the check; on a repeat click it keeps the same value.
			mCurrentSelectedSuit = item.SuitData.SuitInfo.ID;
        }
    }

    /// <summary>
    /// 是否为当前套装
    /// </summary>
    /// <param name="suitId"></param>
    public bool IsCurSuit(uint suitId)
    {
        // Items call this in InitItem to restore their highlight when a page is refilled.
        return mCurrentSelectedSuit == suitId;
    }

    public void OnDragItem()
    {
        if (null != m_ItemCountFSM)
        {
            // Tells the page-count FSM that an item is being dragged by sending its ShowPage
            // event.
            m_ItemCountFSM.SendEvent("ShowPage");
        }
    }

    IEnumerator ShowPreview(ClothEffectSuitData suitData)
    {
        m_LabelSuitName.text = suitData.SuitInfo.m_strName;

        // The name label is always updated, but loading is skipped when the suit has no preview
        // texture or its texture is already the one loaded.
        if (!mTextName.Equals(suitData.SuitInfo.m_strPreviewTex) && !string.IsNullOrEmpty(suitData.SuitInfo.m_strPreviewTex))
        {
            // The widget is hidden only when it has no texture yet, so an existing image stays
            // visible while the next one loads.
            if (null == m_TexturePreview.mainTexture)
            {
                m_TexturePreview.gameObject.SetActive(false);
            }
            IEnumerator itor = UIWndLoader.LoadTexture(suitData.SuitInfo.m_strPreviewTex);
            // Steps the loader's enumerator by hand, yielding one frame per step, so the load runs
            // inside this coroutine and stops with it.
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The previous key is released only after the widget has been pointed at the new
            // texture, or hidden if that texture failed to load.
            string preTextName = mTextName;
            mTextName = suitData.SuitInfo.m_strPreviewTex;
            Texture tex = UIWndLoader.GetTexture(suitData.SuitInfo.m_strPreviewTex);
            if (null != tex)
            {
                m_TexturePreview.mainTexture = tex;
                m_TexturePreview.gameObject.SetActive(true);
            }
            else
            {
                m_TexturePreview.gameObject.SetActive(false);
            }

            if (!string.IsNullOrEmpty(preTextName))
            {
                UIWndLoader.ReleaseTexture(preTextName);
            }
        }
    }

    void ReleaseTexture()
    {
        // The widget's reference is dropped before the texture is released, and the key is emptied
        // so the next preview loads afresh.
        m_TexturePreview.mainTexture = null;
        if (!string.IsNullOrEmpty(mTextName))
        {
            UIWndLoader.ReleaseTexture(mTextName);
        }
        mTextName = string.Empty;
    }

    void OnClickClose()
    {
        Hide();
    }

    void OnClickDetail()
    {
        if (null != mCurrentSuitData)
        {
            // Passes the linked list node rather than just the data; if the selected data is not
            // among the entries from the last Show, nothing opens.
            LinkedListNode<ClothEffectSuitData> curNode = m_LinkedList.Find(mCurrentSuitData);
            if(null != curNode)
            {
                m_ClothEffectCtrl.ShowSuitEffectDetail(curNode);
            }
        }
    }
}
