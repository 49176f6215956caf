// Stand-in of NGUI: a widget showing a whole texture; it draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Texture m_Texture;

    /// <summary>
    /// The texture set on the widget, else the one of its material.
    /// </summary>
    public override Texture mainTexture
    {
        get { return m_Texture != null ? m_Texture : base.mainTexture; }
        set { m_Texture = value; }
    }

    /// <summary>
    /// Scales the widget to the texture's size in pixels and puts it on whole pixels.
    /// </summary>
    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null)
        {
            cachedTransform.localScale = new Vector3(tex.width, tex.height, 1f);
        }
        base.MakePixelPerfect();
    }
}
