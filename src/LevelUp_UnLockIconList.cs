/*
 * Shows a grid of icons for features unlocked on level-up, looking up each sprite name by feature
 * id through FunIconHelper. Sprites and caption labels come from two separate pools with their own
 * indexes, both cloned into the same grid. ResetIcons hides the sprites and blanks the labels, so
 * the next CreateIcons call starts again from slot zero.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using UnityEngine;

public class LevelUp_UnLockIconList : MonoBehaviour
{
	[SerializeField]
	private UISprite m_preSprite;

	[SerializeField]
	private UILabel m_preLabel;

	[SerializeField]
	private UILabel m_txtTitle;

	[SerializeField]
	private UISimpleGrid m_Grid;

	[SerializeField]
	private UILabel m_txtUnLockFun;

	private int m_nSpIndex;

	private int m_nLbIndex;

	private List<UISprite> m_ListIcons = new List<UISprite>();

	private List<UILabel> m_ListLabels = new List<UILabel>();

	public void CreateIcons(List<int> listIcons, string strTitle)
	{
		// An empty id list leaves the title unchanged and shows nothing.
		if (listIcons.Count == 0)
		{
			Debug.Log("[Info]List Icons Count == 0");
		}
		else
		{
			if (null != this.m_txtUnLockFun)
			{
				this.m_txtUnLockFun.text = strTitle;
			}
			for (int i = 0; i < listIcons.Count; i++)
			{
				string funIconSpriteName = FunIconHelper.Instance.GetFunIconSpriteName((FunIconHelper.UnlockGameFun)listIcons[i]);
				// Ids with no sprite name, including any outside the enum, are skipped after
				// logging and take no grid slot.
				if (string.IsNullOrEmpty(funIconSpriteName))
				{
					Debug.Log("[Info] Fun Icon InfoList No ID = " + listIcons[i]);
				}
				else
				{
					UISprite uISprite = this.CreateIcon();
					uISprite.atlas = CommonUI.AtlasCommonUIPic;
					uISprite.spriteName = funIconSpriteName;
					// The scale comes from the sprite's entry in the common atlas, so each icon
					// keeps its own proportions.
					Vector3 vector = GlobalFunc.SpriteScale(uISprite.atlas, uISprite.spriteName);
					uISprite.transform.localScale = vector;
					// Only ids 1 (ACTIVITY) and 2 (WELFARE) get a text caption, placed 33 units
					// below the icon's grid position.
					if (listIcons[i] == 1)
					{
						UILabel uILabel = this.CreateLabel();
						uILabel.text = SystemTips.GetTipsContent("LevelUpReward_Activity");
						Vector3 localPosition = uISprite.transform.localPosition;
						localPosition.y -= 33f;
						uILabel.transform.localPosition = localPosition;
					}
					else if (listIcons[i] == 2)
					{
						UILabel uILabel2 = this.CreateLabel();
						uILabel2.text = SystemTips.GetTipsContent("LevelUpReward_Welfare");
						Vector3 localPosition2 = uISprite.transform.localPosition;
						localPosition2.y -= 33f;
						uILabel2.transform.localPosition = localPosition2;
					}
				}
			}
		}
	}

	public void ResetIcons()
	{
		for (int i = 0; i < this.m_ListIcons.Count; i++)
		{
			this.m_ListIcons[i].gameObject.SetActive(false);
		}
		// Labels stay active and only their text is cleared, so a reused label shows nothing until
		// it gets new text.
		for (int j = 0; j < this.m_ListLabels.Count; j++)
		{
			this.m_ListLabels[j].text = string.Empty;
		}
		this.m_nSpIndex = 0;
		this.m_nLbIndex = 0;
	}

	private UISprite CreateIcon()
	{
		UISprite uISprite = null;
		if (this.m_nSpIndex >= this.m_ListIcons.Count)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.m_preSprite.gameObject) as GameObject;
			uISprite = gameObject.GetComponent<UISprite>();
			this.m_ListIcons.Add(uISprite);
			this.m_Grid.AddItemToGrid(gameObject);
		}
		else
		{
			uISprite = this.m_ListIcons[this.m_nSpIndex];
		}
		uISprite.gameObject.SetActive(true);
		this.m_nSpIndex++;
		return uISprite;
	}

	private UILabel CreateLabel()
	{
		UILabel uILabel = null;
		// Works like CreateIcon, except that a reused label is not reactivated and each returned
		// label starts with empty text.
		if (this.m_nLbIndex >= this.m_ListLabels.Count)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.m_preLabel.gameObject) as GameObject;
			uILabel = gameObject.GetComponent<UILabel>();
			this.m_ListLabels.Add(uILabel);
			this.m_Grid.AddItemToGrid(gameObject);
		}
		else
		{
			uILabel = this.m_ListLabels[this.m_nLbIndex];
		}
		uILabel.text = string.Empty;
		this.m_nLbIndex++;
		return uILabel;
	}
}
