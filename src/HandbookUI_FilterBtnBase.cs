/*
 * Shared parts of the handbook filter buttons: the library controller they report clicks to, their
 * icon and name widgets, and a write-only IsCheck that shows or hides the check-mark object.
 */
using UnityEngine;
/// <summary>
/// 筛选器按钮基类
/// </summary>
public class HandbookUI_FilterBtnBase : MonoBehaviour 
{
    [SerializeField]
    private HandbookUI_ClothLibraryCtrl mLibraryCtrl;

    [SerializeField]
    private UISprite mSpriteIcon;

    [SerializeField]
    private UILabel mLabelName;

    [SerializeField]
    private GameObject mCheck;

    public bool IsCheck
    {
        set { mCheck.SetActive(value); }
    }

    public UISprite SpriteIcon
    {
        get { return mSpriteIcon; }
    }

    public UILabel LabelName
    {
        get { return mLabelName; }
    }

    protected HandbookUI_ClothLibraryCtrl LibraryCtrl
    {
        get { return mLibraryCtrl; }
    }
}
