/*
 * Animates one coloured drum ball. OnShow stops its scale tween, resets scale to one and plays a
 * jelly animation, and an animation event at the clip's end re-enables the tween. Start registers
 * that event on the animation object.
 */
using UnityEngine;

public class RainbowDrumBall : MonoBehaviour
{
    #region Variable

    [SerializeField]
    private RainbowBallType m_BallType;

    [SerializeField]
    private Animation m_JellyAni;

    [SerializeField]
    private TweenScale m_Tween;

    private bool mKeyBall = false;
    private int mRoundIndex = 0;
    #endregion

    #region Property
    public RainbowBallType BallType
    {
        get { return m_BallType; }
    }

    public bool IsKeyBall
    {
        get { return mKeyBall; }
        set { mKeyBall = value; }
    }

    public int RoundIndex
    {
        get { return mRoundIndex; }
        set { mRoundIndex = value; }
    }
    #endregion
    void Start()
    {
        AddNoticer();
    }
    private void AddNoticer()
    {
        // The noticer is added and bound only when absent, so this code registers the end event at
        // most once per animation object.
        CAniEventNoticer notice = m_JellyAni.gameObject.GetComponent<CAniEventNoticer>( ); 
        if( notice == null )
        {
            notice = m_JellyAni.gameObject.AddComponent<CAniEventNoticer> ();
            notice.Bind( m_JellyAni , gameObject );
            AnimationEvent eventInfo = new AnimationEvent();
            // Firing at the clip length makes OnAniEnd run as the jelly animation finishes.
            eventInfo.time = m_JellyAni.clip.length;
            eventInfo.functionName = "OnAniEnd";
            notice.AddAniEvent( m_JellyAni.clip.name , eventInfo   );
        }
    }

    public void OnShow()
    {
        m_Tween.enabled = false;
        this.gameObject.transform.localScale = Vector3.one;
        // 弹球动画
        if (m_JellyAni != null)
        {

            m_JellyAni.Play();
        }


    }

    void OnAniEnd(AnimationEvent e)
    {
        m_Tween.enabled = true;
    }
}
