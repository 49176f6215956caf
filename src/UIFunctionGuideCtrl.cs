/*
 * Displays a function-guide speech bubble driven by messages. FUNCTIONGUIDE_SHOW carries a
 * FunctionGuideInfo whose show type decides how its mParams array is read, and FUNCTIONGUIDE_HIDE
 * tears the bubble down. Attach reparents the content under a target node or this object and sets
 * its layer and rotation. It then wraps the filtered text to m_ScreenWidth, fits the background to
 * the line count, and places content, arrow and head by arrow direction. Dettach moves the content
 * and finger hints back under their first parent and hides them with the blocking mask. Continue
 * and close clicks forward to the handler kept from the last info.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LoveDance.Client.Logic.Guide;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Data.Chat;

public class UIFunctionGuideCtrl : MonoBehaviour
{
    [SerializeField]
    private Transform m_Content;

    [SerializeField]
    private UILabel m_txtData;

    [SerializeField]
    private UISprite m_picBackGround;

    [SerializeField]
    private GameObject m_objArrowT;
    [SerializeField]
    private GameObject m_objArrowB;
    [SerializeField]
    private GameObject m_objArrowL;
    [SerializeField]
    private GameObject m_objArrowR;

    [SerializeField]
    private TweenPosition m_ArrowTween;
    [SerializeField]
    private GameObject m_objHead;
    [SerializeField]
    private GameObject[] m_arrPos;

    [SerializeField]
    private GameObject m_Blocking;

    [SerializeField]
    private GameObject m_ClickFinger;

    [SerializeField]
    private GameObject m_LongPressFinger;

    [SerializeField]
    private GameObject m_BtnClose;

    /// <summary>
    /// Wrap width used for line breaking, in the same units as a character's printed width times
    /// the label's x scale.
    /// </summary>
    [SerializeField]
    private float m_ScreenWidth = 150f;

    /// <summary>
    /// Content's first parent, captured in Awake; Dettach moves the content and both fingers back
    /// here.
    /// </summary>
    private Transform m_parentTrans;

    /// <summary>
    /// Handler from the latest shown info, used by the continue and close clicks; hiding does not
    /// clear it.
    /// </summary>
    private IFunctionHandler mGuideHandler;

    private void Awake()
    {
        GlobalFunc.SetFont(gameObject);

        m_parentTrans = m_Content.parent;
        // Runs before the listeners are added, so the bubble starts hidden under its own parent.
        Dettach();
        Messenger<object>.AddListener("FUNCTIONGUIDE_SHOW", OnShow);
        Messenger.AddListener("FUNCTIONGUIDE_HIDE", Dettach);
    }

    private void OnDestroy()
    {
        // Removes the same two listeners Awake added.
        Messenger<object>.RemoveListener("FUNCTIONGUIDE_SHOW", OnShow);
        Messenger.RemoveListener("FUNCTIONGUIDE_HIDE", Dettach);
    }

    private void OnShow(object obj)
    {
        // Anything that is not a FunctionGuideInfo is ignored. Params layout: Dialog takes [text];
        // DialogWithArrow takes [node, dir, layer, text]; the finger types take [node, top-left,
        // bottom-right, dir, layer].
        FunctionGuideInfo info = obj as FunctionGuideInfo;
        if (info != null)
        {
            bool isBlockShow = false;
            bool isClickFinger = false;
            bool islongpressShow = false;
            // The close button is shown only when the info allows stopping.
            m_BtnClose.SetActive(info.mCanStop);
            if (info != null)
            {
                string strTxt = info.mTips;

                if (info.mShowType == FunctionGuideShowType.Dialog)
                {
                    isBlockShow = true;
                    // With too few params Attach is skipped, but blocking, fingers and the handler
                    // below are still updated.
                    if (info.mParams.Length >= 1)
                    {
                        string strAddTxt = (string)info.mParams[0];
                        // No arrow node is passed, so the content is parented under this object
                        // with no arrow shown.
                        Attach(strTxt, strAddTxt, null, GuideArrowDir.None, false, Vector3.zero, Vector3.zero, GameLayer.UI);
                    }
                }
                else if (info.mShowType == FunctionGuideShowType.DialogWithArrow)
                {
                    if (info.mParams.Length >= 4)
                    {
                        isBlockShow = true;
                        Transform tranArrowNode = (Transform)info.mParams[0];
                        // Direction and layer are unboxed with int casts, so these params must
                        // hold boxed ints or int-based enum values.
                        GuideArrowDir arrowDir = (GuideArrowDir)(int)info.mParams[1];
                        GameLayer gameLayer = (GameLayer)(int)info.mParams[2];
                        string strAddTxt = (string)info.mParams[3];

                        Attach(strTxt, strAddTxt, tranArrowNode, arrowDir, false, Vector3.zero, Vector3.zero, gameLayer);
                    }
                }
                else if (info.mShowType == FunctionGuideShowType.DialogWithFinger ||
                        info.mShowType == FunctionGuideShowType.DialogWithLongPress)
                {
                    if (info.mParams.Length >= 5)
                    {
                        Transform tranArrowNode = (Transform)info.mParams[0];
                        Vector3 posTL = (Vector3)info.mParams[1];
                        Vector3 posBR = (Vector3)info.mParams[2];
                        GuideArrowDir arrowDir = (GuideArrowDir)(int)info.mParams[3];
                        GameLayer gameLayer = (GameLayer)(int)info.mParams[4];

                        // The finger types pass isBlocking true, so GuideBlockControl shows its
                        // block between posTL and posBR, while m_Blocking stays off for them.
                        Attach(info.mTips, string.Empty, tranArrowNode, arrowDir, true, posTL, posBR, gameLayer);

                        if (info.mShowType == FunctionGuideShowType.DialogWithFinger)
                        {
                            isClickFinger = true;
                            // The finger is put under the target node so it moves with it, with an
                            // offset of -10 in y and -20 in z; Dettach brings it back.
                            m_ClickFinger.transform.parent = tranArrowNode;
                            m_ClickFinger.transform.localScale = Vector3.one;
                            m_ClickFinger.transform.localPosition = new Vector3(0, -10, -20);
                        }
                        else
                        {
                            islongpressShow = true;
                            m_LongPressFinger.transform.parent = tranArrowNode;
                            m_LongPressFinger.transform.localScale = Vector3.one;
                            m_LongPressFinger.transform.localPosition = new Vector3(0, 0, -20);
                        }
                    }
                    // Turns off whichever arrow Attach turned on, leaving the finger as the only
                    // pointer; this also runs when params were too few.
                    m_objArrowL.gameObject.SetActive(false);
                    m_objArrowB.gameObject.SetActive(false);
                    m_objArrowT.gameObject.SetActive(false);
                    m_objArrowR.gameObject.SetActive(false);
                }
                // The flags stay false unless a branch set them, so every show resets all three
                // objects.
                m_Blocking.SetActive(isBlockShow);
                m_ClickFinger.SetActive(isClickFinger);
                m_LongPressFinger.SetActive(islongpressShow);

                mGuideHandler = info.mHandler;
            }
        }
    }

    private void Dettach()
    {
        // The content is reset and its layer restored only when it was moved away from its first
        // parent.
        if (m_Content.parent != m_parentTrans)
        {
            m_Content.parent = m_parentTrans;
            m_Content.localPosition = Vector3.zero;
            m_Content.localRotation = Quaternion.Euler(0, 0, 0);
            m_Content.localScale = Vector3.one;

            CommonFunc.SetLayer(gameObject, GameLayer.UI, true);
        }
        m_Content.gameObject.SetActive(false);
        
        // The fingers are reparented on every call because they may still hang under a target
        // node that could be destroyed.
        m_ClickFinger.transform.parent = m_parentTrans;
        m_LongPressFinger.transform.parent = m_parentTrans;
        m_Blocking.SetActive(false);
        m_ClickFinger.SetActive(false);
        m_LongPressFinger.SetActive(false);
        m_BtnClose.SetActive(false);
        GuideBlockControl.HideBlock();
    }

    /// <summary>
    /// Steps run in order: layer, parent, rotation and scale, then text, which resizes the
    /// background before the direction branch reads its scale to place everything.
    /// </summary>
    private void Attach(string strTxt, string addTxt, Transform arrowNode, GuideArrowDir arrowDir, bool isBlocking, Vector3 posTL, Vector3 posBR, GameLayer gameLayer)
    {
        CommonFunc.SetLayer(gameObject, gameLayer, true);

        if (arrowNode != null)
        {
            m_Content.parent = arrowNode;
        }
        else
        {
            m_Content.parent = transform;
        }

        // Content on the Scene_UI layer is turned 180 degrees about y; any other layer gets no
        // rotation.
        if (gameLayer == GameLayer.Scene_UI)
        {
            m_Content.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            m_Content.localRotation = Quaternion.Euler(0, 0, 0);
        }
        m_Content.localScale = Vector3.one;

        // The text is filtered before it is measured, so wrapping works on the displayed text.
        string strParseTxt = CChatDenyMgr.FilterChatDeny(strTxt);

        // The label's x scale serves as the font size both for character widths and for line
        // height.
        HandleInputText(strParseTxt, addTxt, m_ScreenWidth, m_txtData.transform.localScale.x);

        //判断箭头指向
        Vector3 scale = m_picBackGround.transform.localScale;
        if (arrowDir == GuideArrowDir.R2L)
        {
            // Content goes to the right by the background width plus 50. Its y is the negated
            // background y halved: with 2 lines at font 20 the background y is -35, so the content
            // y is 17.5.
            m_Content.transform.localPosition = new Vector3(scale.x * 1 + 50, m_picBackGround.transform.localPosition.y * -0.5f, -20);
            m_objArrowL.gameObject.SetActive(true);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);

            // The tween end point sets the direction the arrow moves toward.
            m_ArrowTween.to = new Vector3(-20, 0, 0);

            // m_arrPos slots by direction: 0 for R2L, 1 for L2R, 2 for T2B, and 3 for B2T and for
            // the default, so the array needs at least four entries.
            m_objHead.transform.position = m_arrPos[0].transform.position;
        }
        else if (arrowDir == GuideArrowDir.L2R)
        {
            m_Content.transform.localPosition = new Vector3(-50, m_picBackGround.transform.localPosition.y * -0.5f, -20);
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(true);

            m_ArrowTween.to = new Vector3(20, 0, 0);
            m_objHead.transform.position = m_arrPos[1].transform.position;
        }
        else if (arrowDir == GuideArrowDir.T2B)
        {
            m_Content.transform.localPosition = new Vector3(scale.x * 0.5f, scale.y + 50, -20);
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(true);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);

            m_ArrowTween.to = new Vector3(0, 20, 0);
            Vector3 localPosition = m_objArrowB.transform.localPosition;
            // The bottom arrow sits 10 below the background's full height.
            localPosition.y = -scale.y - 10;
            m_objArrowB.transform.localPosition = localPosition;

            m_objHead.transform.position = m_arrPos[2].transform.position;
        }
        else if (arrowDir == GuideArrowDir.B2T)
        {
            m_Content.transform.localPosition = new Vector3(scale.x * 0.5f, -50, -20);
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(true);
            m_objArrowR.gameObject.SetActive(false);

            m_ArrowTween.to = new Vector3(0, -20, 0);
            Vector3 localPosition = m_objArrowT.transform.localPosition;
            // The top arrow sits at background y plus half its height plus 10; in the 2-line
            // example this is -35 + 35 + 10 = 10.
            localPosition.y = m_picBackGround.transform.localPosition.y + scale.y * 0.5f + 10;
            m_objArrowT.transform.localPosition = localPosition;

            m_objHead.transform.position = m_arrPos[3].transform.position;
        }
        else
        {
            m_Content.transform.localPosition = new Vector3(scale.x * 0.5f, scale.y * 0.5f, -20);
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);

            m_ArrowTween.to = new Vector3(0, 20, 0);

            // The no-arrow case reuses the B2T head slot.
            m_objHead.transform.position = m_arrPos[3].transform.position;
        }

        Vector3 tempHeadPosition = m_objHead.transform.localPosition;
        // The head is placed at the background's y plus half its height, which is 0 in the 2-line
        // example.
        tempHeadPosition.y = m_picBackGround.transform.localPosition.y + scale.y * 0.5f;
        m_objHead.transform.localPosition = tempHeadPosition;

        if (isBlocking)
        {
            GuideBlockControl.ShowBlock(posTL, posBR);
        }
        else
        {
            GuideBlockControl.HideBlock();
        }

        // The tween is reset before the content appears, so the arrow motion starts again on each
        // show.
        m_ArrowTween.Reset();
        m_Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// Wraps the main text into lines. If extra text is given, a full line of spaces is added as a
    /// gap, and the extra text's first line is padded with leading spaces so it ends near the right
    /// edge.
    /// </summary>
    private void HandleInputText(string text, string addTxt, float screenWidth, float fontSize)
    {
        List<string> lineContents = ParseText(text, screenWidth, fontSize);

        if (!string.IsNullOrEmpty(addTxt) )
        {
            float spaceWidth = GlobalValue.s_UIFont.CalculatePrintedSize(" ", false, UIFont.SymbolStyle.Uncolored).x * fontSize;
            // Example: screenWidth 150 and space width 5 give a gap line of 30 spaces.
            int spacenum = (int)(screenWidth / spaceWidth);
            lineContents.Add(SpaceLine(spacenum));

            List<string> addLineContents = ParseText(addTxt, screenWidth, fontSize);
            if (addLineContents.Count > 0)
            {
                for (int i = 0; i < addLineContents.Count; ++i)
                {
                    if (i == 0)
                    {
                        float width = GetLineWidth(addLineContents[0], fontSize);
                        // The first extra line is padded by the remaining width in spaces: width
                        // 40 gives (150 - 40) / 5 = 22. The modulo keeps the padding under a full
                        // line when the measured width exceeds screenWidth; width 170 becomes 20,
                        // giving 26 spaces.
                        spacenum = (int)((screenWidth - width % screenWidth) / spaceWidth);
                        lineContents.Add(SpaceLine(spacenum) + addLineContents[i]);
                    }
                    else
                    {
                        lineContents.Add(addLineContents[i]);
                    }
                }
            }
        }

        AddText(m_txtData, lineContents);

        int lineNum = lineContents.Count;
        // Example: 3 lines at font 20 give height 60, a background y scale of 90, and a y position
        // of -45.
        float height = lineNum * fontSize;
        Vector3 backGroundScale = new Vector3(m_picBackGround.transform.localScale.x, height + 30, 1);
        m_picBackGround.transform.localScale = backGroundScale;

        Vector3 pos = m_picBackGround.transform.localPosition;
        pos.y = -backGroundScale.y / 2;
        m_picBackGround.transform.localPosition = pos;
    }

    /// <summary>
    /// Joins lines with newlines and adds none after the last one.
    /// </summary>
    private void AddText(UILabel label, List<string> lineContents)
    {
        label.font = GlobalValue.s_UIFont;

        StringBuilder strBuf = new StringBuilder();
        for (int i = 0; i < lineContents.Count; i++)
        {
            if (i == 0)
            {
                strBuf.Append(lineContents[i]);
            }
            else
            {
                strBuf.Append("\n" + lineContents[i]);
            }
        }

        label.text = strBuf.ToString();
    }

    /// <summary>
    /// Wraps by summing each character's printed width and starting a new line before the character
    /// that would overflow. A bracketed span like [...] is kept whole and adds no width, so it is
    /// never split. A '[' with no closing ']', or one at the very end, is measured as a plain
    /// character.
    /// </summary>
    private List<string> ParseText(string chatContent, float screenWidth, float fontScale)
    {
        List<string> lineContents = new List<string>();

        string strLineBuf = string.Empty;
        float fLineStringWidth = 0;

        int curParseLength = 0;
        while (curParseLength < chatContent.Length)
        {
            float fPrintWidth = 0;

            bool isEmotion = false;
            string strSource = chatContent[curParseLength].ToString();
            string curStr = chatContent[curParseLength].ToString();

            if (curStr == "[" && curParseLength + 1 < chatContent.Length)
            {
                int endIndex = chatContent.IndexOf("]", curParseLength + 1);

                if (endIndex != -1)
                {
                    isEmotion = true;
                    curStr = chatContent.Substring(curParseLength, endIndex - curParseLength + 1);
                }
            }

            if (isEmotion)
            {
                curParseLength += curStr.Length;
                strLineBuf += curStr;
            }
            else
            {
                fPrintWidth = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[curParseLength].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale;
                curParseLength++;

                float remainingWidth = screenWidth - fLineStringWidth;

                // When a single character is wider than screenWidth, it starts a line even if the
                // current buffer is empty, so an empty line is added first.
                if (remainingWidth < fPrintWidth)
                {
                    lineContents.Add(strLineBuf);
                    strLineBuf = string.Empty;

                    fLineStringWidth = 0;
                }

                strLineBuf += strSource;

                fLineStringWidth += fPrintWidth;
            }
        }

        if (!string.IsNullOrEmpty(strLineBuf))
        {
            lineContents.Add(strLineBuf);
        }

        List<string> temp = new List<string>(lineContents);

        return temp;
    }

    /// <summary>
    /// Sums the width of every character, including those inside bracketed spans that ParseText
    /// does not count.
    /// </summary>
    private float GetLineWidth(string text, float fontScale)
    {
        int curParseLength = 0;
        float fLineStringWidth = 0;
        while (curParseLength < text.Length)
        {
            float fPrintWidth = 0;

            fPrintWidth = GlobalValue.s_UIFont.CalculatePrintedSize(text[curParseLength].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale;
            curParseLength++;

            fLineStringWidth += fPrintWidth;
        }
        return fLineStringWidth;
    }

    private string SpaceLine(int count)
    {
        StringBuilder strBuf = new StringBuilder();

        for (int i = 0; i < count; ++i)
        {
            strBuf.Append(" ");
        }

        return strBuf.ToString();
    }

    private void OnClickContinue()
    {
        // Hides first and only then tells the handler to continue, so anything the handler shows
        // next is not undone by this hide.
        Dettach();

        if(mGuideHandler != null)
        {
            mGuideHandler.OnGuideContinue();
        }
    }

    private void OnClickClose()
    {
        // With a handler, hiding is left to it and Dettach is not called here; without one, the
        // bubble simply hides.
        if (mGuideHandler != null)
        {
            mGuideHandler.OnGuideStop();
        }
        else
        {
            Dettach();
        }
    }
}
