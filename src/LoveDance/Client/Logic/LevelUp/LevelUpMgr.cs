/*
 * Manages the level-up display by giving DynamicPrefabMgrBase the level-up prefab resource and the
 * "LEVELUP_SHOW" event name; OnLevelUp asks the base to show that prefab with a null argument.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.LevelUp
{
    public class LevelUpMgr : DynamicPrefabMgrBase
    {
        public LevelUpMgr()
            : base()
        {
        }

        protected override string PrefabName
        {
            get { return CommonDef.LEVELUP_PREFAB_RES; }
        }

        protected override string EventDef
        {
            get { return "LEVELUP_SHOW"; }
        }

        /// <summary>
        /// 升级
        /// </summary>
        public void OnLevelUp()
        {
            ShowPrefab(null);
        }
    }
}
