// Stand-in of NGUI: a texture atlas, a material and the named sprites cut from its texture.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [Serializable]
    public class Sprite
    {
        public string name = "";

        /// <summary>
        /// The sprite's rectangle on the atlas texture, in pixels.
        /// </summary>
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
    }

    [SerializeField] Material m_Material;
    [SerializeField] List<Sprite> m_Sprites = new List<Sprite>();

    public Material spriteMaterial
    {
        get { return m_Material; }
        set { m_Material = value; }
    }

    public List<Sprite> spriteList
    {
        get { return m_Sprites; }
        set { m_Sprites = value; }
    }

    public Sprite GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        foreach (Sprite s in m_Sprites)
        {
            if (s.name == name)
            {
                return s;
            }
        }
        return null;
    }
}
