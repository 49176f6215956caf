/*
 * Runs the pick panel for choosing one cloth or seal item. Show stores the seed, the listener and
 * the starting item, sets up the filter tabs and asks ClothEffect_PickGoodsGrid to list goods for
 * the chosen filter. Each ClothEffect_PickItem reports clicks through OnChoose, which toggles
 * m_CurItem, and reads that value back through IsChooseGoods to draw its tick. Confirm hands
 * m_CurItem to the listener, while close hands back the item passed to Show, and both call Hide
 * first. During the guide, this class and the items pass the guide arrow back and forth through
 * two Messenger events, so Show and Hide must stay paired to keep the listener registration
 * balanced.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Network.Item;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

public class ClothEffect_PickCtrl  : MonoBehaviour {

    #region Public Method

    /// <summary>
    /// A filter's checkbox sits at the array index equal to its enum value; a filter past the array
    /// end leaves every tab unchecked. m_CurItem and m_TempItem both start at itemType, so closing
    /// can restore it while confirming returns the new choice.
    /// </summary>
    public void Show(bool hideSeal, uint itemType, ClothEffectFilter filter, IClothEffectSeed seed, 
        IClothEffectPickItemListener pickUpListener, bool inGuide, uint guideItemType)
    {
        ResetChooseListState(hideSeal, filter);
        int nIndex = (int)filter;
        if (nIndex < m_ArrayChk.Length)
        {
            m_ArrayChk[nIndex].CheckedInstantly = true;
        }
       
        m_PickListener = pickUpListener;
        m_Seed = seed;
        m_CurItem = itemType;
        m_TempItem = itemType;

        m_InGuide = inGuide;
        m_GuideItemType = guideItemType;

        // Activation comes before InitGrid. If the grid sits under this object, it must be active
        // for its loading coroutine to start, because Unity does not start coroutines on inactive
        // objects.
        gameObject.SetActive(true);

        // Paired with RemoveEventListener in Hide, so the guide event reaches this panel only
        // while it is open.
        AddEventListener();
        InitGrid(filter);
    }

    /// <summary>
    /// Clears the icons of the pooled grid items, drops the guide event listener and detaches the
    /// guide arrow. BackToMain runs this before notifying the listener.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);

        if (m_GoodsGrid != null)
        {
            m_GoodsGrid.DestroyGrid();
        }

        RemoveEventListener();
        HideNewGuideArrow();
    }

    public void Init()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Items call this to decide whether to show their tick; a value of 0 means nothing is chosen.
    /// </summary>
    public bool IsChooseGoods(uint goodsID)
    {
        return goodsID == m_CurItem;
    }

    /// <summary>
    /// Clicking the chosen item again clears the choice to 0, and clicking another item replaces
    /// it. The grid then refreshes each visible item's state so the ticks follow the new choice.
    /// </summary>
    public void OnChoose(ClothEffect_PickItem item)
    {
        if (m_CurItem != item.ItemType)
        {
            m_CurItem = item.ItemType;
        }
        else
        {
            m_CurItem = 0;
        }

        if (m_GoodsGrid != null)
        {
            m_GoodsGrid.RefreshList();
        }
    }
    #endregion

    #region Field

    [SerializeField]
    private ClothEffect_PickGoodsGrid m_GoodsGrid;
    [SerializeField]
    private UICheckboxExtern[] m_ArrayChk;
    [SerializeField]
    private GameObject m_ChkGroup;

    [SerializeField]
    private Transform m_NewGuideDockCoat;
    [SerializeField]
    private Transform m_NewGuideDockConfirm;
    /// <summary>
    /// Holds the current selection, which OnChoose toggles and confirm returns. m_TempItem keeps
    /// the item passed to Show for close.
    /// </summary>
    private uint m_CurItem = 0;
    private uint m_TempItem = 0;
    private IClothEffectSeed m_Seed;
    private IClothEffectPickItemListener m_PickListener;
    /// <summary>
    /// Updated only when InitGrid has a seed; ShowNewGuideArrow branches on this value.
    /// </summary>
    private ClothEffectFilter m_CurFilter;
    private bool m_InGuide;
    private uint m_GuideItemType;
    #endregion

    #region Private Method

    /// <summary>
    /// Shows the tab group and the seal tab by default. With hideSeal set, a Seal filter hides the
    /// whole group (opened on Seal, no tabs appear), while any other filter hides just the seal
    /// tab.
    /// </summary>
    private void ResetChooseListState(bool hideSeal, ClothEffectFilter filter)
    {
        m_ChkGroup.SetActive(true);
        UICheckboxExtern chk = GetCheckbox(ClothEffectFilter.Seal);
        if (chk != null)
        {
            chk.gameObject.SetActive(true);
        }
        if (hideSeal)
        {
            if (filter == ClothEffectFilter.Seal)
            {
                m_ChkGroup.SetActive(false);
            }
            else
            {
                if (chk != null)
                {
                    chk.gameObject.SetActive(false);
                }                
            }               
        }
    }

    /// <summary>
    /// Reloads the grid from page one for the filter and then re-evaluates the guide arrow, so
    /// switching tabs moves the arrow too. Without a seed, the grid and m_CurFilter stay as they
    /// were.
    /// </summary>
    private void InitGrid(ClothEffectFilter filter)
    {
        if (m_Seed != null)
        {
            m_GoodsGrid.RefreshGoodsByType(filter, m_Seed, m_InGuide, m_GuideItemType);
            m_CurFilter = filter;
        }

        ShowNewGuideArrow();
    }

    /// <summary>
    /// Confirm returns the current choice, which may be 0 after the user deselects an item.
    /// </summary>
    private void OnClickConfirm()
    {
        BackToMain(m_CurItem);
    }

    private void OnClickClose()
    {
        BackToMain(m_TempItem);
    }

    /// <summary>
    /// Hide runs first, so the panel is closed and its listener removed before the callback reacts
    /// to the chosen type.
    /// </summary>
    private void BackToMain(uint itemType)
    {
        Hide();

        if (m_PickListener != null)
        {
            m_PickListener.OnChooseItem(itemType);
        }
    }

    private void OnChooseHair()
    {
        InitGrid(ClothEffectFilter.Hair);
    }

    private void OnChooseCoat()
    {
        InitGrid(ClothEffectFilter.Coat);
    }

    private void OnChoosePant()
    {
        InitGrid(ClothEffectFilter.Pant);
    }

    private void OnChooseFeet()
    {
        InitGrid(ClothEffectFilter.Shoes);
    }

    private void OnChooseSuit()
    {
        InitGrid(ClothEffectFilter.Suit);
    }

    private void OnChooseSeal()
    {
        InitGrid(ClothEffectFilter.Seal);
    }

    /// <summary>
    /// Returns null for a filter past the array end or for an empty slot, so callers must
    /// null-check the result.
    /// </summary>
    private UICheckboxExtern GetCheckbox(ClothEffectFilter filter)
    {
        int nIndex = (int)filter;
        if (m_ArrayChk.Length > nIndex && m_ArrayChk[nIndex] != null)
        {
            return m_ArrayChk[nIndex];
        }
        return null;
    }
    #endregion

    #region New Guide Step

    /// <summary>
    /// Acts only in guide mode, before the quest state reaches RUNNING and on the two cloth-effect
    /// steps. On the seal tab, the arrow points to confirm once the seal guide item (second pair)
    /// is chosen; otherwise it is detached and the filter event asks the items to place it. On
    /// other tabs, an unchecked coat tab gets the arrow first, and after that the same
    /// confirm-or-items choice applies using the cloth guide item (first pair).
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if (!m_InGuide)
        {
            return;
        }
        if (NewGuideData.m_GuideQuestState < (int)NewGuideState.RUNNING && NeedShowNewGuideArrow(NewGuideData.m_CurrentGuideStep))
        {
            if (m_CurFilter == ClothEffectFilter.Seal)
            {
                if(m_CurItem == GetGuideItemType(2, CommonLogicData.MainPlayer.RoleAttr.IsBoy))
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDockConfirm, GuideArrow.GuideArrowDir.T2B);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                    Messenger.Broadcast("NewGuide_ShowGuideArrow_OnClothEffectPickFilter", MessengerMode.DONT_REQUIRE_LISTENER);
                }
            }
            else
            {
                UICheckboxExtern chk = GetCheckbox(ClothEffectFilter.Coat);

                if (chk != null)
                {
                    if (!chk.isChecked)
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDockCoat, GuideArrow.GuideArrowDir.L2R);
                    }
                    else 
                    {
                        if (m_CurItem == GetGuideItemType(1, CommonLogicData.MainPlayer.RoleAttr.IsBoy))
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDockConfirm, GuideArrow.GuideArrowDir.T2B);
                        }
                        else
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                            Messenger.Broadcast("NewGuide_ShowGuideArrow_OnClothEffectPickFilter", MessengerMode.DONT_REQUIRE_LISTENER);
                        }
                    }         
                }
            }
        }
    }

    /// <summary>
    /// Gated on the guide state and step but not on m_InGuide, so closing during those steps
    /// detaches the arrow even outside guide mode.
    /// </summary>
    private void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < (int)NewGuideState.RUNNING && NeedShowNewGuideArrow(NewGuideData.m_CurrentGuideStep))
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    /// <summary>
    /// Items broadcast this event when the guide item becomes chosen, which lets this panel move
    /// the arrow to confirm.
    /// </summary>
    private void AddEventListener()
    {
        Messenger.AddListener("NewGuide_ShowGuideArrow_OnClothEffectPickItem", ShowNewGuideArrow);
    }

    private void RemoveEventListener()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_OnClothEffectPickItem", ShowNewGuideArrow);
    }

    private bool NeedShowNewGuideArrow(NewGuideStep step)
    {
        if (step == NewGuideStep.GuideClothEffectLevelUp || step == NewGuideStep.GuideClothEffectReplace)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Splits m_GuideQuestParam2 on '|' into boy/girl pairs. Index 1 gives element 0 for boys and 1
    /// for girls; index 2 gives 2 or 3. A missing element or unparsable text yields 0.
    /// </summary>
    private uint GetGuideItemType(int index, bool isBoy)
    {
        uint itemType = 0;
        string strParam2 = NewGuideData.m_GuideQuestParam2;
        string[] strType = strParam2.Split('|');

        int nIndex = (index - 1) * 2;
        if (!isBoy)
        {
            nIndex += 1;
        }

        if (nIndex < strType.Length)
        {
            uint.TryParse(strType[nIndex], out itemType);
        }
        return itemType;
    }
    #endregion
}
