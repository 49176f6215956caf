/*
 * Runs a pet feeding window: it shows the chosen pet's model through a UI camera, lists feed items
 * for the active mode (experience or endurance), lets the player pick an item and a count,
 * previews the resulting bar, and sends the feeding request to the server. OnShowWnd resolves the
 * pet, starts the ShowPet coroutine and puts the window into Exp mode, whose handler rebuilds the
 * feeding list and marks it ready. A chosen item goes through RequestChooseItem, then the count
 * dialog, then the RequestUseItem callback, which recomputes the preview. The server reply in
 * OnGetFeedingRes swaps in the new pet info, may start the timed level-up effect that Update ends,
 * and clears the selection. m_PetInfo, the selected item id and count, and m_eCurFeedType are
 * shared by nearly every method, so any change to them must be followed by a preview refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Item;

public class Pet_FeedingWnd : UIWnd {

    /// <summary>
    /// Selects which stat is fed. It decides which item list is fetched, which label format and bar
    /// preview are shown, and which maximum blocks item selection.
    /// </summary>
    private enum FeedType
    {
        Exp = 0,
        Endurance = 1,
    }

    [SerializeField]
    private Pet_PetInfoListControl m_PetListControl;

    [SerializeField]
    private Pet_InputNumControl m_PetInputNumControl;

    [SerializeField]
    private Pet_TipsWithIcon m_PetTipBox;

    [SerializeField]
    private Pet_FeedingList m_FeedingList;

    [SerializeField]
    private UICheckboxExtern m_CheckboxExp;

    [SerializeField]
    private GlobUI_GoodsItem m_ItemChoosed;

    /// <summary>
    /// Full-bar x scale of m_SpriteBar; the preview length is current / max * this value.
    /// </summary>
    [SerializeField]
    private float m_nMaxBarLength;

    [SerializeField]
    private UISprite m_SpriteBar;

    [SerializeField]
    private UISprite m_SpriteDefault;

    [SerializeField]
    private UILabel m_LabelBar;

    [SerializeField]
    private UILabel m_LabelCurItemCount;

    [SerializeField]
    private UILabel m_LabelPetName;

    [SerializeField]
    private UILabel m_LabelPetLevel;

    [SerializeField]
    private UILabel m_LabelPage;

    [SerializeField]
    private UILabel m_LabelChooseItemTips;

    [SerializeField]
    private UIImageButton m_BtnFeeding;

    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    [SerializeField]
    private GameObject m_GoChoosePetTips;

    [SerializeField]
    private GameObject m_GoEffectBlocking;

    [SerializeField]
    private GameObject m_GoPetLevelUpEffect;

    [SerializeField]
    private Transform m_TransTopLeft;

    [SerializeField]
    private Transform m_TransButtomRight;

    [SerializeField]
    private UnityEngine.Camera m_Camera;

    [SerializeField]
    private PetScrutinizeControl m_PetScrutinizeControl;

    /// <summary>
    /// Key returned by CreateUIPetCamera, needed to destroy that camera again; reset to 0 once the
    /// camera is gone.
    /// </summary>
    private int m_nPetCameraKey = 0;
    private Pet m_PetModel = null;
    /// <summary>
    /// Pet being fed; null means no pet is chosen. It is replaced by the server's new info after a
    /// successful feed.
    /// </summary>
    private PetBaseInfo m_PetInfo = null;

    /// <summary>
    /// Selected feed item, 0 meaning none; its count is 1 when first picked and 0 after
    /// RequestClearItem.
    /// </summary>
    private uint m_nCurChooseItemID = 0;
    private int m_nCurChooseItemCount = 0;

    /// <summary>
    /// Set by the checkbox handlers after the list is rebuilt; ShowFeedingList waits on it before
    /// touching m_PetFeedUnit.
    /// </summary>
    private bool m_bListInit = false;
    /// <summary>
    /// Set by RequestSearch and cleared by DestorySearch; paging and ShowFeedingList act on this
    /// unit.
    /// </summary>
    private Pet_FeedingUnit m_PetFeedUnit = null;
    /// <summary>
    /// One-based page shown, while the pages passed in are zero-based; the total stays 0 when no
    /// item ids came back.
    /// </summary>
    private int m_nCurPage = 0;
    private int m_nTotlePage = 0;
    /// <summary>
    /// Items per page passed to ReinitList; both modes use 2.
    /// </summary>
    private int m_nPageCount = 2;

    private TweenPosition m_TweenPos = null;

    /// <summary>
    /// Level-up effect timer: Update adds frame time to the pass time until it reaches the duration
    /// measured in InitLevelUpEffect.
    /// </summary>
    private bool m_bPlayLevUpEffect = false;
    private float m_nEffectDuration = 0;
    private float m_nEffectPassTime = 0;

    /// <summary>
    /// Reset by RequestFeedingItemList and set by SetHasItem; ShowFeedingList picks the "choose" or
    /// "no item" tip from it.
    /// </summary>
    private bool m_bHasItem = false;

    private FeedType m_eCurFeedType = FeedType.Exp;

    public Pet_FeedingWnd()
    {

    }

    /// <summary>
    /// Resolves the pet, hides the sub-dialogs, fills the name and level labels, then enters Exp
    /// mode before the base class shows the window.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        InitLevelUpEffect();

        m_PetListControl.gameObject.SetActive(false);
        m_PetInputNumControl.gameObject.SetActive(false);
        m_PetTipBox.gameObject.SetActive(false);
        // Window data takes precedence over the carried pet. If ExData is not a PetBaseInfo, the
        // cast yields null and the choose-pet prompt is shown rather than the carried pet.
        if (wndData != null && wndData.ExData != null)
        {
            m_PetInfo = wndData.ExData as PetBaseInfo;
        }
        else
        {
            m_PetInfo = PetData.m_PetInfoCurrentCarry;
        }

        if (m_PetInfo != null)
        {
            m_GoChoosePetTips.SetActive(false);
            // Stopping by name before starting keeps a single ShowPet running; the string form of
            // StartCoroutine is what lets StopCoroutine find it by name.
            StopCoroutine("ShowPet");
            StartCoroutine("ShowPet");
            m_LabelPetName.text = m_PetInfo.m_strPetNickname;
            m_LabelPetLevel.text = SystemTips.GetTipsContent("Pet_CurLevel", new string[]
                {
                    string.Empty,
                    m_PetInfo.m_nPetLevel.ToString()
                });
        }
        else 
        {
            m_GoChoosePetTips.SetActive(true);
            m_LabelPetName.text = SystemTips.GetTipsContent("Pet_InfoList_ChoosePet");
            m_LabelPetLevel.text = string.Empty;
        }

        // An already checked box is re-applied by calling the handler directly, so the mode,
        // selection and list are reset on every show.
        if (m_CheckboxExp.isChecked)
        {
            OnCheckExp(true);
        }
        else
        {
            m_CheckboxExp.CheckedInstantly = true;
        }
        
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        HidePet();
        base.OnHideWnd();
    }

    /// <summary>
    /// Clears the stored unit whatever unit is passed in.
    /// </summary>
    public void DestorySearch(Pet_FeedingUnit feedUnit)
    {
        m_PetFeedUnit = null;
    }

    public void RequestSearch(Pet_FeedingUnit feedUnit)
    {
        m_PetFeedUnit = feedUnit;
        RequestFeedingItemList(feedUnit.FeedingPage, feedUnit.FeedingCount);
    }

    /// <summary>
    /// Fetches the item ids for the current mode and page. The count of the returned list is what
    /// ShowFeedingList treats as the total when it works out the page count.
    /// </summary>
    public void RequestFeedingItemList(int page, int count)
    {
        m_bHasItem = false;
        List<uint> tempItemIDList = new List<uint>();
        if (m_eCurFeedType == FeedType.Exp)
        {
            tempItemIDList = PetData.GetFeedExpItemList(page, count);
        }
        else if (m_eCurFeedType == FeedType.Endurance)
        {
            tempItemIDList = PetData.GetFeedEnduranceItemList(page, count);
        }

        // Run as a coroutine because the list may not be initialised yet; ShowFeedingList waits
        // for m_bListInit.
        StartCoroutine(ShowFeedingList(page, tempItemIDList.Count, tempItemIDList));
    }

    public void SetHasItem()
    {
        m_bHasItem = true;
    }

    /// <summary>
    /// Refuses the pick, with a tip, when the pet is already at max level (Exp) or full endurance
    /// (Endurance); with no pet there is no check. Picking a different id resets the count to 1,
    /// while re-picking the same id keeps the count. The count dialog then opens and the slot is
    /// redrawn.
    /// </summary>
    public void RequestChooseItem(uint itemID)
    {
        string tempTips = string.Empty;
        bool tempSendMsg = true;
        if (m_PetInfo != null)
        {
            if (m_eCurFeedType == FeedType.Exp)
            {
                if (m_PetInfo.m_nPetLevel >= m_PetInfo.m_nPetMaxLevel)
                {
                    tempSendMsg = false;
                    tempTips = SystemTips.GetTipsContent("Pet_Feeding_MaxExp");
                    TipsBoxMgr.ShowOKTipsBox(tempTips);
                }
            }
            else if (m_eCurFeedType == FeedType.Endurance)
            {
                if (m_PetInfo.m_nPetCurEndurance >= m_PetInfo.m_nPetMaxEndurance)
                {
                    tempSendMsg = false;
                    tempTips = SystemTips.GetTipsContent("Pet_Feeding_MaxEndurance");
                    TipsBoxMgr.ShowOKTipsBox(tempTips);
                }
            }
        }

        if(tempSendMsg && itemID != 0)
        {
            if (m_nCurChooseItemID != itemID)
            {
                m_nCurChooseItemID = itemID;
                m_nCurChooseItemCount = 1;
                m_LabelCurItemCount.text = "x" + m_nCurChooseItemCount.ToString();
            }
            RequestInputNum(itemID);
            ShowFeedingItem();
        }
    }

    private void Start()
    {
        // Registers the server's feeding reply so that it reaches OnGetFeedingRes.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestFeedingRes, new NetMsgProcessor(OnGetFeedingRes));
    }

    /// <summary>
    /// Ends the level-up effect once its longest particle duration has passed. It hides the effect
    /// and the blocker and only then shows the success tip, which OnGetFeedingRes holds back when
    /// the pet levels up.
    /// </summary>
    private void Update()
    {
        if (m_bPlayLevUpEffect)
        {
            m_nEffectPassTime += Time.deltaTime;
            if (m_nEffectPassTime >= m_nEffectDuration)
            {
                if (m_GoPetLevelUpEffect != null)
                {
                    m_GoPetLevelUpEffect.SetActive(false);
                }

                if(m_GoEffectBlocking != null)
                {
                    m_GoEffectBlocking.SetActive(false);
                }

                m_bPlayLevUpEffect = false;
                m_nEffectPassTime = 0;

                string tempTips = SystemTips.GetTipsContent("Pet_FeedingRes_0");
                TipsBoxMgr.ShowOKTipsBox(tempTips);
            }
        }
    }

    /// <summary>
    /// The tip key is built from the error code; for example, code 3 looks up "Pet_FeedingRes_3".
    /// On success the pet info and label are updated only when the reply is for the pet on show,
    /// but the list refresh and the clearing of the selection happen on every success. On failure
    /// only the tip is shown and the selection is kept.
    /// </summary>
    private void OnGetFeedingRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestFeedingRes tempInfo = (GameMsg_S2C_RequestFeedingRes)msg;
        string tempTips = SystemTips.GetTipsContent("Pet_FeedingRes_" + tempInfo.m_nErrorType);
        if (tempInfo.m_nErrorType == 0)
        {
            if (m_PetInfo != null && m_PetInfo.m_nPetID == tempInfo.m_nFeedPetID)
            {
                // The level has to be compared before m_PetInfo is overwritten below; after that
                // the old level is lost.
                if (m_PetInfo.m_nPetLevel < tempInfo.m_NewPetInfo.m_nPetLevel)
                {
                    PlayLecelUpEffect();
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(tempTips);
                }

                m_PetInfo = tempInfo.m_NewPetInfo;
                if (m_eCurFeedType == FeedType.Exp)
                {
                    m_LabelPetLevel.text = SystemTips.GetTipsContent("Pet_CurLevel", new string[]
                        {
                            string.Empty,
                            m_PetInfo.m_nPetLevel.ToString()
                        });
                }
                else if (m_eCurFeedType == FeedType.Endurance)
                {
                    m_LabelPetLevel.text = SystemTips.GetTipsContent("Pet_Endurance", new string[]
                        {
                            string.Empty,
                            m_PetInfo.m_nPetCurEndurance.ToString()
                        });
                }
            }
            m_FeedingList.RefreshCurrent();
            RequestClearItem();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(tempTips);
            return;
        }
    }

    #region ShowPet

    /// <summary>
    /// Shows loading, then tears down any earlier model and camera by stepping through DestroyPet
    /// one frame per step. It builds a new model from a copy of m_PetInfo, moves it to x = -10000
    /// and renders it through a UI camera framed by the two corner transforms. The scrutinize
    /// control is wired to that camera key.
    /// </summary>
    private IEnumerator ShowPet()
    {
        LoadingControl.ShowLoading(true);
        IEnumerator itor = null;
        if (m_PetModel != null)
        {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;

            Pet tempPet = m_PetModel;
            m_PetModel = null;
            itor = tempPet.DestroyPet();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // Copied from m_PetInfo as it is when the coroutine reaches this point, after any earlier
        // model has been destroyed.
        PlayerPet tempPP = PlayerPet.CopyFrom(m_PetInfo);
        PlayerBase tempMainPlayer = CommonLogicData.MainPlayer;
        if (tempMainPlayer != null)
        {
            m_PetModel = Pet.CreatePetLogic(tempPP, tempMainPlayer.RoleAttr.RoleID,false);
            itor = m_PetModel.CreatePetPhysics(true, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            Vector3 tempPos = m_PetModel.transform.position;
            tempPos.x = -10000;
            m_PetModel.transform.position = tempPos;
            m_nPetCameraKey = m_PetModel.CreateUIPetCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera, new CameraLevel(CameraLevel.Default), GameLayer.Pet);
            m_PetScrutinizeControl.InitControl(m_PetModel, m_nPetCameraKey);
        }
        else
        {
            Debug.LogError("Pet_FeedingWnd ShowPet, NewPlayer can not be null.");
        }
        // Loading is hidden only when the coroutine runs to the end; HidePet hides it as well when
        // it stops the coroutine part-way.
        LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// Clears the model reference before StopAllCoroutines, which also stops ShowPet and any
    /// pending ShowFeedingList. Destruction is handed to MainCoroutine so it goes on running
    /// outside this component. Nothing happens when no model exists.
    /// </summary>
    private void HidePet()
    {
        if (m_PetModel != null)
        {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;

            Pet tempPet = m_PetModel;
            m_PetModel = null;
            StopAllCoroutines();
            LoadingControl.ShowLoading(false);
            MainCoroutine.mainCoroutine.StartCoroutine(tempPet.DestroyPet());
        }
    }

    /// <summary>
    /// Callback from the pet list. It shows the new pet or the choose prompt, and clears the
    /// selection when the new pet is already at max level or full endurance for the current mode.
    /// The preview is then recomputed: with a count of 0 it shows the bare stat, otherwise it
    /// re-runs RequestUseItem because the experience gained depends on the pet's attribute.
    /// </summary>
    private void RequestChangePet(PetBaseInfo petInfo)
    {
        m_PetInfo = petInfo;
        if (m_PetInfo != null)
        {
            m_GoChoosePetTips.SetActive(false);
            StopCoroutine("ShowPet");
            StartCoroutine("ShowPet");
            m_LabelPetName.text = m_PetInfo.m_strPetNickname;
            if (m_eCurFeedType == FeedType.Exp)
            {
                m_LabelPetLevel.text = SystemTips.GetTipsContent("Pet_CurLevel", new string[]
                    {
                        string.Empty,
                        m_PetInfo.m_nPetLevel.ToString()
                    });

                if (m_PetInfo.m_nPetLevel >= m_PetInfo.m_nPetMaxLevel)
                {
                    RequestClearItem();
                }
            }
            else if (m_eCurFeedType == FeedType.Endurance)
            {
                m_LabelPetLevel.text = SystemTips.GetTipsContent("Pet_Endurance", new string[]
                    {
                        string.Empty,
                        m_PetInfo.m_nPetCurEndurance.ToString()
                    });

                if (m_PetInfo.m_nPetCurEndurance >= m_PetInfo.m_nPetMaxEndurance)
                {
                    RequestClearItem();
                }
            }
            
        }
        else
        {
            m_GoChoosePetTips.SetActive(true);
            HidePet();
            m_LabelPetName.text = SystemTips.GetTipsContent("Pet_InfoList_ChoosePet");
            m_LabelPetLevel.text = string.Empty;
        }

        if (m_nCurChooseItemCount == 0)
        {
            if (m_eCurFeedType == FeedType.Exp)
            {
                ShowExpIncreasement(0);
            }
            else if (m_eCurFeedType == FeedType.Endurance)
            {
                ShowEnduranceIncreasement(0);
            }
        }
        else
        {
            RequestUseItem(m_nCurChooseItemCount);
        }
    }
    #endregion

    /// <summary>
    /// Waits until the list is initialised, fills the unit, records the one-based page, computes
    /// the page count and sets the tip for the mode and for whether any item exists.
    /// </summary>
    private IEnumerator ShowFeedingList(int page, int totle, List<uint> itemList)
    {
        while (!m_bListInit)
        {
            yield return null;
        }

        m_PetFeedUnit.InitFeedList(page, totle, itemList);
        m_nCurPage = page + 1;

        int tempTotalCount = totle;
        int tempPageCount = m_PetFeedUnit.FeedingCount;
        // Ceiling division: for example, 5 ids at 2 per page gives 5 / 2 + 1 = 3 pages, and 4 ids
        // gives 2.
        int tempTotalPage = tempTotalCount % tempPageCount == 0 ? tempTotalCount / tempPageCount : tempTotalCount / tempPageCount + 1;
        m_nTotlePage = tempTotalPage;
        // Only the label is raised to 1, so an empty list reads "1/1" while m_nTotlePage stays 0.
        if (tempTotalPage == 0)
        {
            tempTotalPage++;
        }
        m_LabelPage.text = (page + 1).ToString() + "/" + tempTotalPage.ToString();

        if (m_eCurFeedType == FeedType.Exp)
        {
            if (m_bHasItem)
            {
                m_LabelChooseItemTips.text = SystemTips.GetTipsContent("Pet_Feeding_ChooseExp");
            }
            else
            {
                m_LabelChooseItemTips.text = SystemTips.GetTipsContent("Pet_Feeding_NoExpItem");
            }
        }
        else if (m_eCurFeedType == FeedType.Endurance)
        {
            if (m_bHasItem)
            {
                m_LabelChooseItemTips.text = SystemTips.GetTipsContent("Pet_Feeding_ChooseEndurance");
            }
            else
            {
                m_LabelChooseItemTips.text = SystemTips.GetTipsContent("Pet_Feeding_NoEnduranceItem");
            }
        }
    }

    #region ShowFeedingItem
    /// <summary>
    /// Shows the chosen item with its count, cast to ushort, in the slot; with no selection it
    /// shows the default sprite.
    /// </summary>
    private void ShowFeedingItem()
    {
        if (m_nCurChooseItemID != 0)
        {
            m_ItemChoosed.gameObject.SetActive(true);
            m_SpriteDefault.gameObject.SetActive(false);
            m_ItemChoosed.InitGlobItem(m_nCurChooseItemID, (ushort)m_nCurChooseItemCount, 0);
        }
        else
        {
            m_SpriteDefault.gameObject.SetActive(true);
            m_ItemChoosed.gameObject.SetActive(false);
        }
    }

    #endregion

    #region RequestInputNum
    /// <summary>
    /// Opens the count dialog only when the item template exists and the player owns more than zero
    /// across the inventory. The owned count is the dialog's upper bound, the current count its
    /// start value, and RequestUseItem is called with the chosen number.
    /// </summary>
    private void RequestInputNum(uint itemID)
    {
        if (itemID != 0)
        {
            CItemInfo tempItemTemplate = ItemDataMgr.GetByID(itemID);
            if (tempItemTemplate != null)
            {
                uint tempHasCount = 0;
                PlayerBase tempMainPlayer = CommonLogicData.MainPlayer;
                if (tempMainPlayer != null && tempMainPlayer.RoleItem != null)
                {
                    tempHasCount = (uint)tempMainPlayer.RoleItem.GetAllItemTotalCount(itemID);
                }

                if (tempHasCount != 0)
                {
                    string tempTips = SystemTips.GetTipsContent("Pet_InputNum_ItemTips", new string[]
                        {
                            string.Empty,
                            tempHasCount.ToString(),
                            tempItemTemplate.m_strName
                        });
                    m_PetInputNumControl.gameObject.SetActive(true);
                    m_PetInputNumControl.InitInputNum(tempTips, (int)tempHasCount, m_nCurChooseItemCount, RequestUseItem);
                    m_PetInputNumControl.SetDefaultNum(0);
                }
            }
        }
    }
    #endregion

    #region RequestUseItem
    /// <summary>
    /// Stores the count and enables feeding only when the count is above 0 and a pet is chosen,
    /// then computes the preview gain for the mode.
    /// </summary>
    private void RequestUseItem(int count)
    {
        if (m_nCurChooseItemID != 0)
        {
            m_LabelCurItemCount.text = "x" + count.ToString();
            m_nCurChooseItemCount = count;
            if (m_nCurChooseItemCount > 0 && m_PetInfo != null)
            {
                m_BtnFeeding.isEnabled = true;
            }
            else
            {
                m_BtnFeeding.isEnabled = false;
            }

            if (m_eCurFeedType == FeedType.Exp)
            {
                uint tempExp = 0;
                int tempExpVal = 0;
                CItemInfo tempItemTemplate = ItemDataMgr.GetByID(m_nCurChooseItemID);
                if (tempItemTemplate != null)
                {
                    // Only the first gene entry is read, because of the break below.
                    foreach (DictionaryEntry item in tempItemTemplate.m_aGeneMap)
                    {
                        GeneInfo tempInfo = (GeneInfo)item.Value;
                        string tempStr = tempInfo.m_strParam;
                        byte tempValue = 0;
                        if (!string.IsNullOrEmpty(tempStr))
                        {
                            try
                            {
                                // The parameter is parsed as a byte. A non-number, or a value
                                // above 255, is logged and leaves tempValue at 0, which is then
                                // compared with the pet's attribute.
                                tempValue = System.Convert.ToByte(tempStr);
                            }
                            catch (System.FormatException e)
                            {
                                Debug.LogWarning("Pleas input number! " + e.ToString());
                            }
                            catch (System.Exception e)
                            {
                                Debug.LogWarning(e.ToString());
                            }
                        }

                        // A matching attribute uses m_nParam2 per item, otherwise m_nParam1. For
                        // example, m_nParam1 10, m_nParam2 15, a matching pet and a count of 3
                        // give a preview of 45 experience.
                        if (m_PetInfo != null && m_PetInfo.m_nPetAttribute == tempValue)
                        {
                            tempExpVal = tempInfo.m_nParam2;
                        }
                        else
                        {
                            tempExpVal = tempInfo.m_nParam1;
                        }
                        break;
                    }
                }

                // With no template, or an empty gene map, tempExpVal stays 0 and the preview shows
                // no gain.
                tempExp = (uint)(tempExpVal * count);
                ShowExpIncreasement(tempExp);
            }
            else if (m_eCurFeedType == FeedType.Endurance)
            {
                ushort tempEndurance = 0;
                int tempEndVal = 0;
                CItemInfo tempItemTemplate = ItemDataMgr.GetByID(m_nCurChooseItemID);
                if (tempItemTemplate != null)
                {
                    // Endurance takes m_nParam1 of the first gene entry, with no attribute check,
                    // multiplied by the count into a ushort.
                    foreach (DictionaryEntry item in tempItemTemplate.m_aGeneMap)
                    {
                        GeneInfo tempInfo = (GeneInfo)item.Value;
                        tempEndVal = tempInfo.m_nParam1;
                        break;
                    }
                }

                tempEndurance = (ushort)(tempEndVal * count);
                ShowEnduranceIncreasement(tempEndurance);
            }
        }
    }
    #endregion

    /// <summary>
    /// Resets the selection, tip, slot, count label and feed button, then redraws the preview with
    /// zero gain. The mode has to be set before this is called.
    /// </summary>
    private void RequestClearItem()
    {
        if (m_eCurFeedType == FeedType.Exp)
        {
            m_LabelChooseItemTips.text = SystemTips.GetTipsContent("Pet_Feeding_ChooseExp");
        }
        else if (m_eCurFeedType == FeedType.Endurance)
        {
            m_LabelChooseItemTips.text = SystemTips.GetTipsContent("Pet_Feeding_ChooseEndurance");
        }

        m_SpriteDefault.gameObject.SetActive(true);
        m_ItemChoosed.gameObject.SetActive(false);
        m_nCurChooseItemID = 0;
        m_nCurChooseItemCount = 0;
        m_LabelCurItemCount.text = string.Empty;
        m_BtnFeeding.isEnabled = false;
        if (m_eCurFeedType == FeedType.Exp)
        {
            ShowExpIncreasement(0);
        }
        else if (m_eCurFeedType == FeedType.Endurance)
        {
            ShowEnduranceIncreasement(0);
        }
    }

    #region ShowExpIncreasement
    /// <summary>
    /// Draws the experience bar for the current experience plus the previewed gain. At max level
    /// the maximum is set to the sum, so the bar is full. For the bar the sum is clamped to the
    /// maximum, but the label uses the unclamped sum: with 30 current, 50 added and a maximum of
    /// 60, the bar is full and the label reads 80 of 60.
    /// </summary>
    private void ShowExpIncreasement(uint exp)
    {
        if (m_PetInfo != null)
        {
            bool tempIsIncreasement = false;
            if (exp != 0)
            {
                tempIsIncreasement = true;
            }
            uint tempCurExp = exp + m_PetInfo.m_nPetCurExp;
            uint tempMaxExp = 0;
            if (m_PetInfo.m_nPetLevel >= m_PetInfo.m_nPetMaxLevel)
            {
                tempMaxExp = tempCurExp;
            }
            else
            {
                tempMaxExp = m_PetInfo.m_nPetMaxExpCurLevel;
            }
            
            float tempLength = 0;
            if (tempCurExp == 0)
            {
                m_SpriteBar.gameObject.SetActive(false);
            }
            else
            {
                if (tempCurExp >= tempMaxExp)
                {
                    tempCurExp = tempMaxExp;
                }
                if (tempMaxExp != 0)
                {
                    tempLength = (float)tempCurExp / (float)tempMaxExp * m_nMaxBarLength;
                    m_SpriteBar.gameObject.SetActive(true);
                    // Only the x scale carries the length; y is fixed at 16.
                    m_SpriteBar.transform.localScale = new Vector3(tempLength, 16, 1);
                }
                else
                {
                    m_SpriteBar.gameObject.SetActive(false);
                    Debug.LogError("Max Exp can not be 0");
                }
            }

            // Recomputed because tempCurExp was clamped above. At max level the label shows the
            // level's maximum, otherwise the uncapped sum.
            if (m_PetInfo.m_nPetLevel >= m_PetInfo.m_nPetMaxLevel)
            {
                tempCurExp = m_PetInfo.m_nPetMaxExpCurLevel;
            }
            else
            {
                tempCurExp = exp + m_PetInfo.m_nPetCurExp;
            }

            // A nonzero gain selects the "Eat" text format; a zero gain selects the plain one.
            if (tempIsIncreasement)
            {
                m_LabelBar.text = SystemTips.GetTipsContent("Pet_FeedingExp_Eat", new string[]
                    {
                        string.Empty,
                        tempCurExp.ToString(),
                        m_PetInfo.m_nPetMaxExpCurLevel.ToString()
                    });
            }
            else
            {
                m_LabelBar.text = SystemTips.GetTipsContent("Pet_FeedingExp", new string[]
                    {
                        string.Empty,
                        tempCurExp.ToString(),
                        m_PetInfo.m_nPetMaxExpCurLevel.ToString()
                    });
            }
        }
        else
        {
            m_SpriteBar.gameObject.SetActive(false);
            m_LabelBar.text = string.Empty;
        }
    }
    #endregion

    /// <summary>
    /// Endurance version of the preview. The sum is clamped to the maximum for the bar and for the
    /// "after" value. With 40 current, 30 added and a maximum of 50, the label is given 40/50
    /// before and 50/50 after, and the bar is full.
    /// </summary>
    private void ShowEnduranceIncreasement(ushort endurance)
    {
        if (m_PetInfo != null)
        {
            bool tempIsIncreasement = false;
            if (endurance != 0)
            {
                tempIsIncreasement = true;
            }
            ushort tempCurExp = (ushort)(endurance + m_PetInfo.m_nPetCurEndurance);
            ushort tempMaxExp = m_PetInfo.m_nPetMaxEndurance;
            float tempLength = 0;
            if (tempCurExp == 0)
            {
                m_SpriteBar.gameObject.SetActive(false);
            }
            else
            {
                if (tempCurExp >= tempMaxExp)
                {
                    tempCurExp = tempMaxExp;
                }
                if (tempMaxExp != 0)
                {
                    tempLength = (float)tempCurExp / (float)tempMaxExp * m_nMaxBarLength;
                    m_SpriteBar.gameObject.SetActive(true);
                    m_SpriteBar.transform.localScale = new Vector3(tempLength, 16, 1);
                }
                else
                {
                    m_SpriteBar.gameObject.SetActive(false);
                    Debug.LogError("Max Endurance can not be 0");
                }
            }
            
            ushort tempOldEnd = m_PetInfo.m_nPetCurEndurance;
            
            if (tempIsIncreasement)
            {
                m_LabelBar.text = SystemTips.GetTipsContent("Pet_FeedingEndurance", new string[]
                    {
                        string.Empty,
                        tempOldEnd.ToString(),
                        tempMaxExp.ToString(),
                        tempCurExp.ToString(),
                        tempMaxExp.ToString()
                    });
            }
            else
            {
                // With no gain the label shows just current/max, with no format lookup.
                m_LabelBar.text = tempOldEnd.ToString() + "/" + tempMaxExp.ToString();
            }
        }
        else
        {
            m_SpriteBar.gameObject.SetActive(false);
            m_LabelBar.text = string.Empty;
        }
    }

    #region UIFunction
    /// <summary>
    /// Reacts only to becoming checked. The mode is set first so that RequestClearItem shows Exp
    /// text and the Exp preview. Then the list is rebuilt with 2 items per page and marked ready,
    /// which releases any waiting ShowFeedingList.
    /// </summary>
    private void OnCheckExp(bool ischeck)
    {
        if (ischeck)
        {
            m_eCurFeedType = FeedType.Exp;
            RequestClearItem();
            if (m_PetInfo != null)
            {
                m_LabelPetLevel.text = SystemTips.GetTipsContent("Pet_CurLevel", new string[]
                    {
                        string.Empty,
                        m_PetInfo.m_nPetLevel.ToString()
                    });

            }
            else
            {
                m_LabelPetLevel.text = string.Empty;
            }
            m_nPageCount = 2;
            m_FeedingList.ReinitList(m_nPageCount);
            m_bListInit = true;
        }
    }

    /// <summary>
    /// Endurance counterpart of OnCheckExp: it shows current endurance in the level label and
    /// rebuilds the list for endurance items.
    /// </summary>
    private void OnCheckEndurance(bool ischeck)
    {
        if (ischeck)
        {
            m_eCurFeedType = FeedType.Endurance;
            RequestClearItem();
            if (m_PetInfo != null)
            {
                m_LabelPetLevel.text = SystemTips.GetTipsContent("Pet_Endurance", new string[]
                    {
                        string.Empty,
                        m_PetInfo.m_nPetCurEndurance.ToString()
                    });

            }
            else
            {
                m_LabelPetLevel.text = string.Empty;
            }
            m_nPageCount = 2;
            m_FeedingList.ReinitList(m_nPageCount);
            m_bListInit = true;
        }
    }

    /// <summary>
    /// Hides this window and, when the current scene has a PetScene, tells it to close this window
    /// too.
    /// </summary>
    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);

        // 关闭选宠物界面
        if(CSceneBehaviour.Current != null)
        {
            PetScene tempScene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
            if(tempScene != null)
            {
                tempScene.CloseUIWnd(UIID);
            }
        }
    }

    /// <summary>
    /// Opens the pet list with the current pet id, or 0 when none is chosen; the choice comes back
    /// through RequestChangePet.
    /// </summary>
    private void OnClickChoosePetBtn()
    {
        m_PetListControl.gameObject.SetActive(true);
        uint tempPetID = 0;
        if (m_PetInfo != null)
        {
            tempPetID = m_PetInfo.m_nPetID;
        }
        m_PetListControl.InitPetInfoList(RequestChangePet, tempPetID);
    }

    /// <summary>
    /// Reopens the count dialog for the selected item.
    /// </summary>
    private void OnClickChoosedItem()
    {
        if (m_nCurChooseItemID != 0)
        {
            RequestInputNum(m_nCurChooseItemID);
        }
    }

    /// <summary>
    /// Refuses on the first page. It slides the unit 200 units right over 0.2 seconds, and when the
    /// tween ends ShowPreviousPage moves the grid.
    /// </summary>
    private void OnClickLeftBtn()
    {
        if (m_nCurPage != 1 && m_PetFeedUnit != null)
        {
            m_TweenPos = TweenPosition.Begin(m_PetFeedUnit.gameObject, 0.2f,new Vector3(200, 0, 0));
            m_TweenPos.onFinished = ShowPreviousPage;
        }
    }

    /// <summary>
    /// Mirrors the left button: it stops on the last page and slides 200 units left before
    /// ShowNextPage.
    /// </summary>
    private void OnClickRightBtn()
    {
        if (m_nCurPage != m_nTotlePage && m_PetFeedUnit != null)
        {
            m_TweenPos = TweenPosition.Begin(m_PetFeedUnit.gameObject, 0.2f, new Vector3(-200, 0, 0));
            m_TweenPos.onFinished = ShowNextPage;
        }
    }

    /// <summary>
    /// Sends the displayed pet with the selected id and count; the result comes back to
    /// OnGetFeedingRes.
    /// </summary>
    private void OnClickFeedingBtn()
    {
        if (m_PetInfo != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestFeeding()
                {
                    m_nFeedPetID = m_PetInfo.m_nPetID,
                    m_nFeedItemID = m_nCurChooseItemID,
                    m_nFeedItemCount = m_nCurChooseItemCount
                });
        }
    }
    #endregion

    /// <summary>
    /// Moves the overlapped grid back one page, then releases its press state.
    /// </summary>
    private void ShowPreviousPage(UITweener tween)
    {
        m_OverlappedGrid.DragPrevious();
        m_OverlappedGrid.Press(false);
    }

    /// <summary>
    /// Moves the overlapped grid forward one page, then releases its press state.
    /// </summary>
    private void ShowNextPage(UITweener tween)
    {
        m_OverlappedGrid.DragNext();
        m_OverlappedGrid.Press(false);
    }

    /// <summary>
    /// Takes the longest particle duration under the effect object as the effect's length, then
    /// hides the effect and the blocker. Because of Mathf.Max, the value can only grow across
    /// repeated shows.
    /// </summary>
    private void InitLevelUpEffect()
    {
        if (m_GoPetLevelUpEffect != null)
        {
            float tempTime = 0;
            ParticleSystem[] tempParticleSystems = m_GoPetLevelUpEffect.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < tempParticleSystems.Length; i++)
            {
                tempTime = tempParticleSystems[i].duration;
                m_nEffectDuration = Mathf.Max(m_nEffectDuration, tempTime);
            }
            m_GoPetLevelUpEffect.SetActive(false);
        }

        if(m_GoEffectBlocking != null)
        {
            m_GoEffectBlocking.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the effect and the blocker and restarts the timer; Update hides both and shows the
    /// success tip when the duration has passed.
    /// </summary>
    private void PlayLecelUpEffect()
    {
        if (m_GoPetLevelUpEffect != null)
        {
            m_GoPetLevelUpEffect.SetActive(true);
        }

        if(m_GoEffectBlocking != null)
        {
            m_GoEffectBlocking.SetActive(true);
        }

        m_bPlayLevUpEffect = true;
        m_nEffectPassTime = 0;
        
    }
}
