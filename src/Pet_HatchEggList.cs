/*
 * Pages the player's pet eggs through an overlapped grid of Pet_HatchEggUnit cells. InitEggList
 * records the start page, finds the parent Pet_HatchCtrl that supplies the page size and page
 * count, and sets up the grid with 2 cells on first use. ChangeCurUnit makes a unit current: it
 * takes this page's slice of eggs from the player's list, builds the unit's items in a coroutine,
 * and then reapplies the control's selection. The scroll buttons slide the current unit 170 units
 * sideways, and only when the tween finishes does the grid move one page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LoveDance.Client;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Item;
using UnityEngine;

public class Pet_HatchEggList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;
    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;
    private bool m_hasInit;
    private int m_nCurPage;
    private Pet_HatchEggUnit m_curPetHatchUnit;
    private Pet_HatchCtrl m_Control;
    private TweenPosition m_TweenPos;

    /// <summary>
    /// Returns the range starting at nBegin, clipped to the end of the list, or null when there are
    /// no role items or nBegin is past the end. For example, with 10 eggs, begin 6 and count 6 give
    /// GetRange(6, 4).
    /// </summary>
    public List<CItemBase> GetPetEggList(int nBegin, int nCount)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        List<CItemBase> petEggList = (mainPlayer.RoleItem != null) ? mainPlayer.RoleItem.GetPetEggList() : null;
        if ((petEggList == null) || (mainPlayer.RoleItem == null))
        {
            Debug.Log("PetData GetPetEggList,RoleItem.GetPetEggList() == null");
            return null;
        }
        if (nBegin >= petEggList.Count)
        {
            return null;
        }
        int count = nCount;
        if ((nBegin + nCount) > petEggList.Count)
        {
            count = petEggList.Count - nBegin;
        }
        return petEggList.GetRange(nBegin, count);
    }

    public void InitEggList(int nPage)
    {
        this.m_nCurPage = nPage;
        this.m_Control = NGUITools.FindInParents<Pet_HatchCtrl>(base.gameObject);
        this.ReinitList();
    }

    public void OnClick_ScrollLeft()
    {
        if ((this.m_nCurPage != 0) && (this.m_curPetHatchUnit != null))
        {
            this.m_TweenPos = TweenPosition.Begin(this.m_curPetHatchUnit.gameObject, 0.2f, new Vector3(170f, 0f, 0f));
            // The page change runs in the tween's finish callback, so the grid moves only after
            // the slide.
            this.m_TweenPos.onFinished = new UITweener.OnFinished(this.ShowPreviousPage);
        }
    }

    public void OnClick_ScrollRight()
    {
        if ((this.m_nCurPage != this.m_Control.MaxPage) && (this.m_curPetHatchUnit != null))
        {
            this.m_TweenPos = TweenPosition.Begin(this.m_curPetHatchUnit.gameObject, 0.2f, new Vector3(-170f, 0f, 0f));
            this.m_TweenPos.onFinished = new UITweener.OnFinished(this.ShowNextPage);
        }
    }

    private void ShowPreviousPage(UITweener tween)
    {
        this.m_Grid.DragPrevious();
        this.m_Grid.Press(false);
    }

    private void ShowNextPage(UITweener tween)
    {
        this.m_Grid.DragNext();
        this.m_Grid.Press(false);
    }

    public void SelectItem(short nIndex)
    {
        this.m_curPetHatchUnit.SelectItem(nIndex);
    }

    public void ChangeCurUnit(Pet_HatchEggUnit petHatchUnit)
    {
        this.m_curPetHatchUnit = petHatchUnit;
        this.m_nCurPage = this.m_curPetHatchUnit.HatchEggPage;
        this.m_Control.RefreshPage();
        // For example, page 2 with 6 per page starts at egg 12.
        int nBegin = this.m_nCurPage * this.m_Control.ItemCount;
        List<CItemBase> list = this.GetPetEggList(nBegin, this.m_Control.ItemCount);
        if (list == null)
        {
            // A page with no eggs hides all of the unit's items.
            this.m_curPetHatchUnit.FreeEmptyItemNode(0);
        }
        else
        {
            // Stops any earlier build on this behaviour, so only the newest page fills the unit.
            base.StopAllCoroutines();
            base.StartCoroutine(this.CreateEggList(list));
        }
    }

    private IEnumerator CreateEggList(List<CItemBase> listEggs)
    {
        this.Loading = true;
        IEnumerator itor = this.m_curPetHatchUnit.CreateEggItems(this.m_nCurPage, this.m_Control.MaxPage, listEggs);
        // Advances the unit's item builder one step per frame.
        while (itor.MoveNext())
        {
            yield return null;
        }
        // The selection is reapplied once the items exist; it is -1 when nothing is chosen.
        this.SelectItem(this.m_Control.SelectItemIndex);
        this.Loading = false;
    }

    public void ReinitList()
    {
        if (!this.m_hasInit)
        {
            // The grid is created with 2 overlapped cells.
            this.m_Grid.InitGrid(2);
            this.m_hasInit = true;
        }
        else
        {
            this.m_Grid.ReInitGrid();
        }
    }

    public void RefreshCurrent()
    {
        this.m_Grid.RefreshCell();
    }

    public int CurPage
    {
        get
        {
            return this.m_nCurPage;
        }
    }

    public bool Loading
    {
        set
        {
            // Both indicators are optional and are skipped when not assigned.
            if (this.m_LoadingAni != null)
            {
                this.m_LoadingAni.gameObject.SetActive(value);
            }
            if (this.m_LoadingBlock != null)
            {
                this.m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }
}
