// Stand-in of NGUI: plays the sprites of the atlas whose names start with namePrefix, in name order, on
// the sprite of its object.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] int mFPS = 30;
    [SerializeField] string mPrefix = "";
    [SerializeField] bool mLoop = true;

    UISprite mSprite;
    float mDelta = 0f;
    int mIndex = 0;
    bool mActive = true;
    List<string> mSpriteNames = new List<string>();

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            if (mPrefix != value)
            {
                mPrefix = value;
                RebuildSpriteList();
            }
        }
    }

    public bool loop
    {
        get { return mLoop; }
        set { mLoop = value; }
    }

    /// <summary>
    /// False once a non-looping animation has shown its last frame.
    /// </summary>
    public bool isPlaying
    {
        get { return mActive; }
    }

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        if (mActive && mSpriteNames.Count > 1 && mFPS > 0)
        {
            mDelta += Time.deltaTime;
            float rate = 1f / mFPS;
            if (rate < mDelta)
            {
                mDelta = rate > 0f ? mDelta - rate : 0f;
                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    mActive = loop;
                }
                if (mActive)
                {
                    mSprite.spriteName = mSpriteNames[mIndex];
                    mSprite.MakePixelPerfect();
                }
            }
        }
    }

    void RebuildSpriteList()
    {
        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }
        mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
        {
            foreach (UIAtlas.Sprite sprite in mSprite.atlas.spriteList)
            {
                if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix, StringComparison.Ordinal))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }
            mSpriteNames.Sort(StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// Plays the animation again from its first frame.
    /// </summary>
    public void Reset()
    {
        mActive = true;
        mIndex = 0;
        if (mSprite != null && mSpriteNames.Count > 0)
        {
            mSprite.spriteName = mSpriteNames[mIndex];
            mSprite.MakePixelPerfect();
        }
    }
}
