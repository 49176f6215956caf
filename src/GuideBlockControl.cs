using UnityEngine;

/// <summary>
/// The dark blocks of a guide around the place it points at: four blocks (top, bottom, left,
/// right) leave only the rectangle from posTL to posBR open to touches. The one in the UI
/// registers itself when it wakes.
/// </summary>
public class GuideBlockControl : MonoBehaviour
{
	private static GuideBlockControl s_Instance = null;

	[SerializeField]
	private Transform m_BlockTop;

	[SerializeField]
	private Transform m_BlockBottom;

	[SerializeField]
	private Transform m_BlockLeft;

	[SerializeField]
	private Transform m_BlockRight;

	[SerializeField]
	private float m_fFar = 10000f;

	void Awake()
	{
		s_Instance = this;
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	public static void ShowBlock(Vector3 posTL, Vector3 posBR)
	{
		if (s_Instance != null)
		{
			s_Instance.gameObject.SetActive(true);
			s_Instance.Place(posTL, posBR);
		}
	}

	public static void HideBlock()
	{
		if (s_Instance != null)
		{
			s_Instance.gameObject.SetActive(false);
		}
	}

	private void Place(Vector3 tl, Vector3 br)
	{
		float midX = (tl.x + br.x) * 0.5f;
		float width = br.x - tl.x;
		SetBlock(m_BlockTop, new Vector3(midX, tl.y + m_fFar * 0.5f, tl.z), new Vector3(m_fFar * 2f, m_fFar, 1f));
		SetBlock(m_BlockBottom, new Vector3(midX, br.y - m_fFar * 0.5f, tl.z), new Vector3(m_fFar * 2f, m_fFar, 1f));
		SetBlock(m_BlockLeft, new Vector3(tl.x - m_fFar * 0.5f, (tl.y + br.y) * 0.5f, tl.z), new Vector3(m_fFar, tl.y - br.y, 1f));
		SetBlock(m_BlockRight, new Vector3(br.x + m_fFar * 0.5f, (tl.y + br.y) * 0.5f, tl.z), new Vector3(m_fFar, tl.y - br.y, 1f));
		if (width < 0f)
		{
			Debug.LogError("GuideBlockControl: the open place runs right to left.");
		}
	}

	private static void SetBlock(Transform block, Vector3 pos, Vector3 scale)
	{
		block.position = pos;
		block.localScale = scale;
	}
}
