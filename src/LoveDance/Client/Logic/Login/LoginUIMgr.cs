/*
 * Login screen manager that gives DynamicPrefabMgrBase the login prefab resource; ShowLoginUI asks
 * the base to show it with a null argument and, unlike LevelUpMgr, no EventDef override.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Login
{
    public class LoginUIMgr : DynamicPrefabMgrBase
    {
        public LoginUIMgr()
            : base()
        {
        }

        protected override string PrefabName
        {
            get { return CommonDef.LOGINUI_PREFAB_RES; }
        }
        
        /// <summary>
        /// 显示登录界面
        /// </summary>
        public void ShowLoginUI()
        {
            ShowPrefab(null);
        }
    }
}
