using LoveDance.Client.Logic.Medal;
using UnityEngine;

/// <summary>
/// A medal shown on the info card: its icon sprite, hidden while the slot has no medal.
/// </summary>
public class MedalGlodIcon : MonoBehaviour
{
    [SerializeField]
    private UISprite m_Icon;

    public void InitIcon(MedalInfo medalInfo)
    {
        if (medalInfo == null)
        {
            FreeResources();
            return;
        }
        gameObject.SetActive(true);
        m_Icon.spriteName = medalInfo.m_strIcon;
    }

    public void FreeResources()
    {
        m_Icon.spriteName = string.Empty;
        gameObject.SetActive(false);
    }
}
