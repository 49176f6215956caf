using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// The name plate shown above a player: CommonUI holds the prefab (GlobalValue.s_PlayerTitle) that
/// is copied for each player. It shows the name (or the wedding part and name), the dance group and
/// the medal icons.
/// </summary>
public class PlayerTitle : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private UILabel m_LabelDanceGroup;
    [SerializeField]
    private GameObject m_MedalIconRoot;

    private Dictionary<byte, string> m_DicMedalIcon = new Dictionary<byte, string>();

    public GameObject GameObject
    {
        get { return gameObject; }
    }

    public void EnableTitle(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    public void EnableMedalIcons(bool bShow)
    {
        m_MedalIconRoot.SetActive(bShow);
    }

    /// <summary>
    /// The main player's own name is coloured apart from the others'.
    /// </summary>
    public void SetPlayerName(string roleName, bool isMainPlayer)
    {
        m_LabelName.text = isMainPlayer ? "[00ff00]" + roleName + "[-]" : roleName;
    }

    /// <summary>
    /// A wedding guest's plate names the part it plays before its name.
    /// </summary>
    public void SetWeddingPlayerType(byte playerType, string roleName)
    {
        WeddingPlayerType type = (WeddingPlayerType)playerType;
        m_LabelName.text = type == WeddingPlayerType.None ? roleName : SystemTips.GetTipsContent("Wedding_PlayerType_" + type) + " " + roleName;
    }

    /// <summary>
    /// The group's name and the member's position in it; an empty name hides the line. The badge and
    /// its effect are kept with the medal icons.
    /// </summary>
    public void SetDanceGroup(string groupName, uint position, byte badge, byte effect)
    {
        m_LabelDanceGroup.gameObject.SetActive(!string.IsNullOrEmpty(groupName));
        m_LabelDanceGroup.text = groupName + " " + SystemTips.GetTipsContent("DanceGroup_Title_" + position);
        m_DicMedalIcon[0] = badge != 0 ? "badge_" + badge + "_" + effect : string.Empty;
    }

    /// <summary>
    /// One icon per medal kind, named by the icons given.
    /// </summary>
    public void StartCreateMedalIcon(Dictionary<byte, string> dicMedalIcon)
    {
        Transform root = m_MedalIconRoot.transform;
        for (int i = root.childCount - 1; i >= 0; --i)
        {
            Object.Destroy(root.GetChild(i).gameObject);
        }
        foreach (KeyValuePair<byte, string> kvp in dicMedalIcon)
        {
            m_DicMedalIcon[kvp.Key] = kvp.Value;
            if (!string.IsNullOrEmpty(kvp.Value))
            {
                GameObject icon = new GameObject(kvp.Value);
                icon.transform.parent = root;
                icon.AddComponent<UISprite>().spriteName = kvp.Value;
            }
        }
    }
}
