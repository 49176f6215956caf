/*
 * Flies an item icon from a screen point to a target slot and then hides it after a delay. Show
 * puts the icon at the screen point seen through m_Camera, then tweens its position and scale
 * toward m_TargetPos and pulses the target's scale once. After OnArrangeEnd is called, Update
 * waits mHideTime seconds and calls Hide, which clears the icon and plays m_ContentTween.
 * OnTweenEnd then resets the target's scale and deactivates m_Content.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;

public class ArrangeAni : MonoBehaviour 
{
	[SerializeField]
	private UITexture m_IconTexture;
	[SerializeField]
	private GameObject m_Content;
	[SerializeField]
	private Transform m_TargetPos;
	[SerializeField]
	private TweenPosition m_TweenPos;
	[SerializeField]
	private TweenScale m_TweenScale;
	[SerializeField]
	private TweenPosition m_ContentTween;
	[SerializeField]
	private TweenScale m_TargetTweenScale;
	[SerializeField]
	private Camera m_Camera;

	private bool mArrangeEnd;
	private bool mInTweenTarget;
	private float mBeginHideTime;
	[SerializeField]
	private float mHideTime = 2.0f;

	public void Init()
	{
		m_Content.SetActive(false);
		m_Content.transform.localPosition = m_ContentTween.to;
	}

	public void Show(Vector3 screenPos, string texName)
	{
		Texture tex = IconLoader.GetTexture(texName);
		
		// If the texture is not loaded yet, Show does nothing and does not retry.
		if (tex != null)
		{
			m_TweenPos.enabled = false;
			m_TweenScale.enabled = false;
			m_ContentTween.enabled = false;

			//设置图标
			m_Content.SetActive(true);
			m_Content.transform.localPosition = m_ContentTween.from;
			m_IconTexture.mainTexture = tex;
			m_IconTexture.transform.localScale = CommonFunc.GetTextureScale(tex);
			m_IconTexture.gameObject.SetActive(true);

			//设置大小
			m_TweenScale.from = m_IconTexture.transform.localScale;

			//设置位置
			m_IconTexture.transform.position = m_Camera.ScreenToWorldPoint(screenPos);
			Vector3 icoPos = m_IconTexture.transform.localPosition;
			// ScreenToWorldPoint gives a depth taken from the camera; zeroing local z keeps the
			// icon in the panel's plane, so the tween starts at the same depth it ends.
			icoPos.z = 0.0f;
            m_IconTexture.transform.localPosition = icoPos;
			m_TweenPos.from = icoPos;
			
			m_TweenPos.to = m_TargetPos.localPosition;

			// Clears any auto-hide still pending from an earlier Show, so the new flight is not
			// hidden partway through.
			mArrangeEnd = false;
			//开始播放动画
			m_TweenPos.Reset();
			m_TweenPos.Play(true);

			//开始大小动画
			m_TweenScale.Reset();
			m_TweenScale.Play(true);

			//开始闪动动画
			if (!mInTweenTarget && m_TargetTweenScale.transform.localScale != m_TargetTweenScale.to)
			{
				mInTweenTarget = true;
				m_TargetTweenScale.Reset();
				m_TargetTweenScale.Play(true);
			}
		}
	}

	//隐藏自身
	public void Hide()
	{
		m_IconTexture.mainTexture = null;
		m_IconTexture.gameObject.SetActive(false);
		m_ContentTween.Reset();
		m_ContentTween.Play(true);
	}

	void Update()
	{
		// 到时间后自动隐藏
		if(mArrangeEnd && mBeginHideTime < Time.time)
		{
			Hide();
			mArrangeEnd = false;
		}
	}

	void OnTweenEnd()
	{
		mInTweenTarget = false;
		m_TargetTweenScale.transform.localScale = m_TargetTweenScale.from;
		m_Content.SetActive(false);
	}

	void OnArrangeEnd()
	{
		// For example, if this is called at Time.time 10 with mHideTime 2, Update calls Hide on
		// the first frame after time 12, and only once.
		mBeginHideTime = Time.time + mHideTime;
		mArrangeEnd = true;
	}
}
