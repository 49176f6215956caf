/*
 * Groups one page number with the brief infos of the lantern zone stages on that page.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Lantern;

namespace LoveDance.Client.Logic.Lantern
{
    public class LanternZoneStagePageInfo
    {
        public int m_Page;
        public List<LanternZoneStageBriefInfo> m_PageStageList = new List<LanternZoneStageBriefInfo>();
    }
}
