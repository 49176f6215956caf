using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// The cloth effect's success (UIFlag.UI_ClothEffectSuc), opened with a ClothEffectSucWndParm: whether the effect
/// was put on or raised, the cloth, and the effect's suit and level. Closing it tells the level-up screen to look
/// at the cloth again.
/// </summary>
public class ClothEffectSucWnd : UIWnd
{
    [SerializeField]
    private UILabel m_LabelTitle;
    [SerializeField]
    private UILabel m_LabelCloth;
    [SerializeField]
    private UILabel m_LabelEffect;

    public override void OnShowWnd(WndData wndData)
    {
        ClothEffectSucWndParm parm = wndData != null ? wndData.ExData as ClothEffectSucWndParm : null;
        if (parm != null)
        {
            m_LabelTitle.text = SystemTips.GetTipsContent(parm.m_SucType == ClothEffectSucType.Replace ? "ClothEffect_SucReplace" : "ClothEffect_SucLevelUp");
            CItemInfo cloth = ItemDataMgr.GetByID(parm.m_ItemType);
            m_LabelCloth.text = cloth != null ? cloth.m_strName : string.Empty;
            ClothEffectInfo effect = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(parm.m_EffectId);
            ClothEffectSuitInfo suit = effect != null ? EffectInfoMgr.m_ClothEffectStaticDataMgr.GetSuitInfoBySuitId(effect.m_SuitID) : null;
            m_LabelEffect.text = suit != null ? SystemTips.GetTipsContent("ClothEffect_SucEffect", string.Empty, suit.m_strName, effect.m_Level.ToString()) : string.Empty;
        }
        base.OnShowWnd(wndData);
    }

    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
        Messenger.Broadcast("Close_ClothEffectSuc");
    }
}
