using LoveDance.Client.Common.Messengers;
using UnityEngine;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// The divorce badge (the prefab DivorceNotice, run by DivorceUI_Notice): put in a window's dock,
    /// taken back, made to call for attention while a divorce is asked, and made quiet.
    /// </summary>
    public class DivorceNoticeMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return "DivorceNotice"; }
        }

        protected override string EventDef
        {
            get { return "DIVORCENOTICE_SHOW"; }
        }

        public void AttachDivorceNotice(Transform dock)
        {
            ShowPrefab(dock);
        }

        public void DettachDivorceNotice()
        {
            Messenger.Broadcast("DettachDivorceNotice", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public void DivorceNotice()
        {
            Messenger.Broadcast("DivorceNotice", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public void DivorceDisNotice()
        {
            Messenger.Broadcast("DivorceDisNotice", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
