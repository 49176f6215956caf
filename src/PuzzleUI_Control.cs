using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Puzzle;
using LoveDance.Client.Network;
using UnityEngine;

/// <summary>
/// The puzzle window (UIFlag.UI_Puzzle), opened from the world's icon box: the help of the puzzle
/// activity and each puzzle PuzzleData keeps, with its pieces filled, the items that fill it (held of
/// needed) and whether it is completed; it follows the server's puzzle messages while it shows.
/// </summary>
public class PuzzleUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_HelpTitle;

    [SerializeField]
    private UILabel m_HelpContent;

    [SerializeField]
    private UIGrid m_PuzzleGrid;

    /// <summary>
    /// Copied for each puzzle: its labels Pieces, NormalItem, SpecialItem and Complete.
    /// </summary>
    [SerializeField]
    private GameObject m_PuzzleItem;

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetPuzzleInfoSuc, OnPuzzleChanged);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FillPuzzleSuc, OnPuzzleChanged);
    }

    public override void OnShowWnd(WndData wndData)
    {
        ShowPuzzles();
        base.OnShowWnd(wndData);
    }

    private void OnPuzzleChanged(GameMsgBase msg)
    {
        if (UIMgr.IsUIShowing(UIID))
        {
            ShowPuzzles();
        }
    }

    private void ShowPuzzles()
    {
        m_HelpTitle.text = PuzzleData.m_HelpTitle;
        m_HelpContent.text = PuzzleData.m_HelpContent;
        for (int i = m_PuzzleGrid.transform.childCount - 1; i >= 0; --i)
        {
            Destroy(m_PuzzleGrid.transform.GetChild(i).gameObject);
        }
        foreach (PuzzleInfo puzzle in PuzzleData.m_PuzzleList)
        {
            GameObject item = (GameObject)Instantiate(m_PuzzleItem);
            item.name = "Puzzle" + puzzle.m_PuzzleID;
            item.transform.parent = m_PuzzleGrid.transform;
            item.SetActive(true);
            int filled = puzzle.m_PieceState.FindAll(state => state == (byte)PieceState.Fill).Count;
            SetLabel(item, "Pieces", filled + "/" + puzzle.m_PieceState.Count);
            SetLabel(item, "NormalItem", ItemText(puzzle.m_NormalItem));
            SetLabel(item, "SpecialItem", ItemText(puzzle.m_SpecialItem));
            item.transform.Find("Complete").gameObject.SetActive(puzzle.m_CompleteTime > 0);
        }
        m_PuzzleGrid.Reposition();
    }

    private static void SetLabel(GameObject item, string child, string text)
    {
        item.transform.Find(child).GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// The item's name with how many the role holds of how many it takes.
    /// </summary>
    private static string ItemText(RewardItemElem needed)
    {
        CItemInfo info = ItemDataMgr.GetByID(needed.m_nItemID);
        PlayerBase player = CommonLogicData.MainPlayer;
        uint held = player != null ? player.RoleItem.GetAllItemTotalCount(needed.m_nItemID) : 0;
        return (info != null ? info.m_strName : needed.m_nItemID.ToString()) + " " + held + "/" + needed.m_nCount;
    }

    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }
}
