/*
 * Shows the local player's team flag and sends team or free-mode switch requests to
 * RoomUI_Control. SetCurretnTeam caches the team index that IsChangeTeam compares against.
 * SetTeamMode decides who may use the selector and sets the background width. Each select handler
 * first sends the same PlayMaker event as Start, then decides whether to send a request.
 */
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;

public class RoomUI_TeamSelect : MonoBehaviour {

    [SerializeField]
    private UISprite m_CurrentTeamBtn                       = null;
    [SerializeField]
    private PlayMakerFSM m_PMFSM                            = null;
    [SerializeField]
    private UIImageButton m_BtnCurFlag                      = null;
    [SerializeField]
    private UILabel m_LblCurFlag                            = null;
    [SerializeField]
    private GameObject m_FreeGo                             = null;
    [SerializeField]
    private RoomUI_Control m_RoomUIControl                  = null;
    [SerializeField]
    private Transform m_Bg                                  = null;
    [SerializeField]
    private float m_BgXIsHost                               = 0;
    [SerializeField]
    private float m_BgXNotHost                              = 0;

    /// <summary>
    /// Integer value of the last team color passed to SetCurretnTeam; it is 0 before any call.
    /// </summary>
    private int m_CurrentTeamIndex                          = 0;

    /// <summary>
    /// Indexed by team number: 0 free, 1 red, 2 blue. The same number builds the tip key, so 1
    /// gives Room_Flag_1.
    /// </summary>
    private string[] m_sSpriteName = new string[]
    {
        CommonDef.SPRITE_FLAG_FREE,
        CommonDef.SPRITE_FLAG_RED,
        CommonDef.SPRITE_FLAG_BLUE,
    };

    void Start()
    {
        TweenBack();
    }
    
    private void OnSelectBlue()
    {
        TweenBack();

        if (IsChangeTeam(RoomTeamColor.BLUE))
        {
            m_RoomUIControl.RequestSwitchRoomTeamMode(RoomDanceMode.TEAM, RoomTeamColor.BLUE);
        }
    }

    private void OnSelectRed()
    {
        TweenBack();

        if (IsChangeTeam(RoomTeamColor.RED))
        {
            m_RoomUIControl.RequestSwitchRoomTeamMode(RoomDanceMode.TEAM, RoomTeamColor.RED);
        }
    }

    private void OnSelectFree()
    {
        TweenBack();

        if (IsChangeTeam(RoomTeamColor.NONE))
        {
            m_RoomUIControl.RequestSwitchRoomTeamMode(RoomDanceMode.SINGLE, RoomTeamColor.NONE);
        }
    }

    private void TweenBack()
    {
        m_PMFSM.SendEvent("shouhui");
    }

    /// <summary>
    /// Only a dancer whose team value is 1 or 2 gets a new sprite and label; other values leave
    /// them as they are. Non-dancers see the disabled flag. The index is cached in every case.
    /// </summary>
    public void SetCurretnTeam(RoleRoomType type, RoomTeamColor teamType, bool isHost)
    {
        int index = (int)teamType;

        if (type == RoleRoomType.Dancer)
        {
            if ((int)teamType > 0 && (int)teamType < 3)
            {
                int i = (int)teamType;
                m_CurrentTeamBtn.spriteName = m_sSpriteName[i];
                m_LblCurFlag.text = SystemTips.GetTipsContent("Room_Flag_" + i);
            }
        }
        else
        {
            m_CurrentTeamBtn.spriteName = CommonDef.SPRITE_FLAG_DISABLED;
        }

        if (index != m_CurrentTeamIndex)
        {
            m_CurrentTeamIndex = index;
        }
    }

    private bool IsChangeTeam(RoomTeamColor teamColor)
    {
        // True when the requested color's integer value differs from the cached index, so picking
        // the team already shown sends no request.
        return (m_CurrentTeamIndex == (int)teamColor) ? false : true;
    }

    public void SetTeamMode(RoleRoomType type, RoomDanceMode mode, bool isHost)
    {
        m_FreeGo.gameObject.SetActive(isHost);
        m_BtnCurFlag.isEnabled = isHost;

        // Single mode resets to the free sprite and label. For a non-host, the disabled-sprite
        // branch below then overrides this.
        if (mode == RoomDanceMode.SINGLE)
        {
            int i = 0;
            m_CurrentTeamBtn.spriteName = m_sSpriteName[i];
            m_LblCurFlag.text = SystemTips.GetTipsContent("Room_Flag_" + i);
        }

        // localScale returns a struct copy, so x is changed on the copy and written back, keeping
        // y and z.
        Vector3 bgScale = m_Bg.localScale;

        if (!isHost)
        {
            if (mode == RoomDanceMode.SINGLE || type != RoleRoomType.Dancer)
            {
                TweenBack();
                m_BtnCurFlag.isEnabled = false;
                m_CurrentTeamBtn.spriteName = CommonDef.SPRITE_FLAG_DISABLED;
            }
            else if (mode == RoomDanceMode.TEAM)
            {
                m_BtnCurFlag.isEnabled = true;
            }
           
            bgScale.x = m_BgXNotHost;
        }
        else
        {
            bgScale.x = m_BgXIsHost;
        }

        m_Bg.localScale = bgScale;
    }
}
