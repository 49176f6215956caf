/*
 * Sets one achievement icon. It first loads the achievement atlas asynchronously, as a coroutine
 * the caller steps. An unlocked achievement uses the icon sprite named in the static data. A
 * locked one uses that name with "_1" appended, so icon "a01" becomes "a01_1". The icon's scale
 * then comes from the sprite through GlobalFunc.SpriteScale.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;

public class InfocardUI_AchieveItem : DragpanelItem
{

    [SerializeField]
    UISprite m_AchieveIcon;//成就图标

    private ushort m_AchieveID;
    private bool m_AchieveGet;


    public IEnumerator SetAchieveItemInfo(ushort achieveID, bool achGet)
    {
        // Skips all work when the same id and state are already set, except id 0, which is also
        // the fields' starting value and always reloads. The fields are stored before the lookup,
        // so a repeat call after a missing info or atlas does nothing.
        if (m_AchieveID == 0 || m_AchieveID != achieveID || m_AchieveGet != achGet)
        {
            m_AchieveID = achieveID;
            m_AchieveGet = achGet;
            CAchieveInfo info = AchieveInfoMgr.GetByID(achieveID);
            if (info != null)
            {
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync("icon_chengjiu");
                while (itor.MoveNext())
                {
                    yield return null;
                }
                UIAtlas achieveAtlas = UIAtlasLoader.GetUIAtlas("icon_chengjiu");
                if (achieveAtlas != null)
                {
                    m_AchieveIcon.atlas = achieveAtlas;
                    if (achGet)
                    {
                        m_AchieveIcon.spriteName = info.m_strIcon;
                    }
                    else
                    {
                        m_AchieveIcon.spriteName = info.m_strIcon + "_1";
                    }
                    // Recomputed after the sprite changes so icons of different sizes show at the
                    // scale SpriteScale gives for the chosen sprite.
                    Vector3 spriteScale = GlobalFunc.SpriteScale(m_AchieveIcon.atlas, m_AchieveIcon.spriteName);
                    m_AchieveIcon.gameObject.transform.localScale = spriteScale;
                }
                else
                    Debug.LogError("Atlas: icon_chengjiu not exist");
            }
        }
    }
}
