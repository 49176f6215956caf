/*
 * Handles the rename dialog. Confirm sends a rename request with the entered text only when it is
 * not empty and the main player holds an item of type 31003. An empty name or a missing item shows
 * a tip box instead.
 */
using UnityEngine;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.Item;

public class PersonalBoard_ChangeName : MonoBehaviour {

    [SerializeField]
    UIInput m_InputName;

    /// <summary>
    /// Clears the input so each opening starts blank.
    /// </summary>
    public void InitChangeName()
    {
        m_InputName.text = string.Empty;
    }

    /// <summary>
    /// Cancel only hides the dialog; confirm leaves it open.
    /// </summary>
    void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }

    void OnClickConfirmBtn()
    {
        if (!string.IsNullOrEmpty(m_InputName.text))
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                // The check only looks the item up; nothing here uses or removes it.
                CItemBase cardItem = mainPlayer.RoleItem.GetItemByType(31003);
                if (cardItem != null)
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoleName()
                    {
                        m_strRoleName = m_InputName.text
                    });
                }
                else
                {
                    string strTips = SystemTips.GetTipsContent("World_NoChangeNameCard");
                    TipsBoxMgr.ShowOKTipsBox(strTips, null);
                }
            }
            else
            {
                Debug.LogError("PersonalBoard_Information OnChangeName, NewPlayer can not be null.");
            }
        }
        else
        {
            string strTips = SystemTips.GetTipsContent("CreateRole_EmptyNick");
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        }
    }
}
