/*
 * Fills the panel that shows the player and the matched partner side by side: names, levels,
 * constellation names, the match rate in digit sprites, the partner's words and both small photos.
 * InitMatchData is a coroutine that drives SetImage for the partner and then for the player, one
 * after the other. When both are done it schedules RequestTryEnterRoom, which after six seconds
 * marks the match as successful and asks the server to enter the room. The two role IDs are kept
 * so ReleaseTexture can free the photos later, at the start of the next InitMatchData and when the
 * lobby window hides.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Data.Tips;

public class ConstellationUI_MatchSucUI : MonoBehaviour
{
    [SerializeField]
    private UITexture m_selfPic;
    [SerializeField]
    private UILabel m_selfName;
    [SerializeField]
    private UILabel m_selfLevel;
    [SerializeField]
    private UILabel m_selfConstellation;
    [SerializeField]
    private UISprite m_selfSprite;
    [SerializeField]
    private GameObject m_selfLoading;
    [SerializeField]
    private UITexture m_otherPic;
    [SerializeField]
    private UILabel m_otherName;
    [SerializeField]
    private UILabel m_otherLevel;
    [SerializeField]
    private UILabel m_otherConstellation;
    [SerializeField]
    private UISprite m_otherSprite;
    [SerializeField]
    private GameObject m_otherLoading;
    [SerializeField]
    private UISprite m_matchRateGe;
    [SerializeField]
    private UISprite m_matchRateShi;
    [SerializeField]
    private UISprite m_matchRateBai;
    [SerializeField]
    private UILabel m_monologue;

    private uint m_otherRoleId;
    private uint m_selfRoleId;

    /// <summary>
    /// Indexed directly by constellation value, so only values 0 to 11 are accepted; any other
    /// value throws IndexOutOfRangeException.
    /// </summary>
    private string[] constell = { "All_Constell_1", "All_Constell_2", "All_Constell_3", "All_Constell_4", 
                                      "All_Constell_5", "All_Constell_6", "All_Constell_7", "All_Constell_8",
                                      "All_Constell_9", "All_Constell_10", "All_Constell_11", "All_Constell_12" };

    public void ReleaseTexture()
    {
        PhotoLoader.ReleaseLocalTexture(m_otherRoleId, PhotoType.Small);
        PhotoLoader.ReleaseLocalTexture(m_selfRoleId, PhotoType.Small);
    }
    
    public IEnumerator InitMatchData(ConstellationMatchSucInfo info)
    {
        // Runs before the role IDs are replaced, so it frees the photos of the previous match.
        ReleaseTexture();
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            m_otherName.text = info.m_strRoleName;
            m_otherLevel.text = System.Convert.ToString(info.m_nLevel);
            m_otherConstellation.text = SystemTips.GetTipsContent(constell[info.m_nConstellation]);

            m_selfName.text = player.RoleAttr.RoleName;
            m_selfLevel.text = System.Convert.ToString(player.RoleAttr.Level);
            m_selfConstellation.text = SystemTips.GetTipsContent(constell[player.RoleAttr.Constellation]);
            // The rate is drawn with digit sprites. 100 shows 1, 0, 0 with the hundreds sprite
            // visible. Below 100, e.g. 47, the ones digit is 7, the tens digit is 4 and hundreds
            // is hidden; 5 shows tens 0 and ones 5. Above 100 only an error is logged and the
            // sprites keep their previous state.
            int matchRate = info.m_nMatchRate;
            if (matchRate > 100)
            {
                Debug.LogError("rate is bigger than 100%");
            }
            else if(matchRate == 100)
            {
                m_matchRateGe.spriteName = "zudui_shuzi_0";
                m_matchRateShi.spriteName = "zudui_shuzi_0";
                m_matchRateBai.gameObject.SetActive(true);
                m_matchRateBai.spriteName = "zudui_shuzi_1";
            }
            else
            {
                m_matchRateGe.spriteName = "zudui_shuzi_" + matchRate % 10;
                m_matchRateShi.spriteName = "zudui_shuzi_" + matchRate / 10;
                m_matchRateBai.gameObject.SetActive(false);
            }
            m_monologue.text = info.m_strWishWords;

            m_otherRoleId = info.m_nRoleID;

            // Steps the inner coroutine by hand, one frame per step. Whatever it yields is
            // replaced by null, so the two photos load in sequence, partner first.
            IEnumerator itor = SetImage(m_otherRoleId, m_otherPic, m_otherSprite, m_otherLoading);
            while (itor.MoveNext())
            {
                yield return null;
            }

            m_selfRoleId = player.RoleAttr.RoleID;

            itor = SetImage(m_selfRoleId, m_selfPic, m_selfSprite, m_selfLoading);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // Both calls use the string name, so StopCoroutine can cancel a timer left by an
            // earlier InitMatchData, and only one six-second timer is pending.
            StopCoroutine("RequestTryEnterRoom");
            StartCoroutine("RequestTryEnterRoom", 6.0f);
        }
        else
        {
            Debug.LogError("Init constellation ui failed.MainPlayer can not be null.");
        }
    }

    private IEnumerator RequestTryEnterRoom(float time)
    {
        // If this GameObject is deactivated before the delay ends, the coroutine stops and no
        // enter request is sent.
        yield return new WaitForSeconds(time);

        // Set before sending; ConstellationUI_Control.BackToWorld checks it when entering the room
        // fails.
        ConstellationLobbyData.m_isMatchSuc = true;

        GameMsg_C2S_EnterConstellationRoom msg = new GameMsg_C2S_EnterConstellationRoom();
        NetworkMgr.SendMsg(msg);
    }
    
    public IEnumerator SetImage(uint roleId, UITexture m_PhotoTexture, UISprite m_PhotoSprite, GameObject m_PhotoLoading)
    {
        // The sprite placeholder and the loading indicator stay visible until the photo step
        // finishes; every path below ends by hiding the loading indicator.
        m_PhotoSprite.gameObject.SetActive(true);
        m_PhotoTexture.gameObject.SetActive(false); 
        m_PhotoLoading.SetActive(true);
        // The local file name is the role ID followed by "_0", e.g. role 1234 gives "1234_0". The
        // MD5 of CommonValue.ImageDir + "1234_0.lwp" goes to DownloadPhoto together with the
        // download server address and the server ID.
        string imageName = roleId + "_" + (byte)0;
        IEnumerator itor = null;
        PhotoLoader downloadBig = new PhotoLoader();
        string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + imageName + ".lwp");
        itor = downloadBig.DownloadPhoto(roleId,
                                         PhotoType.Small,
                                         strMd5,
                                         LoveDance.Client.Data.Setting.ServerSetting.DownloadIP,
                                         LoveDance.Client.Data.Setting.ServerSetting.DownloadPort,
                                         ThirdData.m_ServerId);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // load local image
        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }

            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_PhotoSprite.gameObject.SetActive(false);
                m_PhotoTexture.gameObject.SetActive(true);
                m_PhotoTexture.mainTexture = smallInfo.m_Texture;
                // Resizes the texture widget to the photo's own pixel size.
                m_PhotoTexture.MakePixelPerfect();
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

        m_PhotoLoading.SetActive(false);
    }
}
