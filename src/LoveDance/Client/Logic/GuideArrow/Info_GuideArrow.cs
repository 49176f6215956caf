/*
 * Carries the values for one guide arrow (target node, direction, top-left and bottom-right screen
 * points and display layer) from GuideArrowMgr.Attach to ShowPrefab as a single object.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;

namespace LoveDance.Client.Logic.GuideArrow
{
    public class Info_GuideArrow
    {
        public Transform mArrowNode;
        public GuideArrowDir mArrowDir;

        public Vector3 mScreenTL;
        public Vector3 mScreenBR;

        public GameLayer mArrowLayer;

        public Info_GuideArrow(Transform arrowNode, GuideArrowDir arrowDir, Vector3 screenTL, Vector3 screenBR, GameLayer arrowLayer)
        {
            mArrowNode = arrowNode;
            mArrowDir = arrowDir;
            mScreenTL = screenTL;
            mScreenBR = screenBR;
            mArrowLayer = arrowLayer;
        }
    }
}
