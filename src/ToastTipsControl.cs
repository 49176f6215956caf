/*
 * Shows a toast message when a "TOASTTIPS_SHOW" message carries a ToastTipInfo. Each toast sets
 * the text and widens the background by the text's printed size. It then places the panel at one
 * of ten anchor transforms plus an offset and pushes the panel back inside the camera's pixel
 * area. Last, it plays an alpha tween after the given delay. The finish callback from the latest
 * toast is kept until OnFinishTips calls it, which happens at least on destroy.
 */
using UnityEngine;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Common;
public class ToastTipsControl : MonoBehaviour 
{
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private Transform m_TransTL;
    [SerializeField]
    private Transform m_TransTop;
    [SerializeField]
    private Transform m_TransTR;
    [SerializeField]
    private Transform m_TransLeft;
    [SerializeField]
    private Transform m_TransCenter;
    [SerializeField]
    private Transform m_TransRight;
    [SerializeField]
    private Transform m_TransBL;
    [SerializeField]
    private Transform m_TransBottom;
    [SerializeField]
    private Transform m_TransBR;
    [SerializeField]
    private Transform m_TransDefault;

    [SerializeField]
    private UILabel m_LblTips;
    [SerializeField]
    private UISprite m_SprBg;
    [SerializeField]
    private UISprite m_SprBgCopy;
    [SerializeField]
    private UIPanel m_PanelTips;
    [SerializeField]
    private TweenAlpha m_TweenPanel;

    /// <summary>
    /// The background scale captured in Awake is the base for every resize, so sizes do not add up
    /// across toasts.
    /// </summary>
    private Vector3 m_OriScaleBg = Vector3.zero;

    //节点提示结束回调函数
    private OnFinishToast m_OnFinishToast;

    private void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        m_OriScaleBg = m_SprBg.transform.localScale;
        // This listener is paired with the removal in OnDestroy.
        Messenger<object>.AddListener("TOASTTIPS_SHOW", ShowToast);
    }

    private void OnDestroy()
    {
        OnFinishTips();
        Messenger<object>.RemoveListener("TOASTTIPS_SHOW", ShowToast);
    }

    private void ShowToast(object obj)
    {
        ToastTipInfo dataInfo = obj as ToastTipInfo;
        if (dataInfo != null)
        {
            //记录回调
            m_OnFinishToast = dataInfo.m_OnFinishToast;
            ToastPos pos = dataInfo.m_TipsPos;
            Vector3 offset = dataInfo.m_TipsOffset;

            m_LblTips.text = dataInfo.m_Tips;
            // The order matters: the bounds check reads the resized background scale and the
            // already-placed panel position.
            ResizeBG();
            SetOffset(pos, offset);
            BoundJudge();
            StartTween(dataInfo.m_Delay);
        }
        else
        {
            Debug.LogError("ToastTipsControl.ShowToast.data can not be null");
        }
    }

    private void ResizeBG()
    {
        Vector3 labelScale = m_LblTips.transform.localScale;
        labelScale.z = 0f;
        Vector2 labelSize = m_LblTips.font.CalculatePrintedSize(m_LblTips.text, m_LblTips.supportEncoding, m_LblTips.symbolStyle);
        // The growth is the label scale times the printed size; a label scale of (20,20) and a
        // printed size of (5,1) add (100,20) to the original background scale.
        Vector3 scaleOffset = Vector3.Scale(labelScale, labelSize);
        Vector3 newScaleBg = m_OriScaleBg + scaleOffset;
        m_SprBg.transform.localScale = newScaleBg;
        m_SprBgCopy.transform.localScale = newScaleBg;
    }

    private void SetOffset(ToastPos pos, Vector3 offset)
    {
        Transform trans = GetTransByToastPos(pos);
        if (trans != null)
        {
            // The offset is read in the anchor's local space, so it scales and rotates with the
            // anchor.
            Vector3 worldOffset = trans.TransformPoint(offset);
            m_PanelTips.transform.position = worldOffset;
        }
        else
        {
            Debug.Log("ToastTipsControl.SetOffset.trans can not be null");
        }
    }

    private Transform GetTransByToastPos(ToastPos pos)
    {
        Transform trans = null;
        switch (pos)
        {
            case ToastPos.TopLeft:
                trans = m_TransTL;
                break;
            case ToastPos.Top:
                trans = m_TransTop;
                break;
            case ToastPos.TopRight:
                trans = m_TransTR;
                break;
            case ToastPos.Left:
                trans = m_TransLeft;
                break;
            case ToastPos.Center:
                trans = m_TransCenter;
                break;
            case ToastPos.Right:
                trans = m_TransRight;
                break;
            case ToastPos.BottomLeft:
                trans = m_TransBL;
                break;
            case ToastPos.Bottom:
                trans = m_TransBottom;
                break;
            case ToastPos.BottomRight:
                trans = m_TransBR;
                break;
            case ToastPos.Default:
                trans = m_TransDefault;
                break;
            default:
                // An unknown position returns null, and SetOffset then logs and leaves the panel
                // where it was.
                Debug.LogError("ToastTipsControl.SetOffset.Invalid pos " + pos);
                break;
        }
        return trans;
    }

    private void BoundJudge()
    {
        float maxX = m_Camera.pixelWidth;
        float maxY = m_Camera.pixelHeight;
        // The background is treated as a rectangle centred on its local position, with its local
        // scale as its size.
        Vector3 halfScale = m_SprBg.transform.localScale / 2;
        halfScale.z = 0f;
        Vector3 localCenter = m_SprBg.transform.localPosition;
        localCenter.z = 0f;
        Vector3 localMin = localCenter - halfScale;
        Vector3 localMax = localCenter + halfScale;

        Vector3 worldMin = m_PanelTips.transform.TransformPoint(localMin);
        Vector3 worldMax = m_PanelTips.transform.TransformPoint(localMax);

        Vector3 screenMin = m_Camera.WorldToScreenPoint(worldMin);
        Vector3 screenMax = m_Camera.WorldToScreenPoint(worldMax);

        Vector3 worldCenter = m_PanelTips.transform.position;
        worldCenter.z = 0f;

        Vector3 screenCenter = m_Camera.WorldToScreenPoint(worldCenter);

        Vector3 screenOffset = Vector3.zero;
        // Only one side per axis is corrected, so a toast wider than the screen keeps its left
        // edge on screen; for example, screenMin.x of -30 shifts the panel 30 pixels right.
        if (screenMin.x < 0f)
        {
            screenOffset.x = -screenMin.x;
        }
        else if (screenMax.x > maxX)
        {
            screenOffset.x = (maxX - screenMax.x);
        }

        if (screenMin.y < 0f)
        {
            screenOffset.y = -screenMin.y;
        }
        else if (screenMax.y > maxY)
        {
            screenOffset.y = (maxY - screenMax.y);
        }

        // The screen centre keeps its depth from WorldToScreenPoint, so converting back lands at
        // the same camera depth.
        Vector3 worldNewCenter = m_Camera.ScreenToWorldPoint(screenCenter + screenOffset);
        m_PanelTips.transform.position = worldNewCenter;
    }

    private void StartTween(float delay)
    {
        // Reset rewinds the tween so a repeated toast fades from the start and uses the new delay.
        m_TweenPanel.Reset();
        m_TweenPanel.delay = delay;
        m_TweenPanel.Play(true);
    }

    private void OnFinishTips()
    {
        if (m_OnFinishToast != null)
        {
            m_OnFinishToast();
            // Clearing the callback after the call makes it fire at most once per toast.
            m_OnFinishToast = null;
        }
    }
}
