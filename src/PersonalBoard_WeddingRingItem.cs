/*
 * One ring entry on a ring page, showing a ring's name, the intimacy value from its
 * WeddingRingInfo and its icon. SetRingItemInfo looks the item up in ItemDataMgr and requests the
 * icon from IconLoader, which calls LoadIconFinish. OnHideItem forgets the ring and releases the
 * icon. Pressing the entry sends the FSM "OnPressRing", and releasing or starting a drag sends
 * "OnReleaseRing", with m_bIsShowTips keeping the two events paired.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Couple;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using UnityEngine;

public class PersonalBoard_WeddingRingItem:DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelRingName = null;

    [SerializeField]
    private UILabel m_LabelIntimacy = null;

    [SerializeField]
    private UITexture m_SpriteRingIcon = null;

    [SerializeField]
    private PlayMakerFSM m_FsmRingItem = null;

    /// <summary>
    /// 0 means no ring is shown.
    /// </summary>
    private uint m_nItemID = 0;
    private WeddingRingInfo m_RingInfo = null;
    /// <summary>
    /// True between an "OnPressRing" and its matching "OnReleaseRing".
    /// </summary>
    private bool m_bIsShowTips = false;

    /// <summary>
    /// Key of the requested icon, kept so ClesrRingItem can release it.
    /// </summary>
    private string m_strIconName = string.Empty;

    /// <summary>
    /// 隐藏显示体
    /// </summary>
    public override void OnHideItem()
    {
        ClesrRingItem();
    }

    /// <summary>
    /// 加载图片的回调
    /// </summary>
    /// <param name="strKey"></param>
    private void LoadIconFinish(string strKey)
    {
        Texture iconTex = IconLoader.GetTexture(strKey);

        if (iconTex != null)
        {
            m_SpriteRingIcon.gameObject.SetActive(true);

            m_SpriteRingIcon.mainTexture = iconTex;
            m_SpriteRingIcon.transform.localScale = CommonFunc.GetTextureScale(iconTex);

        }
        else
        {
            m_SpriteRingIcon.gameObject.SetActive(false);

            Debug.Log("PersonalBoard_WeddingRingItem LoadIconFinish, There is no Texture : " + strKey);
        }

    }

    /// <summary>
    /// 设置婚戒显示体
    /// </summary>
    /// <param name="ringInfo"></param>
    public void SetRingItemInfo(WeddingRingInfo ringInfo)
    {
        // Icon stays hidden until LoadIconFinish supplies a texture.
        m_SpriteRingIcon.gameObject.SetActive(false);

        // Looks up and reloads only when no ring is held or the item ID differs; an ID unknown to
        // ItemDataMgr leaves labels and state unchanged.
        if(m_RingInfo == null || 
           m_nItemID == 0  ||
           m_nItemID != ringInfo.m_nItemID)
        {

            CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(ringInfo.m_nItemID);

            if (itemInfo != null)
            {
                m_strIconName = itemInfo.m_strIcon;

                // The same callback is passed to ReleaseTexture in ClesrRingItem.
                IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);

                m_LabelRingName.text = itemInfo.m_strName;
                // 置入计算好的亲密度值
                m_LabelIntimacy.text = ringInfo.m_nIntimacy.ToString();

                // 写入商品ID
                m_nItemID = ringInfo.m_nItemID;

                m_RingInfo = ringInfo;
            }
            
        }
    }

    private void Start()
    {
        // 注册按钮属性消息
        UIEventListener.Get(gameObject).onPress += OnPressRingItem;
        // Registered in Start, so no press or drag is handled before the object's first frame.
        UIEventListener.Get(gameObject).onDrag += OnDragRingItem;
    }

    private void ClesrRingItem()
    {
        // Resetting the ID makes the next SetRingItemInfo reload even for the same ring.
        m_nItemID = 0;
        m_RingInfo = null;

        // 解除
        if (!string.IsNullOrEmpty(m_strIconName))
        {
            IconLoader.ReleaseTexture(m_strIconName, LoadIconFinish);
            m_strIconName = string.Empty;
        }
    }

    /// <summary>
    /// 按下后的处理消息
    /// </summary>
    /// <param name="go"></param>
    /// <param name="ispressed"></param>
    private void OnPressRingItem(GameObject go, bool ispressed)
    {
        if (ispressed)
        {
            // A repeated press while already pressed sends nothing.
            if (!m_bIsShowTips)
            {
                m_bIsShowTips = true;

                m_FsmRingItem.SendEvent("OnPressRing");
            }
            
        }
        else
        {
            if (m_bIsShowTips)
            {
                m_bIsShowTips = false;

                m_FsmRingItem.SendEvent("OnReleaseRing");
            }
        }
    }

    /// <summary>
    /// 拖动后的处理消息
    /// </summary>
    /// <param name="go"></param>
    /// <param name="delta"></param>
    private void OnDragRingItem(GameObject go, Vector2 delta)
    {
        // A drag during a press sends the release once; the later release then sends nothing.
        if (m_bIsShowTips)
        {
            m_bIsShowTips = false;

            m_FsmRingItem.SendEvent("OnReleaseRing");
        }
    }

}
