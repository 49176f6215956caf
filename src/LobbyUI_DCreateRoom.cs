/*
 * Room-creation dialog: PrepareCreate fills in a default name and clears the password, and
 * OnConfirmClick sends the create request unless the password contains Chinese characters, in
 * which case a tip is shown instead. Enabling and disabling the dialog attaches and detaches a
 * guide arrow on the confirm button during the dance and tradition guide steps. Cancelling hides
 * the dialog and broadcasts the event that makes the lobby show its own arrow again.
 */
using UnityEngine;

using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

public class LobbyUI_DCreateRoom : MonoBehaviour 
{
	[SerializeField]
    Camera m_MyCamera = null;

	[SerializeField]
	UIInput m_RoomName = null;

	[SerializeField]
	UIInput m_RoomPwd = null;

	[SerializeField]
	Transform m_NewGuideConfirmDock = null;
	[SerializeField]
	Transform m_NewGuideConfirmTL = null;
	[SerializeField]
	Transform m_NewGuideConfirmBR = null;

	public string RoomName
	{
		get
		{ 
			return m_RoomName.text; 
		}
	}
	
	public string RoomPwd
	{
		get
		{ 
			return m_RoomPwd.text; 
		}
	}

    void OnEnable()
    {
        // Uses the same guide-state test as the lobby; blocking mode passes the confirm button's
        // screen corners, projected with this dialog's camera.
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            if (NewGuideData.m_GuideBlocking)
            {
                Vector3 tl = m_MyCamera.WorldToScreenPoint(m_NewGuideConfirmTL.position);
                Vector3 br = m_MyCamera.WorldToScreenPoint(m_NewGuideConfirmBR.position);
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideConfirmDock, GuideArrowDir.T2B, tl, br);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideConfirmDock, GuideArrowDir.T2B);
            }
        }
    }

    void OnDisable()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance
                || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition;
    }

	void OnConfirmClick(GameObject obj)
	{
		CreateRoomType roomType = CreateRoomType.Normal;
		
		// Only the password is checked; the room name is sent as typed.
		if(!CommonFunc.HasChinese(m_RoomPwd.text))
		{
			NetworkMgr.SendMsg( new GameMsg_C2S_CreateRoom()
			{
				m_strRoomName = m_RoomName.text,
				m_strRoomPwd = m_RoomPwd.text,
				m_nRoomType = (byte)roomType,
                m_nPhoneOS = (byte)CommonValue.PhoneOS
			});			
		}
		else
		{
			string tips = SystemTips.GetTipsContent("Login_RegChinesePwd");
			TipsBoxMgr.ShowOKTipsBox(tips, null);
		}
	}

	void OnCancelClick(GameObject obj)
	{
		gameObject.SetActive(false);

        // SetActive(false) runs OnDisable first, which detaches this dialog's arrow before the
        // lobby attaches its create-room arrow again.
        Messenger.Broadcast("NewGuide_ShowGuideArrow_LobbyCreate");
	}

	public void PrepareCreate()
	{
		m_RoomName.text = SystemTips.GetTipsContent("CreateRoom_DefaultName");
		m_RoomPwd.text = string.Empty;
	}
}
