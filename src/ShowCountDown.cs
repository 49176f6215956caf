/*
 * Counts down from 3600 seconds while the label is enabled, showing only the seconds within the
 * minute; for example, 125.7 seconds shows "05".
 */
using UnityEngine;

public class ShowCountDown : MonoBehaviour {
    [SerializeField]
    private UILabel m_LabelHintTime;

    private float mEndWaitingTime = 3600.0f;

    void Update()
    {
        if (m_LabelHintTime.enabled && mEndWaitingTime > 0.0f)
        {
            mEndWaitingTime -= Time.deltaTime;
            int second = (int)mEndWaitingTime % 60;
            m_LabelHintTime.text = second.ToString("d2");
        }
    }
}
