using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using UnityEngine;

/// <summary>
/// The lantern world's scene, a magic book: it opens, and its pages turn (fading the groups of
/// the world out) before the next page shows. The player is not walked in it.
/// </summary>
public class LanternScene : MonoBehaviour
{
	public const float BookOpenTime = 1f;
	public const float PageTurnTime = 0.5f;

	private bool m_BookOpened = false;
	private string m_PageAnimation = string.Empty;
	private List<LanternTweenAlphaType> m_FadedTypes = new List<LanternTweenAlphaType>();

	public bool BookOpened
	{
		get { return m_BookOpened; }
	}

	public string PageAnimation
	{
		get { return m_PageAnimation; }
	}

	public List<LanternTweenAlphaType> FadedTypes
	{
		get { return m_FadedTypes; }
	}

	public void PlayerEnterScene(bool bNewStyle)
	{
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer != null)
		{
			mainPlayer.IsToShow = false;
		}
	}

	public IEnumerator OpenMagicBook()
	{
		float time = BookOpenTime;
		while (time > 0f)
		{
			time -= Time.deltaTime;
			yield return null;
		}
		m_BookOpened = true;
	}

	public void OpenMagicBook(Callback onOpened)
	{
		StartCoroutine(RunThen(OpenMagicBook(), onOpened));
	}

	/// <summary>
	/// Turns the page with the animation named (NextPage, PreviousPage), the groups fading out
	/// meanwhile; onFinish shows the next page.
	/// </summary>
	public void DoTweenAlphaFadeOut(List<LanternTweenAlphaType> typeList, string pageAnimation, Callback onFinish)
	{
		m_FadedTypes = new List<LanternTweenAlphaType>(typeList);
		m_PageAnimation = pageAnimation;
		StartCoroutine(RunThen(TurnPage(), onFinish));
	}

	/// <summary>
	/// The page shows: what faded shows again.
	/// </summary>
	public void FinishTweenAlphaFadeOut()
	{
		m_FadedTypes.Clear();
	}

	IEnumerator TurnPage()
	{
		float time = PageTurnTime;
		while (time > 0f)
		{
			time -= Time.deltaTime;
			yield return null;
		}
	}

	IEnumerator RunThen(IEnumerator itor, Callback then)
	{
		while (itor.MoveNext())
		{
			yield return null;
		}
		if (then != null)
		{
			then();
		}
	}
}
