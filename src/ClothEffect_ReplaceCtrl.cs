/*
 * Drives a panel where the player picks one piece of clothing and one seal item, previews the
 * resulting effect on a partial character model, and asks the server to put the seal's effect on
 * that clothing. Show and Hide open and close the panel, and OnChooseItem receives picks from the
 * picker control, which m_CurPickType tells whether a cloth or a seal is being chosen. Each change
 * of choice reruns RefreshItem, which updates buttons, hints and icons, loads the preview, then
 * slides the panels in or out through a chain of iTween callbacks. The two chosen item types,
 * where 0 means nothing chosen, are the state all of these share. OnClickReplace confirms and
 * RequestReplace sends the request, OnReplaceResult and OnReplaceFail handle the server's answers,
 * and the new-guide helpers place an arrow during the guided step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Logic.NewGuide;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

/// <summary>
/// Cloth effect replace control.
/// </summary>
public class ClothEffect_ReplaceCtrl : NetMonoBehaviour, IClothEffectPickItemListener
{
    /// <summary>
    /// The m_ cloth effect ctrl.
    /// </summary>
    [SerializeField]
    UIClothEffect_Ctrl m_ClothEffectCtrl;

    /// <summary>
    /// The m_ pick ctrl.
    /// </summary>
    [SerializeField]
    ClothEffect_PickCtrl m_PickCtrl;

    /// <summary>
    /// The m_ preview ctrl.
    /// </summary>
    [SerializeField]
    ClothEffect_PreviewCtrl m_PreviewCtrl;

    /// <summary>
    /// The m_ item cloth.
    /// </summary>
    [SerializeField]
    ClothEffect_PickBtn m_ItemCloth;

    /// <summary>
    /// The m_ item seal.
    /// </summary>
    [SerializeField]
    ClothEffect_PickBtn m_ItemSeal;

    /// <summary>
    /// The m_ item pre seal.
    /// </summary>
    [SerializeField]
    ClothEffect_PickBtn m_ItemPreSeal;

    /// <summary>
    /// The m_ main UI tween.
    /// </summary>
    [SerializeField]
    UIiTweenParm m_MainUITween;

    /// <summary>
    /// The m_ preview tween.
    /// </summary>
    [SerializeField]
    UIiTweenParm m_PreviewTween;

    /// <summary>
    /// The m_ btn seal.
    /// </summary>
    [SerializeField]
    UIImageButton m_BtnSeal;

    /// <summary>
    /// The m_ btn replace.
    /// </summary>
    [SerializeField]
    UIImageButton m_BtnReplace;

    /// <summary>
    /// The m_ label replace.
    /// </summary>
    [SerializeField]
    UILabel m_LabelReplace;

    /// <summary>
    /// The m_ pre seal.
    /// </summary>
    [SerializeField]
    GameObject m_PreSeal;

    /// <summary>
    /// The m_ guide cloth.
    /// </summary>
    [SerializeField]
    GameObject m_GuideCloth;

    /// <summary>
    /// The m_ guide seal.
    /// </summary>
    [SerializeField]
    GameObject m_GuideSeal;

    /// <summary>
    /// The m_ guide replace.
    /// </summary>
    [SerializeField]
    GameObject m_GuideReplace;
    /// <summary>
    /// The m_ btn help.
    /// </summary>
    [SerializeField]
    UIImageButton m_BtnHelp;

    /// <summary>
    /// The m_ new guide dock cloth.
    /// </summary>
    [SerializeField]
    Transform m_NewGuideDockCloth;

    /// <summary>
    /// The m_ new guide dock seal.
    /// </summary>
    [SerializeField]
    Transform m_NewGuideDockSeal;

    /// <summary>
    /// The m_ new guide dock replace.
    /// </summary>
    [SerializeField]
    Transform m_NewGuideDockReplace;

    /// <summary>
    /// Dock for the guide arrow once the guide quest state reaches 4; the arrow then points at the
    /// close button.
    /// </summary>
    [SerializeField]
    Transform m_NewGuideDockClose;

    /// <summary>
    /// The m_ current pick type.
    /// </summary>
    PickType m_CurPickType;

    /// <summary>
    /// The m_ choose cloth item type.
    /// </summary>
    uint m_ChooseClothItemType;

    /// <summary>
    /// The m_ choose seal item type.
    /// </summary>
    uint m_ChooseSealItemType;

    /// <summary>
    /// The m_ part player.
    /// </summary>
    PartPlayer m_PartPlayer;

    /// <summary>
    /// Clothing position of the preview last loaded. RequestReplace uses it to pick the seal's
    /// effect id, and only RefreshItem sets it, when it actually loads a preview.
    /// </summary>
    LoveDance.Client.Common.ItemCloth_Type m_ShowClothType = ItemCloth_Type.ItemCloth_Type_Begin;

    /// <summary>
    /// The m_ current filter.
    /// </summary>
    ClothEffectFilter m_CurFilter;

    /// <summary>
    /// The m_ is show preview.
    /// </summary>
    bool m_IsShowPreview;

    /// <summary>
    /// Raises the choose item event.
    /// </summary>
    /// <param name="itemType">Item type.</param>
    public void OnChooseItem(uint itemType)
    {
        // m_CurPickType is set by OnClickClothItem or OnClickSealItem before the picker opens, and
        // decides whether itemType is a cloth or a seal. Picking the item already chosen leaves
        // needUpdate false, so nothing reloads, though the guide arrow is still placed again.
        bool needUpdate = false;
        // Click cloth.
        if (m_CurPickType == PickType.Cloth)
        {
            if (m_ChooseClothItemType != itemType)
            {
                needUpdate = true;
                // 选择新的衣服后，因为要替换，所以选择的印记需要失效。
                if (m_ChooseSealItemType != 0)
                {
                    // A seal chosen earlier must still fit the new cloth, and the checks below
                    // clear it when it doesn't. If the new cloth isn't found or isn't a
                    // CEquipItem, the seal is kept.
                    PlayerBase newPlayer = CommonLogicData.MainPlayer;
                    if (newPlayer != null)
                    {
                        CEquipItem equipItemBase = newPlayer.RoleItem.GetItemByType(itemType) as CEquipItem;
                        if (equipItemBase != null)
                        {
                            ClothEffectSealInfo sealInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ChooseSealItemType);
                            // Example: the cloth already carries a suit-5 effect at level 3. A
                            // suit-5 seal of level 2 or 3 is cleared, a level 4 one is kept, and a
                            // seal of any other suit is cleared. If either static record is
                            // missing, the seal is kept.
                            if (equipItemBase.m_EffectId != 0)
                            {
                                // 如果选择的衣服上面已经附有效果，那么还要继续判定。
                                ClothEffectInfo clothEffectStaticInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItemBase.m_EffectId);
                                if (clothEffectStaticInfo != null && sealInfo != null)
                                {
                                    // 如果是相同的特效，但是级别高，那么不对子；如果是不同的特效，也不对。
                                    if (clothEffectStaticInfo.m_SuitID == sealInfo.SuitID)
                                    {
                                        if (clothEffectStaticInfo.m_Level >= sealInfo.Level)
                                        {
                                            m_ChooseSealItemType = 0;
                                        }
                                    }
                                    else
                                    {
                                        m_ChooseSealItemType = 0;
                                    }
                                }
                            }
                            else
                            {
                                // With no effect on the cloth, the seal stays only if it has a
                                // nonzero effect id for the cloth's position. For example, a seal
                                // with no effect for the leg position is dropped when a
                                // leg-position cloth is chosen.
                                if (sealInfo == null)
                                {
                                    m_ChooseSealItemType = 0;
                                }
                                else
                                {
                                    if (sealInfo.GetEffectId((ItemCloth_Type)equipItemBase.GetClothPos()) == 0)
                                    {
                                        m_ChooseSealItemType = 0;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("ClothEffect_ReplaceCtrl OnChooseItem, NewPlayer can not be null.");
                    }
                }

                m_ChooseClothItemType = itemType;
            }

            // Choosing cloth 0 (nothing) also drops the seal, because a seal can't be held without
            // a cloth.
            if (m_ChooseClothItemType == 0)
            {
                m_ChooseSealItemType = 0;
            }
        }
        else // Click seal.
        {
            // Seals are taken as picked, with no compatibility check here. The picker's seed was
            // built by OnClickSealItem from the chosen cloth's position and current effect id.
            if (m_ChooseSealItemType != itemType)
            {
                m_ChooseSealItemType = itemType;
                needUpdate = true;
            }
        }

        if (needUpdate)
        {
            // The coroutine is started by name so that Hide can stop it by name. Any earlier run
            // still loading is stopped first, so only the latest choice is loaded.
            StopCoroutine("PrepareUI");
            StopCoroutine("RefreshItem");
            StartCoroutine("RefreshItem");
        }
        
        // Runs whether or not anything changed, so the arrow follows the guide's next step.
        ShowNewGuideArrow();
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init()
    {
        // The panel starts hidden until Show activates it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Show the specified item choose.
    /// </summary>
    /// <param name="itemId">Item choose.</param>
    public void Show(uint itemId)
    {
        // The caller may preselect a cloth, and 0 opens the panel with nothing chosen. The seal
        // choice isn't set here; it relies on Hide having cleared it.
        m_ChooseClothItemType = itemId;
        gameObject.SetActive(true);

        // Lets the guide message place the arrow again while the panel is open. Hide removes the
        // listener, so calls should come in Show/Hide pairs.
        AddEventListenser();

        ShowNewGuideArrow();

        // PrepareUI creates the preview model and resets the panel positions before the first
        // refresh. OnChooseItem stops it by name if a pick arrives first.
        StartCoroutine("PrepareUI");
    }

    /// <summary>
    /// Hide this instance.
    /// </summary>
    public void Hide()
    {
        // Resets everything Show and RefreshItem build up: the choices, icons, preview model,
        // running loads, preview flag, listener and arrow, so the next Show starts fresh.
        gameObject.SetActive(false);

        m_ChooseClothItemType = 0;
        m_ChooseSealItemType = 0;

        m_ItemCloth.DestroyItem();
        m_ItemSeal.DestroyItem();

        if (m_PartPlayer != null)
        {
            m_PartPlayer.DestroyPlayer();
        }

        // Both are stopped because PrepareUI runs RefreshItem inside itself rather than as its own
        // coroutine.
        StopCoroutine("RefreshItem");
        StopCoroutine("PrepareUI");

        m_IsShowPreview = false;

        RemveEventListener();

        HideNewGuideArrow();
    }

    /// <summary>
    /// Adds the event listenser.
    /// </summary>
    void AddEventListenser()
    {
        Messenger.AddListener("NewGuide_ShowGuideArrow_OnCloseClothEffectReplace", ShowNewGuideArrow);
    }

    /// <summary>
    /// Removes the event listener.
    /// </summary>
    void RemveEventListener()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_OnCloseClothEffectReplace", ShowNewGuideArrow);
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Both server replies are handled for the life of the object, not only while the panel is
        // shown.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplaceClothEffectResult, OnReplaceResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplaceClothEffectFail, OnReplaceFail);
    }

    /// <summary>
    /// Raises the replace result event.
    /// </summary>
    /// <param name="msg">Message.</param>
    void OnReplaceResult(GameMsgBase msg)
    {
        // The success window is filled from the current choice before that choice is cleared
        // below.
        ClothEffectSucWndParm parm = new ClothEffectSucWndParm();
        parm.m_SucType = ClothEffectSucType.Replace;
        parm.m_ItemType = m_ChooseClothItemType;

        ClothEffectSealInfo sealInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ChooseSealItemType);
        if (sealInfo != null)
        {
            CItemInfo clothInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(m_ChooseClothItemType);
            if (clothInfo != null)
            {
                // The effect id is the seal's effect for the cloth's position, read from static
                // item data rather than from the inventory.
                parm.m_EffectId = sealInfo.GetEffectId((ItemCloth_Type)clothInfo.GetClothPos());
            }
        }

        UIMgr.ShowUISync(UIFlag.UI_ClothEffectSuc, parm);

        // After success both choices reset to 0. The rerun RefreshItem then empties the icons and,
        // with no cloth, releases the preview and slides it away.
        m_ChooseClothItemType = 0;
        m_ChooseSealItemType = 0;

        StopCoroutine("PrepareUI");
        StopCoroutine("RefreshItem");
        StartCoroutine("RefreshItem");

        // During the guided step, a success reports UF_ClothEffectReplace. No listener is required to
        // receive it.
        if (InGuide())
        {
            Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_ClothEffectReplace, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    /// <summary>
    /// Raises the replace fail event.
    /// </summary>
    /// <param name="msg">Message.</param>
    void OnReplaceFail(GameMsgBase msg)
    {
        GameMsg_S2C_ReplaceClothEffectFail lockFail = msg as GameMsg_S2C_ReplaceClothEffectFail;
        if (lockFail != null)
        {
            // The message is a general failure tip followed by the tip keyed by the server's error
            // code; for example, code 7 looks up "ItemError_7".
            string tips = SystemTips.GetTipsContent("ClothEffect_ReplaceFail");
            tips += SystemTips.GetTipsContent("ItemError_" + lockFail.m_nError);

            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }

    /// <summary>
    /// Prepares the UI.
    /// </summary>
    /// <returns>The UI.</returns>
    IEnumerator PrepareUI()
    {
        // The preview model lives from here until Hide destroys it. RefreshItem only loads content
        // into it or releases that content.
        m_PartPlayer = PartPlayer.CreatePartPlayer();

        // Both panels snap to their "from" positions without a tween, matching m_IsShowPreview
        // being false, so the first preview slides in from a known place.
        m_MainUITween.transform.localPosition = m_MainUITween.from;
        m_PreviewTween.transform.localPosition = m_PreviewTween.from;

        m_IsShowPreview = false;

        // RefreshItem is stepped by hand, one frame per step, so it runs as part of this coroutine
        // and stopping "PrepareUI" stops it too.
        IEnumerator itor = RefreshItem();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Refreshs the item.
    /// </summary>
    /// <returns>The item.</returns>
    IEnumerator RefreshItem()
    {
        // Buttons and hints are set first, from the choice alone, before any loading wait.
        SetBtnState();

        SetGuideState();

        IEnumerator itor = null;

        bool showPlayer = false;
        PlayerBase newPlayer = CommonLogicData.MainPlayer;
        if (newPlayer != null)
        {
            // An unknown or 0 type gives no item; the cloth icon is then cleared and no preview is
            // shown.
            CItemBase chooseClothItemBase = newPlayer.RoleItem.GetItemByType(m_ChooseClothItemType);
            bool showPreview = (chooseClothItemBase != null);

            uint effectId = 0;

            m_ItemCloth.InitIcon(chooseClothItemBase == null ? null : chooseClothItemBase.ItemInfo);

            CItemInfo preSealItem = null;
            if (chooseClothItemBase != null)
            {
                CEquipItem equipItem = chooseClothItemBase as CEquipItem;
                if (equipItem != null)
                {
                    // The filter follows the cloth's position and is kept for the next time the
                    // cloth picker opens.
                    ClothEffectFilter filter = GetChooseFilter((ItemCloth_Type)equipItem.GetClothPos());
                    m_CurFilter = filter;
                    if (equipItem.m_EffectId != 0)
                    {
                        ClothEffectInfo curEffectInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
                        if (curEffectInfo != null)
                        {
                            // The pre-seal icon shows the item linked to the effect the cloth
                            // already has. It is hidden when the cloth has no effect or the effect
                            // has no record.
                            preSealItem = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(curEffectInfo.m_RelatedItemId);
                        }
                    }
                }
            }

            m_PreSeal.SetActive(preSealItem != null);
            m_ItemPreSeal.InitIcon(preSealItem);

            CItemBase chooseSealItemBase = newPlayer.RoleItem.GetItemByType(m_ChooseSealItemType);
            m_ItemSeal.InitIcon(chooseSealItemBase == null ? null : chooseSealItemBase.ItemInfo);

            ClothEffectSealInfo sealInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ChooseSealItemType);
            if (sealInfo != null && chooseClothItemBase != null)
            {
                // The effect to preview is the seal's effect for the cloth's position; 0 means the
                // seal has none there.
                effectId = sealInfo.GetEffectId((ItemCloth_Type)chooseClothItemBase.ItemInfo.GetClothPos());
            }

            if (showPreview && effectId != 0)
            {
                // The preview loads the cloth's model resource, named by its atlas plus ".clh",
                // with its color, position, the new effect and the player's gender. Each loading
                // step waits one frame.
                string partRes = chooseClothItemBase.ItemInfo.m_strAtlas + ".clh";
                itor = m_PartPlayer.Load(chooseClothItemBase.ItemInfo.m_ClothColor, partRes, (ItemCloth_Type)chooseClothItemBase.ItemInfo.GetClothPos(), effectId, newPlayer.RoleAttr.IsBoy);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                showPlayer = true;

                m_ShowClothType = (ItemCloth_Type)chooseClothItemBase.ItemInfo.GetClothPos();
            }
            else
            {
                // Without both a cloth and a usable effect, any earlier preview content is
                // released.
                m_PartPlayer.Release();
            }
        }
        else
        {
            Debug.LogError("ClothEffect_ReplaceCtrl RefreshItem, NewPlayer can not be null.");
        }

        // The help button shows only when no preview will be shown.
        m_BtnHelp.gameObject.SetActive(!showPlayer);

        if (showPlayer)
        {
            // The first time a preview appears, the tween chain starts: the preview panel slides
            // to "to", PreviewTweenEnd then slides the main UI, and TweenEnd shows the model. If
            // the preview is already shown, the model is simply shown again with its new content.
            if (!m_IsShowPreview)
            {
                OnTween("PreviewTweenEnd", m_PreviewTween.gameObject, m_PreviewTween.to);
                m_IsShowPreview = true;
            }
            else
            {
                m_PreviewCtrl.Show(m_ShowClothType, m_PartPlayer);
            }
        }
        else
        {
            // Leaving the preview reverses the chain: the main UI slides back to "from", then
            // TweenEnd, seeing the flag false, slides the preview panel back.
            if (m_IsShowPreview)
            {
                OnTween("TweenEnd", m_MainUITween.gameObject, m_MainUITween.from);
                m_IsShowPreview = false;
            }
        }
    }

    /// <summary>
    /// Raises the click cloth item event.
    /// </summary>
    void OnClickClothItem()
    {
        PlayerBase newPlayer = CommonLogicData.MainPlayer;
        if (newPlayer != null)
        {
            if (m_PickCtrl != null)
            {
                // The seed is built from the inventory. If its cloth list is empty, a yes/no box
                // offers the mall and passes 0, so ToMall opens the cloth category.
                IClothEffectSeed seed = new ClothEffectReplaceSeed(newPlayer.RoleItem);

                if (seed.GetClothList().Count > 0)
                {
                    m_CurPickType = PickType.Cloth;

                    // The guide's cloth type (index 1) is passed so the picker can use it during
                    // the guided step.
                    m_PickCtrl.Show(true, m_ChooseClothItemType, m_CurFilter, seed, this,
                        InGuide(), GetGuideItemType(1, CommonLogicData.MainPlayer.RoleAttr.IsBoy));
                }
                else
                {
                    string noneResTips = SystemTips.GetTipsContent("ClothEffect_ReplaceNoCloth");
                    string jumpTips = SystemTips.GetTipsContent("ClothEffect_ToMall");

                    TipsBoxMgr.ShowYesNoTipsBox(noneResTips, jumpTips,
                        new CallBKWithData(ToMall), 0, null, null);
                }
            }
        }
        else
        {
            Debug.LogError("ClothEffect_ReplaceCtrl OnClickClothItem, PlayerBase can not be null.");
        }
    }

    /// <summary>
    /// Raises the click seal item event.
    /// </summary>
    void OnClickSealItem()
    {
        // A seal can only be picked after a cloth, since the seal seed depends on the cloth.
        if (!HasChooseCloth())
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothEffect_ReplaceChooseClothTips"), null);

            return;
        }

        PlayerBase newPlayer = CommonLogicData.MainPlayer;
        if (newPlayer != null)
        {
            if (m_PickCtrl != null)
            {
                CEquipItem equipItem = newPlayer.RoleItem.GetItemByType(m_ChooseClothItemType) as CEquipItem;

                // If the chosen cloth isn't an equip item, the seed gets the begin position and
                // effect 0.
                ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Begin;
                uint preEffectId = 0;
                if (equipItem != null)
                {
                    clothType = (ItemCloth_Type)equipItem.GetClothPos();
                    preEffectId = equipItem.m_EffectId;
                }

                IClothEffectSeed seed = new ClothEfffectReplaceSealSeed(newPlayer.RoleItem, clothType, preEffectId);

                if (seed.GetSealList().Count > 0)
                {
                    m_CurPickType = PickType.Seal;

                    m_PickCtrl.Show(true, m_ChooseSealItemType, ClothEffectFilter.Seal, seed, this,
                        InGuide(), GetGuideItemType(2, CommonLogicData.MainPlayer.RoleAttr.IsBoy));
                }
                else
                {
                    string noneResTips = SystemTips.GetTipsContent("ClothEffect_ReplaceNoSeal");
                    string jumpTips = SystemTips.GetTipsContent("ClothEffect_ToMall");

                    // Passing 1 makes ToMall open the prop category.
                    TipsBoxMgr.ShowYesNoTipsBox(noneResTips, jumpTips, 
                                                new CallBKWithData(ToMall), 1, null, null);
                }
            }
        }
        else
        {
            Debug.LogError("ClothEffect_ReplaceCtrl OnClickSealItem, PlayerBase can not be null.");
        }
    }

    /// <summary>
    /// Raises the click replace event.
    /// </summary>
    void OnClickReplace()
    {
        string moodId = string.Empty;

        // Without a cloth the click does nothing; SetBtnState also keeps the button disabled in
        // that state.
        if (m_ChooseClothItemType == 0)
        {
            return;
        }

        if (m_ChooseSealItemType == 0)
        {
            moodId = "ClothEffect_ReplaceNoneSeal";
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(moodId), null);
            return;
        }

        PlayerBase newPlayer = CommonLogicData.MainPlayer;
        if (newPlayer == null)
        {
            Debug.LogError("ClothEffect_ReplaceCtrl OnClickReplace, PlayerBase can not be null.");
            return;
        }

        CItemBase itemBase = newPlayer.RoleItem.GetItemByType(m_ChooseClothItemType);
        if (itemBase != null)
        {
            CEquipItem equipItem = itemBase as CEquipItem;
            if (equipItem != null)
            {
                // The confirmation text depends on the cloth's current effect. No effect gives the
                // AddSeal text, an old level above the seal's gives LowLevel, and anything else
                // gives LargeLevel; for example, old level 3 with seal level 3 gives LargeLevel.
                if (equipItem.m_EffectId == 0)
                {
                    moodId = "ClothEffect_ReplaceAddSeal";
                }
                else
                {
                    ClothEffectInfo oldInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
                    ClothEffectSealInfo newInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ChooseSealItemType);

                    if (oldInfo != null && newInfo != null)
                    {
                        if (oldInfo.m_Level > newInfo.Level)
                        {
                            moodId = "ClothEffect_ReplaceLowLevel";
                        }
                        else
                        {
                            moodId = "ClothEffect_ReplaceLargeLevel";
                        }
                    }
                }

                // Only a yes answer sends the request.
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent(moodId), RequestReplace, null);
            }
        }
    }

    /// <summary>
    /// Raises the click close event.
    /// </summary>
    void OnClickClose()
    {
        // Hide runs first, so the state is cleared before control returns to the main UI.
        Hide();

        if (m_ClothEffectCtrl != null)
        {
            m_ClothEffectCtrl.BackToMainUI();
        }
    }

    /// <summary>
    /// Callback for the mall offer in the tips box, where o is the boxed int passed there. A value
    /// of 1 (from the seal picker) opens props and anything else opens the cloth category; the
    /// origin and init flags tell the mall which UI opened it.
    /// </summary>
    void ToMall(object o)
    {
        int num = (int)o;

        UIMallExData exData = new UIMallExData();

        if (num == 1)
        {
            exData.m_Category = MallUICategory.Prop;
        }
        else
        {
            exData.m_Category = MallUICategory.Cloth;
        }

        exData.m_FromUIFlag = UIFlag.UI_ClothEffect;

        exData.m_InitUIFlag = m_ClothEffectCtrl.InitFlag;
        
        UIMgr.ShowUISync(UIFlag.UI_Mall, exData);
    }

    /// <summary>
    /// Ins the guide.
    /// </summary>
    /// <returns><c>true</c>, if guide was ined, <c>false</c> otherwise.</returns>
    bool InGuide()
    {
        // The guided step counts only while the quest state is below 4 and the current step is the
        // replace step. At state 4, ShowNewGuideArrow points to the close button instead.
        if (NewGuideData.m_GuideQuestState < 4)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectReplace)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether this instance has choose cloth.
    /// </summary>
    /// <returns><c>true</c> if this instance has choose cloth; otherwise, <c>false</c>.</returns>
    bool HasChooseCloth()
    {
        return (m_ChooseClothItemType != 0);
    }

    /// <summary>
    /// Requests the replace.
    /// </summary>
    void RequestReplace()
    {
        PlayerBase newPlayer = CommonLogicData.MainPlayer;

        if (newPlayer != null)
        {
            GameMsg_C2S_ReplaceClothEffect msg = new GameMsg_C2S_ReplaceClothEffect();
            // The server identifies the cloth by its inventory column and slot, not by item type.
            msg.m_nClothColumn = newPlayer.RoleItem.GetItemColumn(m_ChooseClothItemType);
            msg.m_nClothSlot = newPlayer.RoleItem.GetItemSlot(m_ChooseClothItemType);

            ClothEffectSealInfo newInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ChooseSealItemType);
            if (newInfo != null)
            {
                // The effect id uses m_ShowClothType from the last loaded preview. If the seal
                // record is missing, the field is left as constructed.
                msg.m_nEffectId = newInfo.GetEffectId(m_ShowClothType);
            }

            NetworkMgr.SendMsg(msg);

            // Waiting lasts until either the result message or the failure message arrives.
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_ReplaceClothEffectResult, GameMsgType.MSG_S2C_ReplaceClothEffectFail);
        }
        else
        {
            Debug.LogError("ClothEffect_ReplaceCtrl RequestReplace, PlayerBase can not be null.");
        }
    }

    /// <summary>
    /// Gets the choose filter.
    /// </summary>
    /// <returns>The choose filter.</returns>
    ClothEffectFilter GetChooseFilter(ItemCloth_Type clothType)
    {
        // Maps the clothing position to a picker filter; any other position falls through to Hair.
        if (clothType == ItemCloth_Type.ItemCloth_Type_Body)
        {
            return ClothEffectFilter.Coat;
        }
        else if (clothType == ItemCloth_Type.ItemCloth_Type_Leg)
        {
            return ClothEffectFilter.Pant;
        }
        else if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
        {
            return ClothEffectFilter.Suit;
        }
        else if (clothType == ItemCloth_Type.ItemCloth_Type_Feet)
        {
            return ClothEffectFilter.Shoes;
        }

        return ClothEffectFilter.Hair;
    }

    /// <summary>
    /// Raises the preview tween end event.
    /// </summary>
    void PreviewTweenEnd()
    {
        // Runs when the preview panel finishes sliding. If the preview is still wanted, the main
        // UI slides to "to" and then calls TweenEnd; if the flag turned false in the meantime, the
        // chain stops here.
        if (m_IsShowPreview)
        {
            OnTween("TweenEnd", m_MainUITween.gameObject, m_MainUITween.to);
        }
    }

    /// <summary>
    /// Raises the tween end event.
    /// </summary>
    void TweenEnd()
    {
        // Called at the end of the main UI slide. It shows the model if the preview is wanted;
        // otherwise it slides the preview panel back to "from", and the PreviewTweenEnd that
        // follows then does nothing.
        if (m_IsShowPreview)
        {
            m_PreviewCtrl.Show(m_ShowClothType, m_PartPlayer);
        }
        else
        {
            OnTween("PreviewTweenEnd", m_PreviewTween.gameObject, m_PreviewTween.from);
        }
    }

    /// <summary>
    /// Raises the tween event.
    /// </summary>
    /// <param name="finishMethod">Finish method.</param>
    /// <param name="tweenGo">Tween go.</param>
    /// <param name="pos">Position.</param>
    void OnTween(string finishMethod, GameObject tweenGo, Vector3 pos)
    {
        // iTween moves the local position over 0.2 seconds with linear easing. When done, it calls
        // finishMethod by name on this object, which is how the tween chain continues.
        Hashtable tempHash = new Hashtable();

        tempHash.Add("position", pos);
        tempHash.Add("time", 0.2f);
        tempHash.Add("oncompletetarget", gameObject);
        tempHash.Add("oncomplete", finishMethod);
        tempHash.Add("islocal", true);
        tempHash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(tweenGo, tempHash);
    }

    /// <summary>
    /// Sets the replace button I.
    /// </summary>
    void SetBtnState()
    {
        bool chooseClothCondition = false;
        bool chooseSealCondition = false;

        // Replace needs both a cloth and a seal, while the seal button needs only a cloth. The
        // outline marks the label whenever replace is usable.
        if (m_ChooseClothItemType != 0 && m_ChooseSealItemType != 0)
        {
            chooseSealCondition = true;
        }

        if (m_ChooseClothItemType != 0)
        {
            chooseClothCondition = true;
        }
            
        if (m_BtnReplace != null)
        {
            m_BtnReplace.isEnabled = chooseSealCondition;
        }

        if (m_BtnSeal != null)
        {
            m_BtnSeal.isEnabled = chooseClothCondition;
        }

        if (m_LabelReplace != null)
        {
            m_LabelReplace.effectStyle = chooseSealCondition ? UILabel.Effect.Outline8 : UILabel.Effect.None;
        }
    }

    /// <summary>
    /// Sets the guide state.
    /// </summary>
    void SetGuideState()
    {
        bool clothEnable = false, sealEnable = false, replaceEnable = false;

        // Exactly one hint is active: cloth when no cloth is chosen, seal when a cloth is chosen
        // but no seal, and replace when both are chosen.
        if (m_ChooseClothItemType == 0)
        {
            clothEnable = true;
        }

        if (m_ChooseClothItemType != 0 && m_ChooseSealItemType == 0)
        {
            sealEnable = true;
        }

        if (m_ChooseClothItemType != 0 && m_ChooseSealItemType != 0)
        {
            replaceEnable = true;
        }

        if (m_GuideCloth != null)
        {
            m_GuideCloth.SetActive(clothEnable);
        }

        if (m_GuideSeal != null)
        {
            m_GuideSeal.SetActive(sealEnable);
        }

        if (m_GuideReplace != null)
        {
            m_GuideReplace.SetActive(replaceEnable);
        }
    }

    /// <summary>
    /// Places the arrow at the guide's next step. A cloth other than the guide's gets the cloth
    /// dock; the guide's cloth with a seal other than the guide's gets the seal dock; both matching
    /// and nonzero gets the replace dock. At quest state 4 in the same step, the arrow points left
    /// to right at the close button.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectReplace)
            {
                Transform dock = null;
                if (GetGuideItemType(1, CommonLogicData.MainPlayer.RoleAttr.IsBoy) != m_ChooseClothItemType)
                {
                    dock = m_NewGuideDockCloth;
                }

                if (GetGuideItemType(1, CommonLogicData.MainPlayer.RoleAttr.IsBoy) == m_ChooseClothItemType)
                {
                    if (m_ChooseSealItemType != GetGuideItemType(2, CommonLogicData.MainPlayer.RoleAttr.IsBoy))
                    {
                        dock = m_NewGuideDockSeal;
                    }
                    else if (m_ChooseSealItemType != 0 && m_ChooseClothItemType != 0)
                    {
                        dock = m_NewGuideDockReplace;
                    }
                }

                if (dock != null)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dock, GuideArrow.GuideArrowDir.T2B);
                }
            }
        }

        if (NewGuideData.m_GuideQuestState == 4)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectReplace)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDockClose, GuideArrow.GuideArrowDir.L2R);
            }
        }
    }

    /// <summary>
    /// Detaches the arrow only during the replace guide step.
    /// </summary>
    private void HideNewGuideArrow()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectReplace)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    /// <summary>
    /// m_GuideQuestParam2 is a '|'-separated list with two entries per index, the boy's first and
    /// then the girl's. Example "11|12|21|22": index 2 for a girl gives i = (2-1)*2+1 = 3, which is
    /// 22. A missing or non-numeric entry yields 0.
    /// </summary>
    private uint GetGuideItemType(int index, bool isBoy)
    {
        uint itemType = 0;
        string param = NewGuideData.m_GuideQuestParam2;
        string[] arr = param.Split(new char[] { '|' });
        int i = (index - 1) * 2;
        if (!isBoy)
        {
            i = i + 1;
        }

        if (i < arr.Length)
        {
            uint.TryParse(arr[i], out itemType);
        }

        return itemType;
    }
}
