/*
 * Shows the consecutive-perfect counter as digit quads sampled from a sprite sheet through shader
 * UV offsets. Awake derives the largest power of ten the digit renderers can show and the per-cell
 * UV steps from the configured pixel sizes. ChangeCount maps the count's bonus level to a sheet
 * column for the digits and a row for the perfect label. It then writes the digits left to right
 * without leading zeros and hides the unused renderers. PlayEffect stops the animation first, so
 * it always restarts from the beginning.
 */
using UnityEngine;

public class TranditionalContinuousP : MonoBehaviour
{
	[SerializeField]
	float m_PerfectSize;
	[SerializeField]
	Vector2 m_NumberSize;
	[SerializeField]
	Vector2 m_TextureSize;
	[SerializeField]
	Renderer m_PerfectRenderer;
	[SerializeField]
	Renderer[] m_NumberRenderer;
	[SerializeField]
	Animation m_EffectAni;
	
	float mPerfectOffset;
	int mDivisor = 1;
	Vector2 mNumOffset = Vector2.zero;
	

	/// <summary>
	/// One multiply per extra renderer: with three digit renderers mDivisor becomes 100.
	/// </summary>
	void Awake()
	{	
		// (numberRenderer.Length - 1) NumDivisor(10, 100)
		for (int i = 1; i < m_NumberRenderer.Length; ++i)
		{
			mDivisor *= 10;
		}
		// Fraction of the texture height taken by one perfect-label row; the digit steps below are
		// the fraction of width and height per digit cell.
		mPerfectOffset = (float)m_PerfectSize / (float)m_TextureSize.y;
		mNumOffset.x = (float)m_NumberSize.x / (float)m_TextureSize.x;
		mNumOffset.y = (float)m_NumberSize.y / (float)m_TextureSize.y;
	}
	

	void SetNumRenderer(int index, int numValue, int numLevel, int comboLevel)
	{
		// An index or digit outside the valid range leaves that renderer untouched, but the label
		// row is still updated.
		if (index < m_NumberRenderer.Length && numValue >= 0 && numValue < 10)
		{
			Renderer renderer = m_NumberRenderer[index];
			renderer.gameObject.SetActive(true);
			renderer.material.SetFloat("_UVOffsetx", numLevel * mNumOffset.x);
			// Digit value selects the row by stepping V downward: digit 3 shifts the offset by
			// three cell heights.
			renderer.material.SetFloat("_UVOffsety", -1 * numValue * mNumOffset.y);
		}
		// Perfect offset
		m_PerfectRenderer.material.SetFloat("_UVOffsety", -1 * comboLevel * mPerfectOffset);
	}
	
	
	public void ChangeCount(int continuousPCount)
	{
		LoveDance.Client.Common.ContinuousBeatBonus level = LoveDance.Client.Common.CommonFunc.CalcuPerfectBonus(continuousPCount);
		// Counts below the Lv1 bonus leave the display as it was.
		if (level >= LoveDance.Client.Common.ContinuousBeatBonus.Lv1)
		{
			// Lv1 and Lv2 use digit column 0 and label row 1; Lv3 uses row 2; Lv4 uses column 1
			// and row 3; Lv5 uses column 2 and row 4.
			int numLevel = 0;
			int comboLevel = 1;

			if (level == LoveDance.Client.Common.ContinuousBeatBonus.Lv5)
			{
				numLevel = 2;
				comboLevel = 4;
			}
			else if (level == LoveDance.Client.Common.ContinuousBeatBonus.Lv4)
			{
				numLevel = 1;
				comboLevel = 3;
			}
			else if (level == LoveDance.Client.Common.ContinuousBeatBonus.Lv3)
			{
				comboLevel = 2;
			}
			
			int index = 0;
			int tempDivisor = mDivisor;
			for(int i = 0; i < m_NumberRenderer.Length; ++i)
			{
				// Trace for 42 with three renderers: divisor 100 gives 0 and is skipped as a
				// leading zero; 10 gives 4 at index 0; 1 gives 2 at index 1; the third renderer is
				// then hidden.
				int num = continuousPCount / tempDivisor;
				if (num > 0)
				{
					SetNumRenderer(index, num, numLevel, comboLevel);
					index++;
				}
				else if (index != 0)
				{
					SetNumRenderer(index, num, numLevel, comboLevel);
					index++;
				}
				continuousPCount %= tempDivisor;
				tempDivisor /= 10;
			}
			
			// Renderers past the last written digit are hidden, clearing digits left over from a
			// longer previous count.
			for (; index < m_NumberRenderer.Length; ++index)
			{
				m_NumberRenderer[index].gameObject.SetActive(false);
			}
		}
	}
	
	
	public void PlayEffect()
	{
		m_EffectAni.Stop();
		m_EffectAni.Play();
	}
	
	
	public void StopEffect()
	{
		m_EffectAni.Stop();
	}
}
