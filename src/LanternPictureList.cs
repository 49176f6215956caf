/*
 * Shows a list of picture names in one label, one name per line. InitPictureList copies the given
 * list, so later changes to the caller's list do not reach PictureNames. ClearPictureList empties
 * both the list and the label.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The gallery of the lantern pictures won, by name, beside the book.
/// </summary>
public class LanternPictureList : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblPictures = null;

	private List<string> m_PictureNames = new List<string>();

	public List<string> PictureNames
	{
		get { return m_PictureNames; }
	}

	public void InitPictureList(List<string> pictureNames)
	{
		m_PictureNames = new List<string>(pictureNames);
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < m_PictureNames.Count; i++)
		{
			text.AppendLine(m_PictureNames[i]);
		}
		m_LblPictures.text = text.ToString();
	}

	public void ClearPictureList()
	{
		m_PictureNames.Clear();
		m_LblPictures.text = string.Empty;
	}
}
