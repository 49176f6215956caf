/*
 * Shows a small popup menu beside a clicked player, offering view-card, add-friend and
 * add-to-blacklist buttons. ShowOptionList stores the player and turns on the buttons. It
 * stretches the background by 56 units per option and then moves the menu vertically to the
 * clicked item. The menu is kept between two corner markers that are compared in screen space.
 * Each button handler sends its request through MainLogic for the stored player and hides the
 * menu; with no player stored, clicks do nothing.
 */
using UnityEngine;
using LoveDance.Client.Network.Friend;

public class FriendRecommendOption : MonoBehaviour
{
    [SerializeField]
    private FriendRecommendControl m_Control;
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private UIImageButton m_BtnViewCard;
    [SerializeField]
    private UIImageButton m_BtnAddFriend;
    [SerializeField]
    private UIImageButton m_BtnAddBlack;
    [SerializeField]
    private Transform m_TransformTopLeft;
    [SerializeField]
    private Transform m_TransformBottonRight;
    [SerializeField]
    private Transform m_TransformBackground;
    [SerializeField]
    private Transform m_TransformOptionParent;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private UISprite m_SpriteArrow;

    /// <summary>
    /// Player the buttons act on; set by ShowOptionList and kept after HideObject.
    /// </summary>
    private PlayerInfo m_PlayerInfo = null;

    /// <summary>
    /// SetOptions must run first, because SetOptionPosition reads the background height it writes.
    /// </summary>
    public void ShowOptionList(Transform targetTran, PlayerInfo playerInfo)
    {
        m_PlayerInfo = playerInfo;
        SetOptions();
        SetOptionPosition(targetTran);
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }

    private void SetOptions()
    {
        Show(new FriendRecommendOptionType[] {
            FriendRecommendOptionType.ViewCard
            , FriendRecommendOptionType.AddFriend
            , FriendRecommendOptionType.AddBlack
        });
    }

    /// <summary>
    /// Every button is hidden first so only the listed ones stay visible. The background is 56
    /// units tall per option; for example, three options give 168.
    /// </summary>
    private void Show(FriendRecommendOptionType[] options)
    {
        HideAllBtn();

        for (int i = 0, count = options.Length; i < count; i++)
        {
            // Each entry must be one of the three known types, since GetObject returns null for
            // any other.
            GameObject go_object = GetObject(options[i]);
            go_object.SetActive(true);
        }

        m_Grid.repositionNow = true;
        gameObject.SetActive(true);

        //适应背景大小
        Vector3 temp_scale = m_TransformBackground.localScale;
        temp_scale.y = options.Length * 56;
        m_TransformBackground.localScale = temp_scale;
    }

    private void HideAllBtn()
    {
        m_BtnViewCard.gameObject.SetActive(false);
        m_BtnAddFriend.gameObject.SetActive(false);
        m_BtnAddBlack.gameObject.SetActive(false);
    }

    private GameObject GetObject(FriendRecommendOptionType option)
    {
        GameObject go = null;
        switch (option)
        {
            case FriendRecommendOptionType.ViewCard:
                go = m_BtnViewCard.gameObject;
                break;
            case FriendRecommendOptionType.AddFriend:
                go = m_BtnAddFriend.gameObject;
                break;
            case FriendRecommendOptionType.AddBlack:
                go = m_BtnAddBlack.gameObject;
                break;

            default:
                break;
        }

        return go;
    }

    private void SetOptionPosition(Transform targetTran)
    {
        //获得背景Box的高度
        Vector3 tempBGScale = m_TransformBackground.localScale;
        //获得背景Box左上角和右下角的坐标
        Vector3 tempTopLeft = m_Camera.WorldToScreenPoint(m_TransformTopLeft.position);
        Vector3 tempBottomRight = m_Camera.WorldToScreenPoint(m_TransformBottonRight.position);

        //计算下方空间能否显示背景Box
        Vector3 tempOffset = targetTran.localPosition;
        // The background height is added in the parent's local space, then converted to world and
        // then to screen, so the y difference below is the menu's on-screen height.
        tempOffset.y += tempBGScale.y;
        Vector3 tempAddPosition = targetTran.parent.TransformPoint(tempOffset);
        tempAddPosition.z = 0;

        //计算被点击模拟的位置
        Vector3 tempObjPosition = targetTran.position;
        // Both points get z = 0 so they are projected from the same depth.
        tempObjPosition.z = 0;

        //通过世界坐标获得屏幕坐标
        Vector3 tempAddWorldPoint = m_Camera.WorldToScreenPoint(tempAddPosition);
        Vector3 tempWorldPoint = m_Camera.WorldToScreenPoint(tempObjPosition);

        Vector3 tempShowOffset = tempAddWorldPoint - tempWorldPoint;

        // The arrow takes the target's unclamped height, so it still points at the item when the
        // menu is pushed.
        Vector3 tempArrowPosition = m_SpriteArrow.transform.position;
        tempArrowPosition.y = m_Camera.ScreenToWorldPoint(tempWorldPoint).y;
        m_SpriteArrow.transform.position = tempArrowPosition;

        // The menu is centred on the target and then clamped. If its top half passes the top-left
        // marker it is pushed down; otherwise, if its bottom half passes the bottom-right marker,
        // it is pushed up. Example: target y 700, height 200 and top 750 give 800 > 750, so the
        // centre becomes 650.
        if (tempWorldPoint.y + tempShowOffset.y / 2 > tempTopLeft.y)
        {
            tempWorldPoint.y = tempTopLeft.y - tempShowOffset.y / 2;
        }
        else if (tempWorldPoint.y - tempShowOffset.y / 2 < tempBottomRight.y)
        {
            tempWorldPoint.y = tempBottomRight.y + tempShowOffset.y / 2;

        }

        Vector3 targetTranSceenPosition = m_Camera.ScreenToWorldPoint(tempWorldPoint);
        Vector3 tempOptionParent = m_TransformOptionParent.position;
        // Only y changes; the option parent keeps its x and z.
        tempOptionParent.y = targetTranSceenPosition.y;

        m_TransformOptionParent.position = tempOptionParent;
    }

    private void OnClickViewCardBtn()
    {
        if (m_PlayerInfo != null)
        {
            MainLogic.RequestViewInfocard(m_PlayerInfo.m_nRoleID);
            HideObject();
        }
    }

    private void OnClickAddFriendBtn()
    {
        if (m_PlayerInfo != null)
        {
            // Add friend sends id, name and sex, while the blacklist request below sends only id
            // and name.
            MainLogic.RequestAddFriend(new FriendInfo { m_nRoleID = m_PlayerInfo.m_nRoleID, m_strRoleName = m_PlayerInfo.m_strName, m_nSex = m_PlayerInfo.m_nSex }, true);
            HideObject();
        }
    }

    private void OnClickAddBlackBtn()
    {
        if (m_PlayerInfo != null)
        {
            MainLogic.RequestForbidFriend(new FriendInfo { m_nRoleID = m_PlayerInfo.m_nRoleID, m_strRoleName = m_PlayerInfo.m_strName });
            HideObject();
        }
    }

}
