/*
 * Shows a name search box and, when it closes, passes its text to the library control, which
 * ignores an empty string.
 */
using UnityEngine;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Handbook;

public class HandbookUI_ClothSearch : MonoBehaviour
{
    [SerializeField] HandbookUI_ClothLibraryCtrl mLibraryCtrl;
    [SerializeField] UIInput mInputText;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void OnShow(bool bShow)
    {
        gameObject.SetActive(bShow);
        if (bShow)
        {
            InitWnd();
        }
    }

    void InitWnd()
    {
        mInputText.text = string.Empty;
    }

    void OnConfirmClick()
    {
        gameObject.SetActive(false);
        OnHideUI();
    }

    void OnCancelClick()
    {
        // Cancel empties the text first, so the search that OnHideUI runs is skipped.
        mInputText.text = string.Empty;
        gameObject.SetActive(false);
        OnHideUI();
    }

    void OnHideUI()
    {
        OnShow(false);
        mLibraryCtrl.ProcSearchGoodsName(mInputText.text);
    }
}
