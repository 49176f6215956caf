/*
 * Drives a number-entry panel whose value stays between a lower bound and a maximum. InitInputNum
 * sets the bounds, value, labels and confirm callback; Start hooks press and release on the plus
 * and minus buttons. Update does two jobs: when typing ends it parses and clamps the text, and
 * while a button is held it repeats the step at a shrinking interval. A release with no repeats
 * counts as one step. Confirm re-parses the text, passes the value to the callback and hides the
 * panel. Every change rewrites the field text and refreshes which buttons are enabled.
 */
using UnityEngine;


public class Pet_InputNumControl : MonoBehaviour 
{
    [SerializeField]
    UIInput                 m_InputNum;                 // 输入数量

    [SerializeField]
    UILabel                 m_LabelMaxNum;              // 最大数量

    [SerializeField]
    UILabel                 m_LabelTips;                // 提示

    [SerializeField]
    UIImageButton           m_BtnAdd;                   // 增加

    [SerializeField]
    UIImageButton           m_BtnMinus;                 // 减少

    int                     m_nInputNum;                // 输入数量

    int                     m_nMaxInputNum;             // 最大输入数量
    /// <summary>
    /// Lower bound for the value as well as the fallback when the typed text is empty or not a
    /// number.
    /// </summary>
    int                     m_nDefaultInputNum;             // 默认输入数量

    /// <summary>
    /// While set, Update watches the field and finishes the input once it loses selection.
    /// </summary>
    bool                    m_bIsInput;                 // 是否输入

    bool                    m_bIsPressAdd;              // 按下添加按钮

    bool                    m_bIsPressMinus;            // 按下减少按钮

    /// <summary>
    /// Held time shared by both buttons; leftover time beyond one interval carries over into the
    /// next.
    /// </summary>
    float                   m_nPressTime;               // 按下的时间

    /// <summary>
    /// Starts at 0.3 s and shrinks by 0.02 s per repeat to a floor of 0.03 s, so the 14th repeat
    /// already uses the floor; both release handlers restore 0.3 s.
    /// </summary>
    float                   m_nIntervalTime = 0.3f;     // 每次操作的间隔时间

    /// <summary>
    /// Repeats fired during the current hold; a release with a count of zero applies a single step
    /// instead.
    /// </summary>
    int                     m_nPressCount;              // 按下的次数

    OnConfirmCallBack       m_CallBack;

    public delegate void OnConfirmCallBack(int num);

    // 初始化输入数量
    public void InitInputNum(string tips, int maxNum, int defaultNum, OnConfirmCallBack callBack)
    {
        m_nMaxInputNum = maxNum;
        m_nDefaultInputNum = defaultNum;
        m_nInputNum = defaultNum;
        m_InputNum.text = m_nInputNum.ToString();
        m_LabelMaxNum.text = "/ " + maxNum.ToString();
        m_LabelTips.text = tips;
        m_CallBack = callBack;

        ArrangeBtn();
    }

    /// <summary>
    /// Changes only the lower bound and button states; the current value is not clamped until the
    /// next step or input.
    /// </summary>
    public void SetDefaultNum(int minNum)
    {
        m_nDefaultInputNum = minNum;
        ArrangeBtn();
    }

    // Use this for initialization
	void Start () 
    {
        // onPress fires on both press and release, so each handler receives a flag telling which.
        UIEventListener.Get(m_BtnAdd.gameObject).onPress += OnClickAddBtn;
        UIEventListener.Get(m_BtnMinus.gameObject).onPress += OnClickMinusBtn;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // 是否输入
        if (m_bIsInput && !m_InputNum.selected)
        {
            FinishInput();
        }

        // 按下添加按钮
        if (m_bIsPressAdd)
        { 
            m_nPressTime += Time.deltaTime;
            if (m_nPressTime > m_nIntervalTime)
            { 
                // Subtracting, rather than zeroing, keeps the remainder so long frames do not lose
                // repeats.
                m_nPressTime -= m_nIntervalTime;

                m_nIntervalTime -= 0.02f; // 缩短间隔时间

                if (m_nIntervalTime < 0.03f)
                {
                    m_nIntervalTime = 0.03f;
                }
                
                ++m_nPressCount;
                ++m_nInputNum;
                if (m_nInputNum > m_nMaxInputNum)
                { 
                    m_nInputNum = m_nMaxInputNum;
                }

                m_InputNum.text = m_nInputNum.ToString();
                ArrangeBtn();
            }
        }

        // 按下减少按钮
        if (m_bIsPressMinus)
        {
            m_nPressTime += Time.deltaTime;
            if (m_nPressTime > m_nIntervalTime)
            { 
                m_nPressTime -= m_nIntervalTime;

                m_nIntervalTime -= 0.02f; // 缩短间隔时间

                if (m_nIntervalTime < 0.03f)
                {
                    m_nIntervalTime = 0.03f;
                }

                ++m_nPressCount;
                --m_nInputNum;
                if (m_nInputNum < m_nDefaultInputNum)
                { 
                    m_nInputNum = m_nDefaultInputNum;
                }

                m_InputNum.text = m_nInputNum.ToString();
                ArrangeBtn();
            }
        }
	}

