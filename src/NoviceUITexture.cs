using System;

/// <summary>
/// A picture of the novice teaching: the texture (its name, loaded through UIWndLoader) that a
/// widget of the scene shows.
/// </summary>
[Serializable]
public class NoviceUITexture
{
    public string m_strTexName = string.Empty;
    public UITexture m_UITexture;
}
