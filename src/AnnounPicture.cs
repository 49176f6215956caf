// 文件名 :AnnounPicture.cs
// 描述 :公告内容中的图片

using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 公告内容中的图片
/// </summary>
public class AnnounPicture : CacheItemBase
{
    /// <summary>
    /// 对应icon
    /// </summary>
    [SerializeField]
    private UISprite m_Icon;

    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="iconName">图标名</param>
    public IEnumerator SetIcon(string iconName)
    {
        int id = 0;
        // 表示获取成功则为数字类型
        bool res = int.TryParse(iconName, out id);
        LoveDance.Client.Data.Item.CItemInfo itemInfo = new LoveDance.Client.Data.Item.CItemInfo();
        // 是数字类型则获取itemInfo数据
        if (res)
        {
            itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID((uint)id);
        }
        // 是字符串则都不获取
        else
        {
            itemInfo = null;
        }
        // 能够赋值UISprite
        if (m_Icon != null && itemInfo != null)
        {
            // 先加载icon
            IEnumerator itor =
                LoveDance.Client.Loader.UIAtlasLoader.LoadUIAtlasAsync(itemInfo.m_strAtlas);
            // The atlas is requested and then looked up by the atlas name.
            while (itor.MoveNext())
            {
                // The atlas load is stepped one frame at a time. Only then is the atlas fetched by
                // the same name.
                yield return null;
            }
            // 赋值icon
            UIAtlas picAtlas = (UIAtlas)LoveDance.Client.Loader.UIAtlasLoader.GetUIAtlas(itemInfo.m_strAtlas);
            // When the atlas is missing, the error is logged, but the icon is still shown with its
            // previous atlas and sprite.
            if (picAtlas != null)
            {
                m_Icon.atlas = picAtlas;
                m_Icon.spriteName = itemInfo.m_strIcon;
                // 获取比例大小
                Vector3 spriteScale = GlobalFunc.SpriteScale(m_Icon.atlas, m_Icon.spriteName);
                // 设置图片大小
                m_Icon.transform.localScale = spriteScale;
            }
            else
            {
                Debug.LogError("Atlas: " + itemInfo.m_strAtlas + " not exist");
            }
            m_Icon.gameObject.SetActive(true);
        }
        else
        {
            // The icon is hidden when there is no matching item.
            m_Icon.gameObject.SetActive(false);
        }
    }
}