    void StartInput()
    { 
        m_bIsInput = true;
    }

    /// <summary>
    /// Empty or unparseable text falls back to the lower bound; otherwise the value is clamped, for
    /// example 99 with max 10 becomes 10, and the text is rewritten with the result.
    /// </summary>
    void FinishInput()
    { 
        m_bIsInput = false;

        if (!string.IsNullOrEmpty(m_InputNum.text))
        {
            m_nInputNum = 0;
            bool ret = int.TryParse(m_InputNum.text, out m_nInputNum);
            if (!ret)
            {
                m_nInputNum = m_nDefaultInputNum;
            }
            else
            {
                if (m_nInputNum < m_nDefaultInputNum)
                {
                    m_nInputNum = m_nDefaultInputNum;
                }
                else if (m_nInputNum > m_nMaxInputNum)
                {
                    m_nInputNum = m_nMaxInputNum;
                }
            }
        }
        else
        { 
            m_nInputNum = m_nDefaultInputNum;
        }

        m_InputNum.text = m_nInputNum.ToString();
        ArrangeBtn();
    }
    
    // 整理按钮
    void ArrangeBtn()
    {
        // Minus is disabled at or below the lower bound and plus at or above the maximum, matching
        // the clamps.
        if (m_nInputNum <= m_nDefaultInputNum)
        { 
            m_BtnMinus.isEnabled = false;
        }
        else
        { 
            m_BtnMinus.isEnabled = true;
        }

        if (m_nInputNum >= m_nMaxInputNum)
        { 
            m_BtnAdd.isEnabled = false;
        }
        else
        { 
            m_BtnAdd.isEnabled = true;
        }
    }

    void DoConfirm()
    {
        if (m_CallBack != null)
        { 
            m_CallBack(m_nInputNum);
        }

        OnClickCloseBtn();
    }

    // 关闭按钮
    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    // 确认按钮
    void OnClickConfirmBtn()
    {
        FinishInput();
        // After FinishInput this test fails only when the bounds are inverted: with lower bound 5
        // and max 3 the value ends as 5 or 3, and then a tip box is shown instead of confirming.
        if (m_nInputNum >= m_nDefaultInputNum && m_nInputNum <= m_nMaxInputNum)
        {
            DoConfirm();
        }
        else
        {
            string tips = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_InputNum_NumTips");
            LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    void OnClickAddBtn(GameObject go, bool isPress)
    { 
        m_bIsPressAdd = isPress;

        // On release, if the hold never reached the first repeat, one step is applied; the hold
        // state is reset either way.
        if (!isPress)
        {
            if (m_nPressCount == 0)
            {
                ++m_nInputNum;
                if (m_nInputNum > m_nMaxInputNum)
                {
                    m_nInputNum = m_nMaxInputNum;
                }

                m_InputNum.text = m_nInputNum.ToString();
                ArrangeBtn();
            }

            m_nPressCount = 0;
            m_nPressTime = 0f;
            m_nIntervalTime = 0.3f;
        }
    }

    // 按下减少按钮
    void OnClickMinusBtn(GameObject go, bool isPress)
    { 
        m_bIsPressMinus = isPress;

        // Same release handling as the add button, stepping down and clamping to the lower bound.
        if (!isPress)
        {
            if (m_nPressCount == 0)
            {
                --m_nInputNum;
                if (m_nInputNum < m_nDefaultInputNum)
                {
                    m_nInputNum = m_nDefaultInputNum;
                }

                m_InputNum.text = m_nInputNum.ToString();
                ArrangeBtn();
            }

            m_nPressCount = 0;
            m_nPressTime = 0f;
            m_nIntervalTime = 0.3f;
        }
    }
}
