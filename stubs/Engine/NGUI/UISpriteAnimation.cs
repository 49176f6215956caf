// Stand-in of NGUI: a sprite animation.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sprites of the atlas whose names start with namePrefix, in name order, on the sprite of its
/// object.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] int m_FPS = 30;
    [SerializeField] string m_Prefix = "";
    [SerializeField] bool m_Loop = true;

    UISprite m_Sprite;
    float m_Delta = 0f;
    int m_Index = 0;
    bool m_Active = true;
    List<string> m_SpriteNames = new List<string>();

    public int framesPerSecond
    {
        get { return m_FPS; }
        set { m_FPS = value; }
    }

    public string namePrefix
    {
        get { return m_Prefix; }
        set
        {
            if (m_Prefix != value)
            {
                m_Prefix = value;
                RebuildSpriteList();
            }
        }
    }

    public bool loop
    {
        get { return m_Loop; }
        set { m_Loop = value; }
    }

    /// <summary>
    /// False once a non-looping animation has shown its last frame.
    /// </summary>
    public bool isPlaying
    {
        get { return m_Active; }
    }

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        if (m_Active && m_SpriteNames.Count > 1 && m_FPS > 0)
        {
            m_Delta += Time.deltaTime;
            float rate = 1f / m_FPS;
            if (rate < m_Delta)
            {
                m_Delta = rate > 0f ? m_Delta - rate : 0f;
                if (++m_Index >= m_SpriteNames.Count)
                {
                    m_Index = 0;
                    m_Active = loop;
                }
                if (m_Active)
                {
                    m_Sprite.spriteName = m_SpriteNames[m_Index];
                    m_Sprite.MakePixelPerfect();
                }
            }
        }
    }

    void RebuildSpriteList()
    {
        if (m_Sprite == null)
        {
            m_Sprite = GetComponent<UISprite>();
        }
        m_SpriteNames.Clear();
        if (m_Sprite != null && m_Sprite.atlas != null)
        {
            foreach (UIAtlas.Sprite sprite in m_Sprite.atlas.spriteList)
            {
                if (string.IsNullOrEmpty(m_Prefix) || sprite.name.StartsWith(m_Prefix, StringComparison.Ordinal))
                {
                    m_SpriteNames.Add(sprite.name);
                }
            }
            // Names are sorted ordinally in this stub, whereas NGUI sorts them with the list's
            // default, culture-sensitive comparer, so names that mix case or symbols can play in
            // another order there.
            m_SpriteNames.Sort(StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// Plays the animation again from its first frame.
    /// </summary>
    public void Reset()
    {
        m_Active = true;
        m_Index = 0;
        if (m_Sprite != null && m_SpriteNames.Count > 0)
        {
            m_Sprite.spriteName = m_SpriteNames[m_Index];
            m_Sprite.MakePixelPerfect();
        }
    }
}
