/*
 * Bundles one function-guide request (tip text, display type, whether it can be stopped, the
 * handler and any extra positional values) so FunctionGuideMgr can pass it to ShowPrefab as a
 * single object.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using UnityEngine;

namespace LoveDance.Client.Logic.Guide
{
    public class FunctionGuideInfo
    {
        public string mTips = string.Empty;
        public FunctionGuideShowType mShowType;
        public IFunctionHandler mHandler;
        public bool mCanStop;
        public object[] mParams;

        public FunctionGuideInfo(string tips, FunctionGuideShowType showType, bool canStop, IFunctionHandler handler, params object[] param)
        {
            mTips = tips;
            mShowType = showType;
            mCanStop = canStop;
            mHandler = handler;
            mParams = param;
        }
    }
}
