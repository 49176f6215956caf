/*
 * A Unity UI component that shows a tip text with an item's name and icon, and runs a callback at
 * most once when OK is pressed. ShowWnd activates the window, stores the callback, looks the item
 * up by type and starts an asynchronous icon load, and OnIconLoaded sets the texture when that
 * load finishes. HideWnd drops the callback without calling it.
 */
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using UnityEngine;

namespace LoveDance.Client.Logic.Tips
{
    /// <summary>
    /// A tip with the icon and name of an item (the egg a pet guide gives); OK closes it and calls
    /// back.
    /// </summary>
    public class PetTipsWithIcon_Ctrl : MonoBehaviour
    {
        public delegate void CallBackFunction();

        [SerializeField]
        private UILabel m_LabelTips;

        [SerializeField]
        private UILabel m_LabelItemName;

        [SerializeField]
        private UITexture m_TextureIcon;

        private CallBackFunction m_CallBack = null;

        public void ShowWnd(string tips, uint itemType, CallBackFunction callBack)
        {
            gameObject.SetActive(true);
            m_CallBack = callBack;
            m_LabelTips.text = tips;
            CItemInfo info = ItemDataMgr.GetByID(itemType);
            // If the item type is unknown, the name is empty and no icon load starts, so the
            // texture keeps whatever it showed before.
            m_LabelItemName.text = info != null ? info.m_strName : string.Empty;
            if (info != null && !string.IsNullOrEmpty(info.m_strIcon))
            {
                IconLoader.LoadTextureAsync(info.m_strIcon, OnIconLoaded);
            }
        }

        public void HideWnd()
        {
            m_CallBack = null;
            gameObject.SetActive(false);
        }

        void OnIconLoaded(string iconName)
        {
            m_TextureIcon.mainTexture = IconLoader.GetTexture(iconName);
        }

        void OnClickOKBtn()
        {
            gameObject.SetActive(false);
            if (m_CallBack != null)
            {
                // The callback is copied and cleared before it is called, so it runs only once. If
                // the callback reopens the window, the new callback it passes in is kept.
                CallBackFunction callBack = m_CallBack;
                m_CallBack = null;
                callBack();
            }
        }
    }
}
