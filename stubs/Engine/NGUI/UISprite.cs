// Stand-in of NGUI: a widget showing one sprite of an atlas by name; it draws nothing.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas == value)
            {
                return;
            }
            mAtlas = value;
            // A sprite-less widget takes the first sprite of its new atlas, as NGUI does.
            if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
            {
                mSpriteName = mAtlas.spriteList[0].name;
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }

    /// <summary>
    /// The sprite of that name in the atlas, null when the atlas has none.
    /// </summary>
    public UIAtlas.Sprite sprite
    {
        get { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public override Material material
    {
        get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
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
