/*
 * Shows a single guide bubble that is re-parented under whatever UI or scene node a guide step
 * points at, and tracks the player's progress through the pet tutorial. The static Attach entry
 * points reach the instance registered in Awake and call Attach, which sets the layer and local
 * transform, filters and wraps the text, sizes the background, picks one arrow and places the
 * head, and shows or hides the blocking mask. Dettach moves it back under its original parent and
 * hides it. PetGuideData holds the current step in a static field: it is loaded from a network
 * byte, advanced and saved by SetToNextStep, and read by CheckIsCurrentStepShow to decide which
 * guide groups may show.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Chat;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.GuideArrow;
using UnityEngine;

/// <summary>
/// 宠物引导遮罩
/// </summary>
public class PetGuideCtrl : MonoBehaviour
{
    #region UI相关
    [SerializeField]
    private UILabel     m_txtData;
    [SerializeField]
    private UISprite    m_picBackGround;
    [SerializeField]
    private GameObject  m_objArrowT;
    [SerializeField]
    private GameObject  m_objArrowB;
    [SerializeField]
    private GameObject  m_objArrowL;
    [SerializeField]
    private GameObject  m_objArrowR;
    [SerializeField]
    private TweenPosition m_ArrowTween;
    [SerializeField]
    private GameObject  m_objHead;
    [SerializeField]
    private GameObject[] m_arrPos;

    /// <summary>
    /// Maximum row width used when wrapping text; rows are broken as soon as the next character
    /// would not fit in what remains of this width.
    /// </summary>
    [SerializeField]
    private float       m_ScreenWidth = 150f;

    /// <summary>
    /// Written by ParseText: the measured width of the row when the text fits on exactly one line,
    /// otherwise -1. HandleInputText reads it only when there is at most one line.
    /// </summary>
    private float m_FirstRowWidth = 0;
    /// <summary>
    /// Parent at Awake time; Dettach returns the bubble here and uses it to tell whether the bubble
    /// is currently attached elsewhere.
    /// </summary>
    private Transform m_parentTrans = null;
    #endregion

    /// <summary>
    /// Last instance to run Awake; every static entry point silently does nothing while this is
    /// null.
    /// </summary>
    private static PetGuideCtrl s_petGuideArrow = null;

    void Awake()
    {
        s_petGuideArrow = this;
        GlobalFunc.SetFont(this.gameObject);
        m_parentTrans = this.transform.parent;
        Dettach();
    }

    public static void DettachPetGuideArrow()
    {
        if (s_petGuideArrow != null)
        {
            s_petGuideArrow.Dettach();
        }
    }

    /// <summary>
    /// UI-layer attach without the blocking mask; Attach hides any mask that is showing.
    /// </summary>
    public static void AttachPetGuideArrow(string strTxt, Transform arrowNode, GuideArrowDir arrowDir)
    {
        if (s_petGuideArrow != null)
        {
            s_petGuideArrow.Attach(strTxt, arrowNode, arrowDir, false, Vector3.zero, Vector3.zero, GameLayer.UI);
        }
    }

    /// <summary>
    /// Same as the plain overload but puts the bubble on the Scene_UI layer, which also turns it
    /// 180 degrees about Y.
    /// </summary>
    public static void AttachPetGuideArrowIn3DScene(string strTxt, Transform arrowNode, GuideArrowDir arrowDir)
    {
        if (s_petGuideArrow != null)
        {
            s_petGuideArrow.Attach(strTxt, arrowNode, arrowDir, false, Vector3.zero, Vector3.zero, GameLayer.Scene_UI);
        }
    }

    /// <summary>
    /// Blocking overloads pass the two corner positions through to GuideBlockControl.ShowBlock.
    /// </summary>
    public static void AttachPetGuideArrow(string strTxt, Transform arrowNode, GuideArrowDir arrowDir, Vector3 posTL, Vector3 posBR)
    {
        if (s_petGuideArrow != null)
        {
            s_petGuideArrow.Attach(strTxt, arrowNode, arrowDir, true, posTL, posBR, GameLayer.UI);
        }
    }

    public static void AttachPetGuideArrowIn3DScene(string strTxt, Transform arrowNode, GuideArrowDir arrowDir, Vector3 posTL, Vector3 posBR)
    {
        if (s_petGuideArrow != null)
        {
            s_petGuideArrow.Attach(strTxt, arrowNode, arrowDir, true, posTL, posBR, GameLayer.Scene_UI);
        }
    }

    public void Dettach()
    {
        // Only acts while attached somewhere else, so repeated calls are harmless; it restores
        // identity local transform and the UI layer before hiding, which undoes what Attach
        // changed.
        if (this.transform.parent != m_parentTrans)
        {
            this.transform.parent = m_parentTrans;
            this.transform.localPosition = Vector3.zero;
            this.transform.localRotation = Quaternion.Euler(0, 0, 0);
            this.transform.localScale = Vector3.one;
            CommonFunc.SetLayer(this.gameObject, GameLayer.UI);
            this.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Order matters: the layer and parent are set first, text layout then decides the background
    /// size, and the bottom-arrow branch reads that size, so HandleInputText must run before the
    /// direction branches.
    /// </summary>
    public void Attach(string strTxt, Transform arrowNode, GuideArrowDir arrowDir, bool isBlocking, Vector3 posTL, Vector3 posBR, GameLayer gameLayer)
    {
        CommonFunc.SetLayer(this.gameObject, gameLayer);
        this.transform.parent = arrowNode;
        // Sits at the target node's origin, offset by -10 on local Z.
        this.transform.localPosition = new Vector3(0, 0, -10);
        if(gameLayer == GameLayer.Scene_UI)
            this.transform.localRotation = Quaternion.Euler(0, 180, 0);
        else
            this.transform.localRotation = Quaternion.Euler(0, 0, 0);
        this.transform.localScale = Vector3.one;
        string str = CChatDenyMgr.FilterChatDeny(strTxt);
        // The label's current X scale is used as the font size for measuring and line height;
        // AddText then writes that same value back to the label scale.
        HandleInputText(str, m_ScreenWidth, m_txtData.transform.localScale.x);

        // Each direction enables exactly one of the four arrows, sets the tween's target offset,
        // and moves the head to one of m_arrPos entries 0 to 3; m_arrPos therefore needs at least
        // four entries.
        if (arrowDir == GuideArrowDir.L2R)
        {
            m_objArrowL.gameObject.SetActive(true);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(-20, 0, 0);
            m_objHead.transform.position = m_arrPos[0].transform.position;
        }
        else if (arrowDir == GuideArrowDir.R2L)
        {
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(true);
            m_ArrowTween.to = new Vector3(20, 0, 0);
            m_objHead.transform.position = m_arrPos[1].transform.position;
        }
        else if (arrowDir == GuideArrowDir.T2B)
        {
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(true);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, 20, 0);

            // The bottom arrow is pushed below the background: the background's Y scale is its
            // height, so with 2 lines at font size 24 the height is 68 and the arrow goes to y =
            // -88.
            Vector3 pos = m_objArrowB.transform.localPosition;
            pos.y = -m_picBackGround.transform.localScale.y - 20;
            m_objArrowB.transform.localPosition = pos;
            m_objHead.transform.position = m_arrPos[2].transform.position;
        }
        else if (arrowDir == GuideArrowDir.B2T)
        {
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(true);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, -20, 0);
            m_objHead.transform.position = m_arrPos[3].transform.position;
        }
        else
        {
            // Any other direction hides all arrows but still places the head at the B2T position.
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, 20, 0);
            m_objHead.transform.position = m_arrPos[3].transform.position;
        }

        if (isBlocking)
        {
            GuideBlockControl.ShowBlock(posTL, posBR);
        }
        else
        {
            GuideBlockControl.HideBlock();
        }

        // Reset before activation so the arrow tween starts from its beginning each time the
        // bubble is attached.
        m_ArrowTween.Reset();
        this.transform.gameObject.SetActive(true);

    }

    #region 文本处理
    /// <summary>
    /// Width is the full wrap width for multi-line text, otherwise the measured single-row width;
    /// height is lines times font size plus 20 padding. For 3 lines at size 20 with width 150 the
    /// background scale is (150, 80, 1) and it is moved down by half its height, to y = -40.
    /// </summary>
    private void HandleInputText(string text, float screenWidth, float fontSize)
    {
        List<string>[] lineContentsAndExps = ParseText(text, screenWidth, fontSize);
        // Only the line list is used here; the expression list built by ParseText at index 1 is
        // not read.
        List<string> lineContents = lineContentsAndExps[0];
        AddText(m_txtData, lineContents, fontSize);

        int lineCount = lineContents.Count;
        Vector2 resultSize = Vector2.zero;
        resultSize.x = lineCount > 1 ? screenWidth : m_FirstRowWidth;
        resultSize.y = lineCount * fontSize;

        Vector3 backgroundScale = new Vector3(resultSize.x, resultSize.y + 20, 1);
        m_picBackGround.transform.localScale = backgroundScale;

        Vector3 backgroudPos = m_picBackGround.transform.localPosition;
        backgroudPos.y = -backgroundScale.y / 2f;
        m_picBackGround.transform.localPosition = backgroudPos;
    }

    /// <summary>
    /// Applies the global UI font and the given scale, then joins the lines with newline characters
    /// so the label shows the same breaks ParseText chose.
    /// </summary>
    private void AddText(UILabel label, List<string> lineContents, float fontScale)
    {
        label.font = GlobalValue.s_UIFont;
        label.transform.localScale = new Vector3(fontScale, fontScale, 1);
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < lineContents.Count; i++)
        {
            if (i == 0)
                sb.Append(lineContents[i]);
            else
                sb.Append("\n" + lineContents[i]);
        }
        label.text = sb.ToString();
    }

    /// <summary>
    /// Greedy per-character wrapping: each character's printed width times the scale is compared
    /// with the space left in the row. With width 150 and characters 20 wide, seven fit (140); the
    /// eighth finds only 10 left, so the row is closed and it starts a new one. A first character
    /// wider than the whole row closes an empty row first.
    /// </summary>
    private List<string>[] ParseText(string chatContent, float screenWidth, float fontScale)
    {
        List<string> lineContents = new List<string>();
        List<string> chatExps = new List<string>();

        string lineStr = string.Empty;
        float curRowWidth = 0;
        int curRow = 0; // 从0开始计算，回车后自动+1

        // The index is advanced inside the body, one character per pass, including the characters
        // of an expression tag.
        for (int i = 0; i < chatContent.Length; )
        {
            float lineLen = 0; // oneString Length
            var bExp = false;
            short expId = 0;
            string oneStr = chatContent[i].ToString();
            string oneStr2 = chatContent[i].ToString();
            // A tag is a '#' followed by a later '#' whose enclosed text parses as a short, for
            // example "#12#" gives id 12 while "#ab#" is not a tag; its characters are still laid
            // out one by one like plain text.
            if (oneStr2 == "#" && i + 1 < chatContent.Length)
            {
                int endIndex = chatContent.IndexOf('#', i + 1);
                if (endIndex != -1)
                {
                    string expStr = chatContent.Substring(i + 1, endIndex - i - 1);
                    bExp = short.TryParse(expStr, out expId);
                }
            }
            lineLen = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[i].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale;
            i++;
            float dist = screenWidth - curRowWidth;
            if (dist < lineLen)
            {
                lineContents.Add(lineStr);
                lineStr = string.Empty;
                curRowWidth = 0;
                curRow++;
            }

            if (bExp)
            {
                // Recorded after any wrap, so the row and X offset in "id|row|x" are where the
                // opening '#' actually lands.
                string expInfo = expId + "|" + curRow + "|" + curRowWidth;
                chatExps.Add(expInfo);
            }

            lineStr += oneStr;
            curRowWidth += lineLen;
        }

        // Adds the last partial row; empty input yields no lines at all.
        if (!string.IsNullOrEmpty(lineStr))
        {
            lineContents.Add(lineStr);
        }

        m_FirstRowWidth = lineContents.Count == 1 ? curRowWidth : -1;

        return new List<string>[] { lineContents, chatExps };
    }


    #endregion
};

/// <summary>
/// Static progress for the pet tutorial, shared by every caller; steps are compared by their
/// numeric order.
/// </summary>
public class PetGuideData
{
    /// <summary>
    /// Values are contiguous and ordered, and every check below uses &lt;, &lt;= or &gt;= on them;
    /// MAX (23) means the tutorial is finished. Steps travel to and from the server as a single
    /// byte.
    /// </summary>
    public enum PetGuideStep
    {
        None = 0,
        // 招募
        WorldMap = 1,
        PetRoomHelpOpen = 2,
        PetRoomHelpWord = 3,
        PetRoomHelpClose = 4,
        GetEgg = 5,
        ShowGetEggTipbox = 6,
        GoIncubator1 = 7,
        GoIncubator2 = 8,
        ChooseEgg = 9,
        BeginHatch = 10,

        // 加速（3步）
        SpeedUpWord = 11,
        LevelUpWord = 12,
        ClickSpeedUp = 13,

        // 出壳（2步）
        EggShake = 14,
        GetPet = 15,

        // 出孵化器
		OutIncubator = 16,
		
		// 前往自由之泉(3步）
		OpenMyPet = 17,
		SelectPet = 18,
		SelectCarry = 19,

        // 关闭面板
		CloseMyPet = 20,

        // 其它模块引导（2步）
        Other1 = 21,
        Other2 = 22,

        // 引导结束
        MAX,
    }

    public static PetGuideStep m_curStep = PetGuideStep.None;

    public static void CleanPetGuideData()
    {
        m_curStep = PetGuideStep.None;
    }

    public static void SerializePetGuideStep(LoveDance.Client.Network.NetReadBuffer DataIn)
    {
        // The byte is cast straight to the enum without a range check.
        m_curStep = (PetGuideStep)DataIn.GetByte();
    }

    /// <summary>
    /// Finished only when the step equals MAX exactly.
    /// </summary>
    public static bool CheckPetGuideFinish()
    {
        if (m_curStep == PetGuideStep.MAX)
        {
            return true;
        }

        return false;
    }

    public static void SendSavePetGuideStep(PetGuideStep eStep)
    {
        LoveDance.Client.Network.Pet.GameMsg_C2S_PetGuideRequest pRequest = new LoveDance.Client.Network.Pet.GameMsg_C2S_PetGuideRequest();
        pRequest.m_nGuideStep = (byte)eStep;
        LoveDance.Client.Network.NetworkMgr.SendMsg(pRequest);
    }

    /// <summary>
    /// The step is always sent to the server, but the local step moves only forward: at GetEgg (5),
    /// passing ShowGetEggTipbox (6) sets it to 7, while passing WorldMap (1) leaves it at 5.
    /// </summary>
    public static void SetToNextStep(PetGuideStep guideStep)
    { 
        SendSavePetGuideStep(guideStep);

        if (m_curStep <= guideStep)
        {
            m_curStep = guideStep + 1;
        }
    }

    /// <summary>
    /// Each case maps a group of steps to a window of the current step. Windows can overlap: at
    /// ChooseEgg (9) both the incubator group (7 to 16) and the choose-egg group (9 to 10) report
    /// true. The help-room group includes None, OutIncubator and CloseMyPet windows are inclusive
    /// at their top, and None, MAX and anything else return false.
    /// </summary>
    public static bool CheckIsCurrentStepShow(PetGuideStep guideStep)
    { 
        bool isShow = false;

        switch (guideStep)
        {
            // 世界地图相关
            case PetGuideStep.WorldMap:
                {
                    if (m_curStep < PetGuideStep.MAX)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 补给站的引导
            case PetGuideStep.PetRoomHelpOpen:
            case PetGuideStep.PetRoomHelpWord:
            case PetGuideStep.PetRoomHelpClose:
                {
                    if (m_curStep >= PetGuideStep.None && m_curStep < PetGuideStep.GetEgg)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 领取补给品的引导
            case PetGuideStep.GetEgg:
            case PetGuideStep.ShowGetEggTipbox:
                {
                    if (m_curStep >= PetGuideStep.GetEgg && m_curStep < PetGuideStep.GoIncubator1)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 孵化器引导
            case PetGuideStep.GoIncubator1:
            case PetGuideStep.GoIncubator2:
                {
                    if (m_curStep >= PetGuideStep.GoIncubator1 && m_curStep < PetGuideStep.OpenMyPet)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 孵化器中补给品的引导
            case PetGuideStep.ChooseEgg:
            case PetGuideStep.BeginHatch:
                {
                    if (m_curStep >= PetGuideStep.ChooseEgg && m_curStep < PetGuideStep.SpeedUpWord)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 孵化加速的引导
            case PetGuideStep.SpeedUpWord:
            case PetGuideStep.LevelUpWord:
            case PetGuideStep.ClickSpeedUp:
                {
                    if (m_curStep >= PetGuideStep.SpeedUpWord && m_curStep < PetGuideStep.EggShake)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 孵化完成
            case PetGuideStep.EggShake:
            case PetGuideStep.GetPet:
                {
                    if (m_curStep >= PetGuideStep.EggShake && m_curStep < PetGuideStep.OutIncubator)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 离开孵化器
            case PetGuideStep.OutIncubator:
                {
                    if (m_curStep >= PetGuideStep.OutIncubator && m_curStep <= PetGuideStep.OpenMyPet)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 搭载宠物
            case PetGuideStep.OpenMyPet:
            case PetGuideStep.SelectPet:
            case PetGuideStep.SelectCarry:
                {
                    if (m_curStep >= PetGuideStep.OpenMyPet && m_curStep < PetGuideStep.CloseMyPet)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 收尾
            case PetGuideStep.CloseMyPet:
                {
                    if (m_curStep >= PetGuideStep.CloseMyPet && m_curStep <= PetGuideStep.Other2)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;

            // 标题引导的收尾
            case PetGuideStep.Other1:
            case PetGuideStep.Other2:
                {
                    if (m_curStep >= PetGuideStep.Other1 && m_curStep < PetGuideStep.MAX)
                    { 
                        isShow = true;
                    }
                    else
                    { 
                        isShow = false;
                    }
                }
                break;
            default :
                isShow = false;
                break;
        }

        return isShow;
    }
}
