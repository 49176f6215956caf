/*
 * A component plays one of two fixed clips, chosen by the serialized swing type. It resets the
 * affected object to the pose recorded in Awake before each play and after each stop. It also
 * shows or hides an optional tip label.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.SystemSetting;

// 摇匣子/摇钱树动画逻辑组件
public class SwingAnimation_Control : MonoBehaviour
{
    private enum SwingAnimationType
    {
        SwingLeft = 0,  // 摇摇匣，左右摇摆
        SwingRight,     // 摇钱树，右摇摆
    }

    [SerializeField]
    private SwingAnimationType m_SwingType = SwingAnimationType.SwingLeft;
    [SerializeField]
    private GameObject m_AffectObject = null;
    [SerializeField]
    private Animation m_SwingAnimation = null;

    [SerializeField]
    private GameObject m_TipNumObject = null;
    [SerializeField]
    private UILabel m_TipNumLabel = null;
    
    private string mCurAniClipName = string.Empty;
    private Vector3 mOriAffectPos = Vector3.zero;
    private Quaternion mOriAffectRot = Quaternion.identity;

    void Awake()
    {
        // Both the Animation and the affected object are required. Otherwise only an error is
        // logged, and the clip name and saved pose keep their defaults.
        if (m_SwingAnimation && m_AffectObject != null)
        {
            // SwingRight selects one clip; SwingLeft and any other value select the other.
            switch (m_SwingType)
            {
                case SwingAnimationType.SwingRight:
                    mCurAniClipName = "a_huodongdonghua";
                    break;
                case SwingAnimationType.SwingLeft:
                default:
                    mCurAniClipName = "a_fulidonghua";
                    break;
            }

            mOriAffectPos = m_AffectObject.transform.localPosition;
            mOriAffectRot = m_AffectObject.transform.localRotation;
        }
        else
        {
            Debug.LogError("SwingAnimation_Control init data error, Animation can not be null.");
        }
    }

    public void PlaySwingAni()
    {
        // Resetting first makes every play start from the recorded pose. A clip that is already
        // playing is not restarted.
        ResetAffect();

        if (m_SwingAnimation && !m_SwingAnimation.isPlaying)
        {
            m_SwingAnimation.Play(mCurAniClipName);
        }
    }
    public void StopSwingAni()
    {
        if (m_SwingAnimation)
        {
            // Resetting after Stop keeps the object from staying frozen mid-swing.
            m_SwingAnimation.Stop();
        }
        ResetAffect();
    }

    public void ShowTipLabel(string tip)
    {
        // Both references are needed; the hide method also clears the text.
        if (m_TipNumObject != null && m_TipNumLabel != null)
        {
            m_TipNumObject.SetActive(true);
            m_TipNumLabel.text = tip;
        }
    }
    public void HideTipLabel()
    {
        if (m_TipNumObject != null && m_TipNumLabel != null)
        {
            m_TipNumObject.SetActive(false);
            m_TipNumLabel.text = string.Empty;
        }
    }


    private void ResetAffect()
    {
        if (m_AffectObject != null)
        {
            m_AffectObject.transform.localRotation = mOriAffectRot;
            m_AffectObject.transform.localPosition = mOriAffectPos;
        }
    }
}
