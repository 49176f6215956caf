/*
 * Shows a tip text with an optional pet icon: a coroutine initialises the icon by stepping through
 * its enumerator one frame per step, or hides it when no pet info is given.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network.Pet;

public class Pet_TipsWithIcon : MonoBehaviour 
{
    [SerializeField]
    Pet_GlobItem                m_PetIcon;

    [SerializeField]
    UILabel                     m_LabelTips;                // 提示

    public void InitTipsWithIcon(PetBaseInfo petInfo, string tips)
    {
        m_LabelTips.text = tips;

        StartCoroutine(ShowPetInfo(petInfo));
    }

    IEnumerator ShowPetInfo(PetBaseInfo petInfo)
    {
        if (petInfo != null)
        {
            m_PetIcon.gameObject.SetActive(true);
            // Each MoveNext of the icon's setup enumerator is followed by a one-frame wait.
            var itor = m_PetIcon.InitPetGlobItem(petInfo);
            while (itor.MoveNext()) yield return null;
        }
        else
        {
            m_PetIcon.gameObject.SetActive(false);
        }
    }

    // 关闭按钮
    void OnClickCloseBtn()
    { 
        m_PetIcon.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
