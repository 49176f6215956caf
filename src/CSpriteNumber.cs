using UnityEngine;

/// <summary>
/// A number drawn with one sprite a digit (m_SpritePrefix + digit), the ones in the last sprite;
/// the digit sprites before the number's first digit are hidden.
/// </summary>
public class CSpriteNumber : MonoBehaviour
{
	[SerializeField]
	private UISprite[] m_Digits = new UISprite[0];
	[SerializeField]
	private string m_SpritePrefix = "num_";

	private int m_Score;

	public int Score
	{
		get { return m_Score; }
	}

	public void SetScore(int score)
	{
		m_Score = score;
		string text = score.ToString();
		for (int i = 0; i < m_Digits.Length; i++)
		{
			int charIndex = text.Length - m_Digits.Length + i;
			bool show = charIndex >= 0;
			m_Digits[i].gameObject.SetActive(show);
			if (show)
			{
				m_Digits[i].spriteName = m_SpritePrefix + text[charIndex];
			}
		}
	}

	public void SetScale(float scale)
	{
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
