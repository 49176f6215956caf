/*
 * Fills one pooled cell of a pet skill list, and is also reused as the standalone selected-skill
 * display. InitSkillItem clears old state, stores the skill and its owning list, and fills the
 * name and level. When the skill names an atlas, it loads that atlas asynchronously and sets the
 * icon. The loaded atlas name is kept so ClearSkillItem can restore the default icon and release
 * it once. Clicks forward to the owning list, if there is one; the lock flag only drives an
 * overlay and is read by the reset controller.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Logic;
using LoveDance.Client.Loader;

public class Pet_SkillItem : DragpanelItem
{
    [SerializeField] private GameObject m_GoSkillInfo;
    [SerializeField] private GameObject m_GoSkillLock;
    [SerializeField] private UICheckboxExtern m_Checkbox;
    [SerializeField] private UIAtlas m_AtlasDefault;
    [SerializeField] private UISprite m_SpriteSkillIcon;
    [SerializeField] private UILabel m_LabelSkillName;
    [SerializeField] private UILabel m_LabelSkillLevel;

    private Pet_SkillList m_SkillList;
    private LoveDance.Client.Network.Pet.PetSkillInfo m_SkillInfo;
    /// <summary>
    /// Drives m_GoSkillLock; it is reset to false whenever the item is hidden.
    /// </summary>
    private bool m_bIsLock = false;

	/// <summary>
	/// Atlas this item currently holds a load on; empty means there is nothing to release.
	/// </summary>
	private string m_strAtlasName = string.Empty;
	
	public UICheckboxExtern SkillCheckbox
	{
		get{ return m_Checkbox; }
	}

    public override void OnHideItem()
    {
        ClearSkillItem();
        if (null != m_Checkbox)
        {
            // The radio root is detached while the box is unchecked, then set to this item's own
            // transform. Pet_SkillList.InitSkillList repeats these steps but uses the list's
            // transform as root.
            m_Checkbox.radioButtonRoot = null;
            m_Checkbox.CheckedInstantly = false;
            m_Checkbox.radioButtonRoot = transform;
        }
        SkillLock = false;
    }

    public bool SkillLock
    {
        get { return m_bIsLock; }
        set
        {
            m_bIsLock = value;
            if (null != m_GoSkillLock)
            {
                m_GoSkillLock.SetActive(m_bIsLock);
            }
        }
    }

    public LoveDance.Client.Network.Pet.PetSkillInfo CurSkillInfo 
    {
        get { return m_SkillInfo; }
    }

    public IEnumerator InitSkillItem(LoveDance.Client.Network.Pet.PetSkillInfo skillInfo, Pet_SkillList skillList)
    {
        // Clearing first releases the atlas of an earlier skill, so a reused cell does not hold
        // two loads.
        ClearSkillItem(); 

        m_SkillInfo = skillInfo;
        m_SkillList = skillList;

        if (null != skillInfo)
        {
            m_GoSkillInfo.SetActive(true);
            // A skill that is not activated shows a placeholder name from the tips table and no
            // level. An activated one shows e.g. "Lv3" for level 3.
            if (m_SkillInfo.m_bSkillActived)
            {
                m_LabelSkillName.text = skillInfo.m_strSkillName;
                m_LabelSkillLevel.text = "Lv" + skillInfo.m_nSkillCurLevel.ToString();
            }
            else
            {
                m_LabelSkillName.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_NotActived");
                m_LabelSkillLevel.text = string.Empty;
            }
			if(!string.IsNullOrEmpty(skillInfo.m_strSkillAtlasName))
			{
				// Recorded before loading, so ClearSkillItem will release this atlas.
				m_strAtlasName = skillInfo.m_strSkillAtlasName;
				IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(skillInfo.m_strSkillAtlasName);
				while(itor.MoveNext())
				{
					yield return null;
				}
				// If the atlas is still unavailable after loading, the icon keeps its previous
				// sprite and only a log is written.
				UIAtlas tempAtlas = UIAtlasLoader.GetUIAtlas(skillInfo.m_strSkillAtlasName) as UIAtlas;
				if(null != tempAtlas)
				{
					SetIcon(tempAtlas, skillInfo.m_strSkillSpriteName);
				}
				else
				{
					Debug.Log("Skill Atlas not Exist : " + skillInfo.m_strSkillAtlasName);
				}
			}
        }
    }

    public void RefreshSkillInfo(LoveDance.Client.Network.Pet.PetSkillInfo skillInfo)
    {
        // Updates only when the incoming skill has the same ID as the held one; the list sends
        // every update to every cell. The atlas and icon are not reloaded.
        if (null != m_SkillInfo && null != skillInfo && m_SkillInfo.m_nSkillID == skillInfo.m_nSkillID)
        {
            m_SkillInfo = skillInfo;
            m_GoSkillInfo.SetActive(true);
            if (m_SkillInfo.m_bSkillActived)
            {
                m_LabelSkillName.text = skillInfo.m_strSkillName;
                m_LabelSkillLevel.text = "Lv" + skillInfo.m_nSkillCurLevel.ToString();
            }
            else
            {
                m_LabelSkillName.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_NotActived");
                m_LabelSkillLevel.text = string.Empty;
            }
        }
    }

    public void ClearSkillItem()
    {
        m_SkillInfo = null;
        m_SkillList = null;
        m_LabelSkillName.text = string.Empty;
        m_LabelSkillLevel.text = string.Empty;
		if(!string.IsNullOrEmpty(m_strAtlasName))
		{
			// The default atlas and sprite go on the icon before the skill atlas is released, so
			// the sprite stops referencing it first.
			SetIcon(m_AtlasDefault, "wenhao");
			string atlasName = m_strAtlasName;
			m_strAtlasName = string.Empty;
			UIAtlasLoader.ReleaseUIAtlas(atlasName);
		}
        m_GoSkillInfo.SetActive(false);
    }
	
	
	private void SetIcon(UIAtlas newAtlas, string spriteName)
	{
		if(null != m_SpriteSkillIcon)
		{
			m_SpriteSkillIcon.atlas = newAtlas;
            m_SpriteSkillIcon.spriteName = spriteName;
            // Local scale comes from GlobalFunc.SpriteScale for the new atlas and sprite,
            // replacing the previous scale.
            Vector3 temainSizeScale = GlobalFunc.SpriteScale(newAtlas, spriteName);
            m_SpriteSkillIcon.transform.localScale = temainSizeScale;
		}
	}

    #region UI Callback

    /// <summary>
    /// The standalone display is given a null list, so clicks on it do nothing.
    /// </summary>
    private void OnClickSkillItem()
    {
        if (null != m_SkillList)
        {
            m_SkillList.OnClickSkillCallBack(this, m_SkillInfo);
        }
    }

    #endregion
}
