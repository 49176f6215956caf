/*
 * Fills a player info card from a PlayerCardInfo: constellation, level, experience bar, location,
 * signature, dance group and couple details. SetImage is a coroutine that downloads the player's
 * photo and shows the small local copy, and ReleaseImage frees that copy. The button handlers pass
 * the ids stored by InitInfo to m_Control, so InitInfo must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.Friend;

public class InfocardUI_Infomation : MonoBehaviour
{
	[SerializeField]
	private InfocardUI_Control m_Control = null;
	[SerializeField]
	private UILabel m_PlayerConstellation;
	[SerializeField]
	private UILabel m_PlayerLev;
	[SerializeField]
	private UILabel m_PlayerLoc;
	[SerializeField]
	private UILabel m_PlayerSign;
	[SerializeField]
	private UILabel m_DanceGroup;
	[SerializeField]
	private UILabel m_CoupleName;
	[SerializeField]
	private UILabel m_CoupleDate;
	[SerializeField]
	private UILabel m_CoupleWord;
	[SerializeField]
	private UILabel m_CoupleDateWord;
	[SerializeField]
	private UISprite m_ConsIcon;
	[SerializeField]
	private UISprite m_ExpBar;

	[SerializeField]
	private UISprite m_PhotoSprite;
	[SerializeField]
    private UITexture m_PhotoTexture;
	[SerializeField]
	private GameObject m_PhotoLoading;

	private uint m_PlayerID;
	private uint m_DanceGroupID;
	private uint m_CoupleID;

	/// <summary>
	/// 根据网络返回数据初始化详细信息
	/// </summary>
	/// <param name="info"></param>
	public void InitInfo(PlayerCardInfo info)
	{
		m_PlayerID = info.m_nRoleID;

		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		// Without a main player, only the constellation text and the experience bar are skipped;
		// the other fields are still filled.
		if (mainPlayer == null)
		{
			Debug.LogError("InfocardUI_Infomation InitInfo, PlayerBase is null.Please check it.");
		}

		if (mainPlayer != null)
		{
			m_PlayerConstellation.text = SystemTips.GetTipsContent(mainPlayer.RoleAttr.GetConstellationByID(info.m_nConstellation));
		}

		// The sprite name adds 2 to the constellation value, so constellation 0 gives "xingzuo_2".
		m_ConsIcon.spriteName = "xingzuo_" + (info.m_nConstellation + 2).ToString();

        m_PlayerLev.text = "Lv " + info.m_nLev.ToString();
	
		//setting exp
		if(mainPlayer != null)
		{
			SetExpBarLength(info.m_nExp, mainPlayer.RoleAttr.GetTotalExpByLev(info.m_nLev));
		}
		
		SetLocation(info.m_strLineName, info.m_nRoomId, info.m_nState);

		m_PlayerSign.text = info.m_strSign;

		m_DanceGroupID = info.m_nDanceGroupId;
		// A group id of 0 blanks the text, and OnClickDanceGroup then does nothing.
		if(m_DanceGroupID != 0)
		{
			m_DanceGroup.text = info.m_strDanceGroup;
		}
		else
		{
			m_DanceGroup.text = string.Empty;
		}

		m_CoupleID = info.m_nCoupleRoleId;
		if(m_CoupleID != 0)
		{
			m_CoupleName.text = info.m_strCoupleRoleName;

			// A positive wedding date shows the married wording and that date. Otherwise the
			// couple date is shown with the unmarried wording. Both values are cast to int and
			// converted by GetDateTimeByInt32From1970.
			if(info.m_nWeddingDate > 0)//结婚了
			{
				// 已婚爱人一条消息
				m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordHasMarried");
				m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateHasMarried");
				m_CoupleDate.text = CommonFunc.GetDateTimeByInt32From1970((int)info.m_nWeddingDate).ToString("yyyy-MM-dd");

			}
			else //没结婚
			{
				m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordNotMarry");
				m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateNotMarry");
				m_CoupleDate.text = CommonFunc.GetDateTimeByInt32From1970((int)info.m_nCoupleDate).ToString("yyyy-MM-dd");
			}

		}
		else
		{
			m_CoupleName.text = string.Empty;
			m_CoupleDate.text = string.Empty;
			m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordNotMarry");
			m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateNotMarry");
		}

	}
	
	void SetExpBarLength(float exp, float totalExp)
	{
		float exppencent = 0.0f;
        // Zero experience hides the bar; no branch here makes it active again.
        if (exp == 0)
        {
			exppencent = 0.01f;
			m_ExpBar.gameObject.SetActive(false);
        }
		else if (totalExp > 0)
		{
			if (exp > totalExp)
			{
				exp = totalExp;
			}
			// The bar's x scale runs from 0 to 90. For example, 450 of 1000 gives 40.5, and any
			// amount above the total is clamped to 90.
			exppencent = exp / totalExp * 90;
		}
		else
		{
			// A total of zero or less with nonzero experience gives width 0 and logs an error.
			exppencent = 0.0f;
			UnityEngine.Debug.LogError("InfcardUI_Infomation set expBarLength error, totalExp = " + totalExp);
		}
		m_ExpBar.transform.localScale = new Vector3(exppencent, 5.0f, 1.0f);
	}

    //设置玩家大厅或者房间信息
	void SetLocation(string strLineName, int nRoom, byte state)
	{
		string strRoom = string.Empty;
		string strState = string.Empty;
		
		// A room number of 0 or less shows only the line name. Room 7 with state 3 shows the line
		// name, then "007", then the gaming text; any other state shows the waiting text.
		if (nRoom > 0)
		{
			strRoom = nRoom.ToString("D3");
			
			if (state == 3)
			{
				strState = SystemTips.GetTipsContent("All_Gaming");
			}
			else
			{
				strState = SystemTips.GetTipsContent("All_Waiting");
			}
		}

		m_PlayerLoc.text = strLineName + strRoom + strState;
	}

	/// <summary>
	/// 开始下载图片
	/// </summary>
	/// <param name="roleId"></param>
	/// <returns></returns>
	public IEnumerator SetImage(uint roleId)
	{
		m_PhotoSprite.gameObject.SetActive(true);
		m_PhotoTexture.gameObject.SetActive(false);
        m_PhotoLoading.SetActive(true);

		IEnumerator itor = null;

		string imageName = roleId + "_" + (int)PhotoType.Big;

		PhotoLoader downloadBig = new PhotoLoader();
		// The hash is read from the local file for the big photo type and passed to the download
		// call.
		string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + imageName + ".lwp");
		itor = downloadBig.DownloadPhoto(roleId, PhotoType.Small, strMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);

		// The inner enumerator is advanced by hand, one step per frame, so SetImage must run as a
		// coroutine.
		while (itor.MoveNext())
		{
			yield return null;
		}

		// The small photo is shown only if it exists locally after the download and loads;
		// otherwise the placeholder sprite stays.
		if(PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
		{
			itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
			while(itor.MoveNext())
			{
				yield return null;
			}
			PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
			if (smallInfo != null)
			{
				m_PhotoSprite.gameObject.SetActive(false);
				m_PhotoTexture.gameObject.SetActive(true);
                m_PhotoTexture.mainTexture = smallInfo.m_Texture;
            }
			else
			{
				m_PhotoSprite.gameObject.SetActive(true);
				m_PhotoTexture.gameObject.SetActive(false);
			}
		}
		else
		{
			m_PhotoSprite.gameObject.SetActive(true);
			m_PhotoTexture.gameObject.SetActive(false);
		}
        // Every path ends here, so the loading indicator is always cleared.
        m_PhotoLoading.SetActive(false);
	}

	/// <summary>
	/// Matches the LoadTextureLocal of the small photo in SetImage.
	/// </summary>
	public void ReleaseImage(uint roleId)
	{
		PhotoLoader.ReleaseLocalTexture(roleId, PhotoType.Small);
	}

	void OnClickFindBtn()
	{
		m_Control.RequestFindPlayer(m_PlayerID);
	}

	void OnClickDanceGroup()
	{
		if(m_DanceGroupID != 0)
		{
			m_Control.RequestShowDanceGroup(m_DanceGroupID);
		}
	}

	void OnShowImageClickEvent()
	{
		UIMgr.ShowUISync(UIFlag.UI_PhotoScan, m_PlayerID);
	}
}
