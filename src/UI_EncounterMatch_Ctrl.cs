/*
 * Drives the matchmaking screen. ShowUI resets the view and starts Init, which loads the
 * background texture and then the waiting-state texture, and only then sends the match request.
 * OnMatchSuc swaps to the matched texture, waits about a second and starts the switch into the
 * encounter. OnMatchFail shows a rematch button instead. Textures loaded by name are released once
 * per showing, on hide or on destroy.
 */
using LoveDance.Client;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Encounter;
using System.Collections;
using UnityEngine;

public class UI_EncounterMatch_Ctrl : MonoBehaviour
{
    [SerializeField]
    private UITexture m_TextureBg;
    [SerializeField]
    private UITexture m_TextureState;
    [SerializeField]
    private UILabel m_LabetTips;
    [SerializeField]
    private GameObject m_RematchBtn;

    private bool m_bHasReleaseTex = false;
    /// <summary>
    /// True only after Init has sent the match request; closing before that sends no cancel
    /// message.
    /// </summary>
    private bool m_bHasSendMsg = false;

    private string m_strBgTexture = "xiehou_1";
    /// <summary>
    /// Name of the state texture currently loaded, or empty when none is loaded. SwitchState
    /// releases the previous name after loading the new one.
    /// </summary>
    private string m_strCurState = string.Empty;

    private void Start()
    {
        m_LabetTips.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Encounter_MatchTips");
    }

    public void ShowUI()
    {
        // Re-arms the release guard so this showing's textures are released on hide.
        m_bHasReleaseTex = false;
        gameObject.SetActive(true);

        m_RematchBtn.SetActive(false);
        m_LabetTips.gameObject.SetActive(true);
        m_TextureBg.gameObject.SetActive(false);
        m_TextureState.gameObject.SetActive(false);
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        m_bHasSendMsg = false;
        IEnumerator itor = UIWndLoader.LoadTexture(m_strBgTexture);
        // Steps the loader's enumerator by hand, one step per frame, so the load finishes inside
        // this coroutine before the texture is fetched.
        while (itor.MoveNext())
        {
            yield return null;
        }

        Texture tex = UIWndLoader.GetTexture(m_strBgTexture);
        if(tex != null)
        {
            m_TextureBg.mainTexture = tex;
            m_TextureBg.gameObject.SetActive(true);
        }
        itor = SwitchState(false);
        while(itor.MoveNext())
        {
            yield return null;
        }
        // Marked as sent before sending, so a close from here on also cancels the request on the
        // server.
        m_bHasSendMsg = true;
        OnSendMatchMsg();
    }

    void OnSendMatchMsg()
    {
        GameMsg_C2S_RequestEncounterMatch msg = new GameMsg_C2S_RequestEncounterMatch();
        LoveDance.Client.Network.NetworkMgr.SendMsg(msg);
    }

    void OnClickRematchBtn()
    {
        m_RematchBtn.SetActive(false);
        m_LabetTips.gameObject.SetActive(true);
        OnSendMatchMsg();
    }

    IEnumerator SwitchState(bool hasMatch)
    {
        // Kept so the old texture can be released once the new one is loaded and assigned.
        string oldState = m_strCurState;
        
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            m_strCurState = GetState(hasMatch,player.RoleAttr.IsBoy);
        }
        else
        {
            Debug.LogError("UI_EncounterMatch_Ctrl SwitchState, NewPlayer can not be null.");
        }
        
        IEnumerator itor = UIWndLoader.LoadTexture(m_strCurState);
        while (itor.MoveNext())
        {
            yield return null;
        }

        Texture tex = UIWndLoader.GetTexture(m_strCurState);
        if(tex != null)
        {
            m_TextureState.mainTexture = tex;
            m_TextureState.MakePixelPerfect();
            m_TextureState.gameObject.SetActive(true);
        }
        
        //release previous texture.
        if(oldState != string.Empty)
        {
            UIWndLoader.ReleaseTexture(oldState);
        }
    }

    void OnCloseClickEvent()
    {
        HideUI();
        if(m_bHasSendMsg)
        {
            GameMsg_C2S_CancelEncounterMatch msg = new GameMsg_C2S_CancelEncounterMatch();
            LoveDance.Client.Network.NetworkMgr.SendMsg(msg);
        }
    }

    public void OnMatchSuc()
    {
        m_LabetTips.gameObject.SetActive(false);
        // Runs on the shared MainCoroutine object rather than on this one, so deactivating this
        // object in HideUI does not stop it.
        MainCoroutine.mainCoroutine.StartCoroutine(MatchSuc());
    }

    public void OnMatchFail()
    {
        m_RematchBtn.SetActive(true);
        m_LabetTips.gameObject.SetActive(false);
    }

    IEnumerator MatchSuc()
    {
        IEnumerator itor = SwitchState(true);

        while(itor.MoveNext())
        {
            yield return null;
        }

        // Counts down frame time for about one second so the matched picture is visible before
        // switching.
        float waitTime = 1f;
        while(waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            yield return null;
        }

        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.SwitchToEncounter());
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
        ReleaseTexture();
        StopCoroutine("SwitchState");
    }

    private void OnDestroy()
    {
        ReleaseTexture();
    }

    void ReleaseTexture()
    {
        // The guard makes repeated calls, such as HideUI followed by OnDestroy, release each
        // texture only once.
        if(!m_bHasReleaseTex)
        {
            m_TextureBg.mainTexture = null;
            m_TextureState.mainTexture = null;
            UIWndLoader.ReleaseTexture(m_strBgTexture);
            if(m_strCurState != null)
            {
                UIWndLoader.ReleaseTexture(m_strCurState);
                m_strCurState = string.Empty;
            }
            m_bHasReleaseTex = true;
        }
    }

    /// <summary>
    /// For example, a match gives "xiehou_nannv" for either gender, and no match for a boy gives
    /// "xiehou_nan".
    /// </summary>
    private string GetState(bool hasMatch,bool isBoy)
    {
        if(hasMatch)
        {
            return "xiehou_nannv";
        }
        else if(isBoy)
        {
            return "xiehou_nan";
        }
        else
        {
            return "xiehou_nv";
        }
    }
}
