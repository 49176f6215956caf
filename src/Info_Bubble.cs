using UnityEngine;

/// <summary>
/// A hint bubble to show (BubbleTipsMgr, BubbleTipsControl): the node it hangs under, where under
/// it, which way it points and what it says.
/// </summary>
public class Info_Bubble
{
    public Transform mParentNode;
    public Vector3 mBubbleLocal;
    public BubblePos mBubblePos;
    public string mStrTips;

    public Info_Bubble(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, string strTips)
    {
        mParentNode = parentNode;
        mBubbleLocal = bubbleLocal;
        mBubblePos = bubblePos;
        mStrTips = strTips;
    }
}
