using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Gene;
using LoveDance.Client.Network.Player;
using UnityEngine;

/// <summary>
/// The player's buffs (UIFlag.UI_PlayerBuff, from the personal board): one line per gene of PlayerBuffData,
/// its text the tips key "PlayerBuff_Gene" and the gene id, given the gene's value.
/// </summary>
public class PlayerBuffUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelBuffs;

    public override void OnAwake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllBuff, OnBuffChanged);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnApplyBuff, OnBuffChanged);
    }

    public override void OnShowWnd(WndData wndData)
    {
        RefreshBuffs();
        base.OnShowWnd(wndData);
    }

    private void OnBuffChanged(GameMsgBase msg)
    {
        RefreshBuffs();
    }

    private void RefreshBuffs()
    {
        List<string> lines = new List<string>();
        foreach (GeneData gene in PlayerBuffData.BuffList)
        {
            lines.Add(SystemTips.GetTipsContent("PlayerBuff_Gene" + gene.nGeneID, new string[] { string.Empty, gene.nParam1.ToString() }));
        }
        m_LabelBuffs.text = lines.Count > 0 ? string.Join("\n", lines.ToArray()) : SystemTips.GetTipsContent("PlayerBuff_None");
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
