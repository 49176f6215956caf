/*
 * Fills one slot of the skill panel: a learned skill shows its name and level, or a not-active
 * text, while a null skill shows the not-learned placeholder. The skill's icon atlas is loaded
 * asynchronously and released again when the item is cleared, reinitialised or hidden.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Logic;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.Tips;

public class Pet_InfomationSkillItem : DragpanelItem {
    [SerializeField] GameObject m_GoNotYetLearn;
    [SerializeField] GameObject m_GoSkillInfo;
    [SerializeField] UIAtlas m_AtlasDefault;
    [SerializeField] UISprite m_SpriteSkillIcon;
    [SerializeField] UILabel m_LabelSkillName;
    [SerializeField] UILabel m_LabelSkillLevel;

    /// <summary>
    /// Name of the atlas this item currently holds; empty means none is held, so each loaded atlas
    /// is released once.
    /// </summary>
    string m_strAtlasName = string.Empty;
    public override void OnHideItem() {
        base.OnHideItem();
        ClearSkillItem();
    }

    /// <summary>
    /// Clears first so the atlas of the previous skill is released before another one is loaded.
    /// </summary>
    public IEnumerator InitSkillItem(PetSkillInfo skillInfo) {
        ClearSkillItem();
        if (skillInfo != null) {
            m_GoSkillInfo.SetActive(true);
            m_GoNotYetLearn.SetActive(false);
            
            if (skillInfo.m_bSkillActived) {
                m_LabelSkillName.text = skillInfo.m_strSkillName;
                m_LabelSkillLevel.text = "Lv" +skillInfo.m_nSkillCurLevel;
            } else {
                m_LabelSkillName.text = SystemTips.GetTipsContent("Pet_Skill_NotActived");
                m_LabelSkillLevel.text = string.Empty;
            }

            if (!string.IsNullOrEmpty(skillInfo.m_strSkillAtlasName)) {
                // Recorded before the load starts, so clearing the item mid-load still releases
                // the atlas.
                m_strAtlasName = skillInfo.m_strSkillAtlasName;
                //load asset
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(skillInfo.m_strSkillAtlasName);
                while (itor.MoveNext()) {
                    yield return null;
                }
                UIAtlas tempAtlas = UIAtlasLoader.GetUIAtlas(skillInfo.m_strSkillAtlasName) as UIAtlas;
                if (tempAtlas != null) {
                    SetIcon(tempAtlas, skillInfo.m_strSkillSpriteName);
                } else {
                    Debug.Log("Skill Atlas not Exist : " + skillInfo.m_strSkillAtlasName);
                }
            } 
            
        } else {
            m_GoSkillInfo.SetActive(false);
            m_GoNotYetLearn.SetActive(true);
        }
    }

    public void ClearSkillItem() {
        if (!string.IsNullOrEmpty(m_strAtlasName)) {
            // Switches the icon to the default atlas before releasing, so the sprite no longer
            // points at the released atlas.
            SetIcon(m_AtlasDefault, "wenhao");
            string strTemp = m_strAtlasName;
            m_strAtlasName = string.Empty;
            UIAtlasLoader.ReleaseUIAtlas(strTemp);
        }
    }
    
    /// <summary>
    /// Sets atlas and sprite, then resizes the icon to the scale GlobalFunc.SpriteScale computes
    /// for that sprite.
    /// </summary>
    void SetIcon(UIAtlas newAtlas, string spriteName) {
        if (m_SpriteSkillIcon != null) {
            m_SpriteSkillIcon.atlas = newAtlas;
            m_SpriteSkillIcon.spriteName = spriteName;
            //resize the sprite
            Vector3 tempScale = GlobalFunc.SpriteScale(newAtlas, spriteName);
            m_SpriteSkillIcon.transform.localScale = tempScale;
        }
    }
}
