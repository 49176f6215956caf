/*
 * Tracks one touch slot for the drum game: the finger ID, with -1 meaning idle, its screen
 * position, and a click effect created once through RainbowAnimation.
 */
using UnityEngine;

/// <summary>
/// 每个分区的touc信息
/// 需要维护一个
/// </summary>
public class RainbowFingerInfo
{
    // 构造函数
    public RainbowFingerInfo(RainbowAnimation ani)
    {
        m_Animation = ani ;
        InitData();
    }


    /// <summary>
    /// 是否正在被触摸
    /// </summary>
    public bool IsTouching()
    {
        return m_nTouchID >= 0;
    }

    void InitData()
    {
        m_arrClickEffect = m_Animation.CreateClickEffect();
    }

    public void ClearData()
    {
        m_nTouchID = -1;
        m_posTouch = Vector3.zero;
    }

    public void OnPress(int nTouchIndex)
    {
        // nTouchIndex indexes the current frame's touches, while the stored fingerId identifies
        // the finger across frames.
        Touch curTouch = Input.GetTouch(nTouchIndex);
        m_nTouchID = curTouch.fingerId;
        m_posTouch.x = curTouch.position.x;
        m_posTouch.y = curTouch.position.y;
        m_posTouch.z = 0;

        // 隐藏上一次的特效
        HideClickEffect();
        PlayClickEffect(m_posTouch);
    }

    public void OnRelease(int nTouchIndex)
    {
        // Release only resets the ID and position; the click effect stays visible until the next
        // press hides it.
        ClearData();
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    void PlayClickEffect(Vector3 pos)
    {
        // Screen coordinates are converted to UI space before the effect is placed.
        pos = m_Animation.ConvertOperatorToUI( pos );
        m_arrClickEffect.transform.position = pos;
        m_arrClickEffect.SetActive(true);
    }


    /// <summary>
    ///  隐藏特效
    /// </summary>
    void HideClickEffect()
    {
        m_arrClickEffect.SetActive(false);
    }
    #region Variable

    

    // ui动画
    private RainbowAnimation m_Animation;

    // 特效

    private GameObject m_arrClickEffect;

    // 当前touch id
    public int m_nTouchID = -1;


    // 触控的屏幕位置
    public Vector3 m_posTouch ;



    #endregion

}
