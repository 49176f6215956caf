/*
 * Shows and hides a help panel with a title, tips text and a blocking layer. Show can tween the
 * content up to m_MaxScale over m_TweenTime. HideHelp stops that tween and snaps the content back
 * to m_MinScale, so the next Show grows from there.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class Glob_HelpCtrl : MonoBehaviour
{
	
	[SerializeField]
	private GameObject m_Content;
	[SerializeField]
	private GameObject m_Blocking;
	[SerializeField]
	private UILabel m_LblHelpTitle;
	[SerializeField]
	private UILabel m_LblHelpTips;
	[SerializeField]
	private Vector3 m_MinScale;
	[SerializeField]
	private Vector3 m_MaxScale;

	[SerializeField]
	private bool m_NeedTween=true;
	[SerializeField]
	private float m_TweenTime=1.0f;
	void Awake()
	{
        GlobalFunc.SetFont(gameObject);
        HideHelp();
	}

    /// <summary>
    /// A null argument leaves that label's current text unchanged.
    /// </summary>
    public void SetHelp(string helpTitle, string helpTips)
	{
        if (null != helpTips)
        {
            m_LblHelpTips.text = helpTips;
        }
        if (null != helpTitle)
        {
            m_LblHelpTitle.text = helpTitle;
        }
	}

	public void Show()
	{
		m_Content.SetActive(true);
		m_Blocking.SetActive(true);
		if(m_NeedTween)
		{
			iTween.ScaleTo(m_Content,m_MaxScale,m_TweenTime);
		}
	}

	public void HideHelp()
	{
		if(m_NeedTween)
		{
			iTween.Stop(m_Content);
			m_Content.transform.localScale=m_MinScale;
		}
		m_Content.SetActive(false);
		m_Blocking.SetActive(false);
	}

	void OnHideHelp()
	{
		HideHelp();
	}
}
