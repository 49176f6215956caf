// Stand-in of NGUI: a widget showing one sprite of an atlas by name; it draws nothing.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas m_Atlas;
    [SerializeField] string m_SpriteName = "";
    [SerializeField] float m_FillAmount = 1f;

    public UIAtlas atlas
    {
        get { return m_Atlas; }
        set
        {
            if (m_Atlas == value)
            {
                return;
            }
            m_Atlas = value;
            // A sprite-less widget takes the first sprite of its new atlas, as NGUI does.
            if (string.IsNullOrEmpty(m_SpriteName) && m_Atlas != null && m_Atlas.spriteList.Count > 0)
            {
                m_SpriteName = m_Atlas.spriteList[0].name;
            }
        }
    }

    public string spriteName
    {
        get { return m_SpriteName; }
        set { m_SpriteName = value ?? ""; }
    }

    /// <summary>
    /// The sprite of that name in the atlas, null when the atlas has none.
    /// </summary>
    public UIAtlas.Sprite sprite
    {
        get { return m_Atlas != null ? m_Atlas.GetSprite(m_SpriteName) : null; }
    }

    public float fillAmount
    {
        get { return m_FillAmount; }
        set { m_FillAmount = Mathf.Clamp01(value); }
    }

    public override Material material
    {
        get { return m_Atlas != null ? m_Atlas.spriteMaterial : null; }
    }

    /// <summary>
    /// Scales the widget to the sprite's size in pixels (when the atlas knows the sprite) and puts it on whole pixels.
    /// </summary>
    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sp = sprite;
        if (sp != null)
        {
            Vector3 scale = cachedTransform.localScale;
            scale.x = Mathf.RoundToInt(sp.outer.width);
            scale.y = Mathf.RoundToInt(sp.outer.height);
            scale.z = 1f;
            cachedTransform.localScale = scale;
        }
        base.MakePixelPerfect();
    }
}
