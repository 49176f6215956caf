/// <summary>
/// From m_HBPoint heart-beat points on, the mark shows the effect of level m_EffectLev.
/// </summary>
public class HeartBeatEffectInfo
{
    public int m_HBPoint = 0;
    public byte m_EffectLev = 0;
}
