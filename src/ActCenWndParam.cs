/*
 * Bundles a UIFlag and a byte activity type into one object.
 */
using LoveDance.Client.Common;

public class ActCenWndParam
{
    public UIFlag m_UiId;
    public byte m_ActType;
}
