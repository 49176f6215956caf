/*
 * Shows a preview of one cloth-effect suit: a newly created player model wearing the chosen
 * color's clothes, with the effects of one level attached, plus like and dislike counts with
 * toggle buttons. Show fills the UI through _InitUI, builds a new player and runs
 * CreatePlayerPhysics, which loads physics, clothes, the effects of one level and a pose, then
 * sets up the role camera. Clicking a level item goes through RefreshClothEffectItem. Next and
 * previous move along the suit linked list and reload clothes and effects on the same player
 * through RefreshPlayerClothEffect. The m_InLoadingClothEffect flag is set while effects attach
 * and blocks level and suit changes until attachment ends. Like and dislike counts come from a
 * server reply to the request sent in _InitUI, and each click also changes them locally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Handbook;
using LoveDance.Client.Data.Tips;
using System.Collections.Generic;
using LoveDance.Client.Logic.ClothEffect;
using System;
using LoveDance.Client.Logic;

public class ClothEffect_DetailPreview : NetMonoBehaviour
{
    /// <summary>
    /// Values are cast to byte and sent as mType of the set-state request; only Like and Dislike
    /// are sent here.
    /// </summary>
    private enum OptionType
    { 
        None = 0,
        Like,
        Dislike,
        End,
    }

    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_PlayerControl;
    [SerializeField]
    private Transform m_PlayerTL;
    [SerializeField]
    private Transform m_PlayerBR;
    [SerializeField]
    private GameObject m_Loading;
    [SerializeField]
    private UISprite m_ColorSprite;

    [SerializeField]
    private ClothEffect_DetailItem[] m_ArrayItem = new ClothEffect_DetailItem[8];
    [SerializeField]
    private UILabel mLabelName;
    [SerializeField]
    private UILabel mLabelDesc;
    [SerializeField]
    private UIDraggablePanel mDescDraggablePanel;
    [SerializeField]
    private HandbookUI_Ctrl mHandbookUICtrl;
    [SerializeField]
    private UILabel mLabelHelp;
    [SerializeField]
    private UILabel mLabelLikeAmount;
    [SerializeField]
    private UILabel mLabelDislikeAmount;
    [SerializeField]
    private HandbookDetailOptionBtn mBtnLike;
    [SerializeField]
    private HandbookDetailOptionBtn mBtnDislike;
    [SerializeField]
    private HandbookUI_FullShowPlayer m_FullShow;
    [SerializeField]
    private GameObject m_BtnPrecious;
    [SerializeField]
    private GameObject m_BtnNext;

    /// <summary>
    /// Preview model owned by this panel: created in Show and destroyed by DestroyPlayer on Hide or
    /// on the next Show.
    /// </summary>
    private PlayerBase m_Player = null;
    private uint m_SuitId = 0;
    private bool m_IsBoy = false;
    private ClothEffectSevenColorType m_ColorType = ClothEffectSevenColorType.Init;
    private ClothEffectSuitMgr m_SuitMgr = null;
    /// <summary>
    /// Item whose level's effects are on the model. RefreshClothEffect compares by Level, so
    /// clicking the already selected level again does nothing.
    /// </summary>
    private ClothEffect_DetailItem m_SelectItem = null;
    private int mLikeAmount = 0;
    private int mDislikeAmount = 0;
    /// <summary>
    /// Current suit within the list passed to Show; next and previous navigation step from this
    /// node.
    /// </summary>
    private LinkedListNode<ClothEffectSuitData> m_LinkedListNode;
    /// <summary>
    /// True while AttatcClothEffect runs; RefreshClothEffect, OnClickNext and OnClickPrevious
    /// ignore input while it is set.
    /// </summary>
    private bool m_InLoadingClothEffect = false;

    /// <summary>
    /// Set-only: shows or hides the loading indicator object.
    /// </summary>
    private bool Loading
    {
        set { m_Loading.SetActive(value); }
    }

    public void Show(LinkedListNode<ClothEffectSuitData> suitDataNode,ClothEffectSevenColorType colorType,bool isBoy)
    {
        // Reset here because deactivating the object in Hide stops running coroutines, which can
        // leave the flag set by an interrupted AttatcClothEffect.
        m_InLoadingClothEffect = false;
        this.gameObject.SetActive(true);

        m_IsBoy = isBoy;
        m_ColorType = colorType;
        string spriteName = ClothEffectData.GetClothColorSpriteName(colorType);
        m_ColorSprite.spriteName = spriteName;
        m_ColorSprite.transform.localScale = GlobalFunc.SpriteScale(m_ColorSprite.atlas, spriteName);

        _InitUI(suitDataNode);

        // The model is rebuilt on every Show, since gender and color can differ from the last
        // call.
        DestroyPlayer();
        m_Player = CreateNewPlayer();

        // Stopping by name ends any earlier load that is still running, so only one load works on
        // the new player.
        base.StopCoroutine("CreatePlayerPhysics");
        base.StartCoroutine("CreatePlayerPhysics");
    }

    public void Hide()
    {
        m_SelectItem = null;
        this.gameObject.SetActive(false);
        DestroyPlayer();
    }

    public void RefreshClothEffectItem(ClothEffect_DetailItem item)
    {
        base.StartCoroutine("RefreshClothEffect", item);
    }

    /// <summary>
    /// Effects attach only when no attachment is running and the item's level differs from the
    /// selected one. For example, with level 2 selected, clicking level 3 deselects 2, selects 3
    /// and attaches level 3's filtered effects. A null item is logged and nothing changes.
    /// </summary>
    IEnumerator RefreshClothEffect(ClothEffect_DetailItem item)
    {
        if (m_InLoadingClothEffect == false)
        {
            if (item != null)
            {
                if (m_SelectItem == null || m_SelectItem.Level != item.Level)
                {
                    if (m_SelectItem != null)
                    {
                        m_SelectItem.OnChooseItem(false);
                    }

                    m_SelectItem = item;
                    item.OnChooseItem(true);

                    List<ClothEffectInfo> listClothEffectInfo = GetCurClothEffectInfo(item.Level);

                    if (listClothEffectInfo != null)
                    {
                        // Runs the attachment inline and yields one frame for each step of the
                        // loader.
                        var itor = AttatcClothEffect(listClothEffectInfo);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
            else
            {
            	Debug.LogError("ClothEffect_DetailItem is null,please check logic");
            }
        }
    }

    /// <summary>
    /// Selection is cleared so the first level counts as new when effects load. Both navigation
    /// buttons stay hidden until SetBtnState runs after loading. A null node, or one without
    /// SuitInfo, leaves the previous suit's fields in place.
    /// </summary>
    private void _InitUI(LinkedListNode<ClothEffectSuitData> suitDataNode)
    {
        m_SelectItem = null;
        m_BtnPrecious.SetActive(false);
        m_BtnNext.SetActive(false);
        if (suitDataNode != null && suitDataNode.Value.SuitInfo != null)
        {
            m_LinkedListNode = suitDataNode;
            m_SuitId = suitDataNode.Value.SuitInfo.m_SuitID;
            // Null when static data has no manager for this suit; InitItem, GetFirstLevel and
            // GetCurClothEffectInfo then find no levels.
            m_SuitMgr = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetSuitMgr(suitDataNode.Value.SuitInfo.m_SuitID);
            // Counts and button states are cleared until the server reply handled in
            // OnGetClothEffectPersonalInfo arrives.
            mLikeAmount = 0;
            mDislikeAmount = 0;
            mBtnLike.SetOptionState(false);
            mBtnDislike.SetOptionState(false);
            mLabelName.text = suitDataNode.Value.SuitInfo.m_strName;
            mLabelDesc.text = suitDataNode.Value.SuitInfo.m_strDesc;
            mDescDraggablePanel.ResetPosition();

            InitItem();
            InitLabel();
            RequestSuitPersonalInfo();
        }
    }

    private void RequestSuitPersonalInfo()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestClothEffectPersonalInfo() { mClothEffectSuitId = m_SuitId });
    }

    /// <summary>
    /// Both handlers are registered once, when the component first starts, and serve every later
    /// Show.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestClothEffectPersonalInfo, OnGetClothEffectPersonalInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestSetClothEffectState, OnGetClothEffectState);
    }

    private void OnGetClothEffectPersonalInfo(GameMsgBase msg)
    {
        // Reply values replace the local counts and button states, including any change made by
        // clicks before the reply arrived.
        GameMsg_S2C_RequestClothEffectPersonalInfo backInfo = msg as GameMsg_S2C_RequestClothEffectPersonalInfo;
        if (backInfo != null)
        {
            mLikeAmount = (int)backInfo.mLikeAmount;
            mDislikeAmount = (int)backInfo.mDislikeAmount;
            mBtnLike.SetOptionState(backInfo.mLike);
            mBtnDislike.SetOptionState(backInfo.mDislike);
            InitLabel();
        }
    }

    private void OnGetClothEffectState(GameMsgBase msg)
    {
        GameMsg_S2C_RequestSetClothEffectState backInfo = msg as GameMsg_S2C_RequestSetClothEffectState;
        if (backInfo != null)
        {
        	
        }
    }

    /// <summary>
    /// UI相关,通过服饰配件配置数量的不同不同对应的item
    /// </summary>
    private void InitItem()
    {

        // For example, 3 levels with 8 slots fill slots 0 to 2 in the dictionary's enumeration
        // order, and the loop below hides slots 3 to 7. With 10 levels, index ends at 10 and
        // nothing is hidden.
        int index = 0;
        if (m_SuitMgr != null)
        {
            foreach(ushort level in m_SuitMgr.DicClothEffectInfo.Keys)
            {
                if (index < m_ArrayItem.Length)
                {
                    m_ArrayItem[index].gameObject.SetActive(true);
                    m_ArrayItem[index].InitItem(level,this);
                }

                index++;

            }

        }

        for (; index < m_ArrayItem.Length; index++)
        {
            m_ArrayItem[index].gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Linear search by Level; returns null when no slot holds that level.
    /// </summary>
    private ClothEffect_DetailItem GetDetailItem(ushort level)
    {
        for (int i = 0; i < m_ArrayItem.Length;i++)
        {
            if (m_ArrayItem[i].Level == level)
            {
                return m_ArrayItem[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 获取初始显示所对应的level
    /// </summary>
    private ushort GetFirstLevel()
    {
        // The loop keeps overwriting, so the result is the last key the dictionary enumerates, not
        // the first. For example, keys 1, 2, 3 give 3. The result is 0 when there is no manager or
        // no level.
        ushort level = 0;
        if (m_SuitMgr != null)
        {
            foreach (ushort clothEffectLevel in m_SuitMgr.DicClothEffectInfo.Keys)
            {
                level = clothEffectLevel;
            }


        }

        return level;
    }

    #region UI预览人物相关逻辑
    //人物
    private PlayerBase CreateNewPlayer()
    {
        // Only gender is set here; clothes are put on later by LoadCloth.
        BriefAttr attr = new BriefAttr()
        {
            m_strRoleName = System.String.Empty,
            m_bIsBoy = m_IsBoy,
        };

        PlayerBase player = PlayerManager.CreateLogic(attr, true, null, null);
        return player;
    }

    /// <summary>
    /// 现加载出人物身体和服饰配置
    /// </summary>
    IEnumerator CreatePlayerPhysics()
    {
        // Steps run in this order: physics first, because clothes, effects and pose load onto the
        // model it creates, and the camera only after everything has loaded.
        Loading = true;

        var itor = m_Player.CreatePhysics(false, PhysicsType.Player);
        while (itor.MoveNext()) { yield return null; }

        itor = LoadCloth();
        while (itor.MoveNext()) { yield return null; }

        itor = LoadClothEffect();
        while (itor.MoveNext()) { yield return null; }

        itor = LoveDance.Client.Loader.AnimationLoader.LoadHandbookPoseAnimation(m_IsBoy);
        while (itor.MoveNext()) { yield return null; }

        // The camera is built from the two corner transforms' positions. OnFullShowBack and
        // RefreshPlayerClothEffect repeat these three steps.
        m_Player.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
        m_PlayerControl.TargetPlayer = m_Player;
        m_Player.CurrentStyle = PlayerStyleType.Handbook;

        // Navigation buttons appear only now, after loading has finished.
        SetBtnState();
        Loading = false;
    }

    IEnumerator LoadCloth()
    {
        IEnumerator itor = null;

        // Empty when no color config exists, in which case no clothes load.
        Dictionary<ItemCloth_Type, uint> dic = GetCloth();

        foreach (ItemCloth_Type clothType in dic.Keys)
        {
            // Items missing from item data are skipped; the resource name is the item's atlas name
            // with ".clh" appended.
            LoveDance.Client.Data.Item.CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(dic[clothType]);
            if (itemInfo != null)
            {
                String partResName = itemInfo.m_strAtlas + ".clh";
                itor = m_Player.LoadBodyPartAsync(dic[clothType], clothType, partResName, null, false);
                while (itor.MoveNext()) { yield return null; }
            }
        }
    }

    IEnumerator LoadClothEffect()
    {
        // RefreshClothEffect selects this level's item and attaches its effects, and the list
        // fetched here is then attached as well. With no levels the list is null, so nothing is
        // attached after RefreshClothEffect.
        ushort firstLevel = GetFirstLevel();

        List<ClothEffectInfo> listClothEffectInfo = GetCurClothEffectInfo(firstLevel);

        var itor = RefreshClothEffect(GetDetailItem(firstLevel));
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (listClothEffectInfo != null)
        {
            itor = AttatcClothEffect(listClothEffectInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    List<ClothEffectInfo> GetCurClothEffectInfo(ushort level)
    {
        List<ClothEffectInfo> listInfo = null;

        if (m_SuitMgr != null && m_SuitMgr.DicClothEffectInfo.ContainsKey(level))
        {
            // The list is a copy, so HandleClothEffectList removes entries without changing the
            // static data's list. The method returns null when the level is not configured.
            listInfo = new List<ClothEffectInfo>(m_SuitMgr.DicClothEffectInfo[level]);
            HandleClothEffectList(listInfo);
        }

        return listInfo;
    }
    /// <summary>
    /// 按主角性别移除不需要加特效的部位
    /// </summary>
    /// <param name="clothEffectList"></param>
    private void HandleClothEffectList(List<ClothEffectInfo> clothEffectList)
    {
        // Gender comes from m_IsBoy, so the parts removed match the clothes put on in GetCloth.
        PlayerBase playerBase = CommonLogicData.MainPlayer;

        // Entries are collected first and removed after the loop, because removing inside the
        // index loop would skip the entry after each removal. Nothing is removed when there is no
        // main player or it has no RoleAttr.
        List<ClothEffectInfo> listItemClothTypeUpper = new List<ClothEffectInfo>();

        if (playerBase != null && playerBase.RoleAttr != null)
        {
            for (int i = 0; i < clothEffectList.Count; i++)
            {
                // For a girl, a list of Suit, Body and Hair effects keeps Suit and Hair. For a
                // boy, the same list keeps Body and Hair.
                if (m_IsBoy)
                {
                    //男生不需处理连体衣
                    if ((ItemCloth_Type)clothEffectList[i].m_ItemClothType == ItemCloth_Type.ItemCloth_Type_Suit)
                    {
                        listItemClothTypeUpper.Add(clothEffectList[i]);
                        continue;
                    }
                }
                else
                {
                    //女生不需处理body和leg
                    if ((ItemCloth_Type)clothEffectList[i].m_ItemClothType == ItemCloth_Type.ItemCloth_Type_Body
                        || (ItemCloth_Type)clothEffectList[i].m_ItemClothType == ItemCloth_Type.ItemCloth_Type_Leg)
                    {
                        listItemClothTypeUpper.Add(clothEffectList[i]);
                    }
                }
            }
        }

        for (int j = 0; j < listItemClothTypeUpper.Count;j++ )
        {
            clothEffectList.Remove(listItemClothTypeUpper[j]);
        }
    }

    /// <summary>
    /// Takes the list as object and casts it. Each effect loads onto its part in the current color,
    /// one after another. The flag stays set from start to end, so level clicks and navigation
    /// wait.
    /// </summary>
    IEnumerator AttatcClothEffect(object o)
    {
        m_InLoadingClothEffect = true;

        List<ClothEffectInfo> listClothEffect = o as List<ClothEffectInfo>;
        IEnumerator itor = null;

        if (m_Player != null)
        {
            for (int i = 0; i < listClothEffect.Count; i++)
            {
                itor = m_Player.LoadClothEffect(listClothEffect[i].m_EffectID,
                                                (ItemCloth_Type)listClothEffect[i].m_ItemClothType,
                                                (uint)m_ColorType);
                while (itor.MoveNext())
                {
                    yield return null;

                }
            }
        }

        m_InLoadingClothEffect = false;
    }

    /// <summary>
    /// 获取服饰
    /// </summary>
    private Dictionary<ItemCloth_Type, uint> GetCloth()
    {
        // Each part is added once, so Add never meets a duplicate key. Gender picks either a
        // one-piece Suit or separate Body and Leg.
        Dictionary<ItemCloth_Type, uint> dicClothType = new Dictionary<ItemCloth_Type, uint>();

        //颜色相关的服饰配置
        ClothEffectColorCloth colorCloth = GetColorCloth();

        if (colorCloth != null)
        {
            dicClothType.Add(ItemCloth_Type.ItemCloth_Type_Hair, colorCloth.m_ItemHair);
            dicClothType.Add(ItemCloth_Type.ItemCloth_Type_Face, colorCloth.m_ItemFace);
            dicClothType.Add(ItemCloth_Type.ItemCloth_Type_Feet, colorCloth.m_ItemShoes);
            dicClothType.Add(ItemCloth_Type.ItemCloth_Type_Skin, colorCloth.m_ItemSkin);
            dicClothType.Add(ItemCloth_Type.ItemCloth_Type_Gloves, colorCloth.m_ItemGloves);

            if (m_IsBoy == false)
            {
                dicClothType.Add(ItemCloth_Type.ItemCloth_Type_Suit, colorCloth.m_ItemSuit);
            }
            else
            {
                dicClothType.Add(ItemCloth_Type.ItemCloth_Type_Body, colorCloth.m_ItemBody);
                dicClothType.Add(ItemCloth_Type.ItemCloth_Type_Leg, colorCloth.m_ItemLeg);
            }
        }

        return dicClothType;

    }

    /// <summary>
    /// 颜色相关的服饰配置
    /// </summary>
    private ClothEffectColorCloth GetColorCloth()
    {
        // Color config is looked up by the color type's numeric value and holds separate boy and
        // girl outfits; the method returns null when the color is not configured.
        ClothEffectColorInfo colorInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectColorInfo((uint)m_ColorType);

        if (colorInfo != null)
        {
            if (m_IsBoy == true)
            {
                return colorInfo.m_BoyCloth;
            }
            else
            {
                return colorInfo.m_GirlCloth;
            }
        }

        return null;
    }
    #endregion

    private void OnClickClose()
    {
        Hide();
    }

    private void OnClickLike()
    {
        // Toggle: an active button takes one off the count and turns off, an inactive one adds one
        // and turns on. For example, a count of 5 with the button off becomes 6. The count changes
        // locally before any reply, and the dislike state is left as it is.
        int addValue = mBtnLike.State ? -1 : 1;
        mLikeAmount += addValue;
        RequestSetOption(!mBtnLike.State, OptionType.Like);
        mBtnLike.SetOptionState(!mBtnLike.State);
        InitLabel();
    }

    private void OnClickDislike()
    {
        // Same toggle as OnClickLike, applied to the dislike count; the like state is untouched.
        int addValue = mBtnDislike.State ? -1 : 1;
        mDislikeAmount += addValue;
        RequestSetOption(!mBtnDislike.State, OptionType.Dislike);
        mBtnDislike.SetOptionState(!mBtnDislike.State);
        InitLabel();
    }

    private void OnClickShare()
    {
        PhotoCaptureControl.AutoPhoto();
    }

    private void OnClickHelp()
    {
        // The help label's text is used as the tips lookup key.
        string content = SystemTips.GetTipsContent(mLabelHelp.text);
        mHandbookUICtrl.ShowHelp(content);
    }
    /// <summary>
    /// 初始化like和dislike数量labe;
    /// </summary>
    private void InitLabel()
    {
        mLabelLikeAmount.text = AmoutToString(mLikeAmount);
        mLabelDislikeAmount.text = AmoutToString(mDislikeAmount);
    }
    /// <summary>
    /// state为true表示要执行该操作,type表明是like还是dislike
    /// </summary>
    private void RequestSetOption(bool state,OptionType type)
    {
        // Skipped when m_SuitId is 0, its value before any suit loads.
        if (m_SuitId != 0)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestSetClothEffectState()
            {
                mClothEffectSuitId = m_SuitId,
                mType = (byte)type,
                mState = state,
            });
        }
    }
    /// <summary>
    /// Clamps the count for display: zero and negatives show "0", and values above 99999999 show
    /// "99999999+"; for example, 100000000 gives "99999999+".
    /// </summary>
    private string AmoutToString(int amount)
    {
        if(amount <= 0)
        {
            return "0";
        }
        else if (amount > 99999999)
        {
            return "99999999+";
        }
        else
        {
            return amount.ToString();
        }
    }

    private void OnClickFull()
    {
        // The role camera is removed while the full view holds the model; OnFullShowBack rebuilds
        // it with the same corners and control target.
        m_Player.DestroyUIRoleCamera();
        m_FullShow.ShowPlayer(m_Player, new HandbookUI_FullShowPlayer.OnBack(OnFullShowBack));
    }

    private void OnFullShowBack()
    {
        m_Player.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
        m_PlayerControl.TargetPlayer = m_Player;
        m_Player.CurrentStyle = PlayerStyleType.Handbook;
    }
    private void OnClickNext()
    {
        // The neighbor node can be null; the button is shown only when SetBtnState finds one.
        if (!m_InLoadingClothEffect && m_LinkedListNode != null)
        {
            OnRefreshClothEffect(m_LinkedListNode.Next);
        }
    }
    private void OnClickPrevious()
    {
        if (!m_InLoadingClothEffect && m_LinkedListNode != null)
        {
            OnRefreshClothEffect(m_LinkedListNode.Previous);
        }
    }
    private void SetBtnState()
    {
        if (m_LinkedListNode != null)
        {
            m_BtnPrecious.SetActive(m_LinkedListNode.Previous != null);
            m_BtnNext.SetActive(m_LinkedListNode.Next != null);
        }
    }
    /// <summary>
    /// The new suit keeps the current player, gender and color; only clothes and effects are
    /// swapped.
    /// </summary>
    private void OnRefreshClothEffect(LinkedListNode<ClothEffectSuitData> node)
    {
        _InitUI(node);
        StartCoroutine("RefreshPlayerClothEffect");
    }

    IEnumerator RefreshPlayerClothEffect()
    {
        Loading = true;
        
        IEnumerator itor = null;

        // Every effect slot from Hair up to Count is unloaded before the new suit's clothes and
        // effects load, so no effect of the old suit stays on. Physics and pose are not reloaded.
        m_Player.DestroyUIRoleCamera();
        //先卸载，再加载
        for (ItemCloth_Type cloth = ItemCloth_Type.ItemCloth_Type_Hair; cloth < ItemCloth_Type.ItemCloth_Type_Count; cloth++)
        {
            itor = m_Player.UnloadClothEffect(cloth);
            while (itor.MoveNext()) { yield return null; }
        }

        itor = LoadCloth();
        while (itor.MoveNext()) { yield return null; }

        itor = LoadClothEffect();
        while (itor.MoveNext()) { yield return null; }

        m_Player.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
        m_PlayerControl.TargetPlayer = m_Player;
        m_Player.CurrentStyle = PlayerStyleType.Handbook;
        SetBtnState();
        Loading = false;
    }

    private void DestroyPlayer()
    {
        if (m_Player != null)
        {
            // m_Player is cleared before the destroy call so nothing reading it afterwards reaches
            // the player being destroyed.
            PlayerBase player = m_Player;
            m_Player = null;
            player.DestroyPlayerImmediate();
            player = null;
        }
    }
}
