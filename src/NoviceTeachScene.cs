/*
 * Runs the novice teaching scene. The public coroutine PlayerEnterScene places a temporary
 * teacher's model onto the NPC stand, swaps the main player's model onto the main-player stand,
 * and loads style textures picked by the player's sex. It then hides the main player and that
 * stand, fills the PlayMaker FSM variables, and calls StartWelcome. Each nested loader is pumped
 * with MoveNext, yielding one frame per step, so the steps finish strictly in order. Awake must
 * have cached the sibling components first. OnDestroy restores the visibility flag the sequence
 * turned off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoviceTeachScene : MonoBehaviour
{
    /// <summary>
    /// Sibling component holding the stands, FSMs, UI root, texture arrays and style prefixes this
    /// script drives; looked up once in Awake.
    /// </summary>
    NoviceTeachSceneBehaviour m_TeachSceneBehaviour;
    int[] m_DancerStagePos;

    /// <summary>
    /// Sibling scene component, used here only in Start to lock the camera.
    /// </summary>
    CSceneBehaviour m_SceneBehaviour;
    private PlayMakerFSM[] m_DanceEffects;
    /// <summary>
    /// Both components must sit on this same GameObject, since most later methods use these fields
    /// without a null check.
    /// </summary>
    void Awake()
    {
        m_TeachSceneBehaviour = gameObject.GetComponent<NoviceTeachSceneBehaviour>();
        
        
        m_SceneBehaviour = gameObject.GetComponent<CSceneBehaviour>();
    }
    void Start()
    {
        m_SceneBehaviour.CameraFixed(true);
    }

    public IEnumerator PlayerEnterScene()
    {

        IEnumerator itor = null;
        
        //1.创建原型角色
        NovicePlayer teacherPlayer = NoviceTeachData.CreateTeacher();
        m_TeachSceneBehaviour.StandNpcPlayer[0].gameObject.SetActive(true);
        itor = NoviceTeachData.ReplacePlayer(teacherPlayer.m_Player, m_TeachSceneBehaviour.StandNpcPlayer[0].gameObject, LoveDance.Client.Common.PhysicsType.NPCGuide);
        // Pumping the enumerator by hand makes the model replacement finish before the temporary
        // teacher player is destroyed on the next step.
        while (itor.MoveNext()) { yield return null; }
        // The teacher player created above is destroyed once its model has been placed on the
        // stand.
        itor = NoviceTeachData.DestroyPlayer(teacherPlayer);
        while (itor.MoveNext()) { yield return null; }



        //2.替换主角模型
        m_TeachSceneBehaviour.StandMainPlayer.gameObject.SetActive(true);
        // Same replacement for the main player onto its own stand, this time with the player
        // physics type.
        itor = NoviceTeachData.ReplacePlayer(LoveDance.Client.Logic.CommonLogicData.MainPlayer, m_TeachSceneBehaviour.StandMainPlayer.gameObject, LoveDance.Client.Common.PhysicsType.Player);
        while (itor.MoveNext()) { yield return null; }


        //3.加载主角贴图
        itor = LoadStyleTexture();
        // Waits for every style texture before the main player is hidden and the FSMs are started.
        while (itor.MoveNext()) { yield return null; }

        PlayerBase gtMainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            // Hides the main player while the scene runs; OnDestroy sets this back to true.
            gtMainPlayer.IsToShow = false;
        }
        // The stand used for the model swap is switched off again once the textures are in place.
        m_TeachSceneBehaviour.StandMainPlayer.gameObject.SetActive(false); 


        // Sex and subtitle variables are written before StartWelcome, so the teaching flow starts
        // with them already set.
        SetSex(m_TeachSceneBehaviour.NoviceTeachCtrlFsm);
        SetNoviceTeachTitles(m_TeachSceneBehaviour.NameFSM);
        m_TeachSceneBehaviour.StartWelcome();
    }

    /// <summary>
    /// Runs the try-on on this component, so the coroutine ends if this GameObject is destroyed or
    /// deactivated.
    /// </summary>
    private void MainPlayerTryOnCloth(List<uint> ids)
    {
        StartCoroutine(TryOnCloth(ids));
    }

    /// <summary>
    /// Shows the loading overlay and waits until the clothes in ids are tried on. It then sends
    /// finish_cloth to the control FSM so the flow can continue, and hides the overlay.
    /// </summary>
    IEnumerator TryOnCloth(List<uint> ids)
    {
        LoadingControl.ShowLoading(true);
        IEnumerator itor = NoviceTeachData.TryCloth(ids);
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_TeachSceneBehaviour.NoviceTeachCtrlFsm.SendEvent("finish_cloth");
        LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// Undoes the IsToShow = false set in PlayerEnterScene; a null main player is skipped.
    /// </summary>
    void OnDestroy()
    {
        PlayerBase gtMainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            gtMainPlayer.IsToShow = true;
        } 
    }

    /// <summary>
    /// Copies the main player's sex into the FSM bool isBoy; does nothing when either the FSM or
    /// the main player is null.
    /// </summary>
    private void SetSex(PlayMakerFSM fsm)
    {
        PlayerBase gtMainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        if (fsm != null && gtMainPlayer != null)
        {
            fsm.FsmVariables.GetFsmBool("isBoy").Value = gtMainPlayer.RoleAttr.IsBoy;
        }
    }
    /// <summary>
    /// Subtitles 1, 2 and 4 take the teacher name from the Guide_NpcName tip, and subtitle 3 takes
    /// the main player's role name. Each name is passed as the second format argument after an
    /// empty first one. The boy and girl question texts take no arguments.
    /// </summary>
    private void SetNoviceTeachTitles(PlayMakerFSM fsm)
    {
        PlayerBase gtMainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        if (fsm != null && gtMainPlayer != null)
        {
            // Applies the font to the UI root before its texts are filled.
            GlobalFunc.SetFont(m_TeachSceneBehaviour.UIObject.gameObject);
            string strTeacher = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Guide_NpcName");
            string strGirl = gtMainPlayer.RoleAttr.RoleName;
            fsm.FsmVariables.GetFsmString("txt1").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_Subtitle_1", new string[] { string.Empty, strTeacher });
            fsm.FsmVariables.GetFsmString("txt2").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_Subtitle_2", new string[] { string.Empty, strTeacher });
            fsm.FsmVariables.GetFsmString("txt3").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_Subtitle_3", new string[] { string.Empty, strGirl });
            fsm.FsmVariables.GetFsmString("txt4").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_Subtitle_4", new string[] { string.Empty, strTeacher });
            fsm.FsmVariables.GetFsmString("boy-q1").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleBoy_1");
            fsm.FsmVariables.GetFsmString("boy-q2").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleBoy_2");
            fsm.FsmVariables.GetFsmString("boy-q3").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleBoy_3");
            fsm.FsmVariables.GetFsmString("girl-q1").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleGirl_1");
            fsm.FsmVariables.GetFsmString("girl-q2").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleGirl_2");
            fsm.FsmVariables.GetFsmString("girl-q3").Value = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleGirl_3");

        }
    }
    /// <summary>
    /// Stops this object's audio source if it has one, then disables both FSMs and hides the UI;
    /// the behaviour check skips that second part when Awake found no component.
    /// </summary>
    public void StopNoviceTeach()
    {
        AudioSource gcAudioSource = gameObject.GetComponent<AudioSource>();
        if (gcAudioSource != null)
        {
            gcAudioSource.Stop();
        }

        if (m_TeachSceneBehaviour != null)
        {
            m_TeachSceneBehaviour.NameFSM.enabled = false;
            m_TeachSceneBehaviour.NoviceTeachCtrlFsm.enabled = false;
            m_TeachSceneBehaviour.UIObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the texture named by each non-null cartoon entry one after another, then assigns it
    /// only when both the texture and the entry's UI texture exist.
    /// </summary>
    private IEnumerator LoadCartoonTexture()
    {
        IEnumerator itor = null;
        NoviceUITexture[] arrayCartoon = m_TeachSceneBehaviour.ArrayCartoon;
        for (int i = 0; i < arrayCartoon.Length; i++)
        {
            if (arrayCartoon[i] != null)
            {
                itor = LoveDance.Client.Loader.UIWndLoader.LoadTexture(arrayCartoon[i].m_strTexName);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                Texture tex = LoveDance.Client.Loader.UIWndLoader.GetTexture(arrayCartoon[i].m_strTexName);
                if (tex != null && arrayCartoon[i].m_UITexture != null)
                {
                    arrayCartoon[i].m_UITexture.mainTexture = tex;
                }
            }
        }
    }
    /// <summary>
    /// Same loop as the cartoon loader, but each name is built by GetStyleName from the entry's
    /// suffix. The widget is also resized after the texture is assigned.
    /// </summary>
    private IEnumerator LoadStyleTexture()
    {
        IEnumerator itor = null;
        NoviceUITexture[] arrayStyle = m_TeachSceneBehaviour.ArrayStyle;
        string texName = string.Empty;
        PlayerBase gtMainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        for (int i = 0; i < arrayStyle.Length; i++)
        {
            if (arrayStyle[i] != null)
            {
                if (gtMainPlayer != null)
                {
                    texName = GetStyleName(arrayStyle[i].m_strTexName, gtMainPlayer.RoleAttr.IsBoy, m_TeachSceneBehaviour.BoyStyleTexNamePrefix, m_TeachSceneBehaviour.GirlStyleTexNamePrefix);
                }



                itor = LoveDance.Client.Loader.UIWndLoader.LoadTexture(texName);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                Texture tex = LoveDance.Client.Loader.UIWndLoader.GetTexture(texName);
                if (tex != null && arrayStyle[i].m_UITexture != null)
                {
                    arrayStyle[i].m_UITexture.mainTexture = tex;
                    // Resizes the widget to the pixel size of the texture just assigned.
                    arrayStyle[i].m_UITexture.MakePixelPerfect();
                }
            }
        }
    }
    /// <summary>
    /// Prepends the prefix for the player's sex; for example end "01" with boyPrefix "style_b_" and
    /// isBoy true gives "style_b_01".
    /// </summary>
    private string GetStyleName(string end, bool isBoy, string boyPrefix, string girlPrefix)
    {
        return isBoy ? boyPrefix + end : girlPrefix + end;
    }
}
