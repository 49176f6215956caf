/*
 * Draws a time string as a row of sprites, one per character, inside a UISimpleGrid. InitTimeView
 * must be called before SetTimeStr, because it supplies the template sprite and the grid. Sprites
 * are cloned from the template, kept in a list and reused across calls. Sprites beyond the current
 * string length are hidden, not destroyed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LoveDance.Client;
using UnityEngine;

public class PetSceneTimeCountDown : MonoBehaviour
{
    private UISimpleGrid m_Grid;
    private int m_nUsePos;
    private UISprite m_preUISprite;
    private List<UISprite> m_listUISprites = new List<UISprite>();
    private int m_lastCount;

    public void InitTimeView(UISprite preUISprite, UISimpleGrid grid)
    {
        this.m_preUISprite = preUISprite;
        this.m_Grid = grid;
    }

    public void SetTimeStr(string strTime)
    {
        this.m_nUsePos = 0;
        char[] chArray = strTime.ToCharArray();
        for (int i = 0; i < chArray.Length; i++)
        {
            UISprite sprite = this.GetUISprite();
            // A colon maps to the "maohao" sprite. Every other character is used as its own sprite
            // name, so a digit '7' looks up the sprite "7".
            if (chArray[i] == ':')
            {
                sprite.spriteName = "maohao";
            }
            else
            {
                sprite.spriteName = chArray[i].ToString();
            }
            sprite.MakePixelPerfect();
        }
        // The grid is re-centred only when the length changes. For example, with 5 characters and
        // a cell width of 20, the span is 80, so the grid moves to x = -40.
        if (this.m_lastCount != chArray.Length)
        {
            float width = this.m_Grid.CellWidth * (chArray.Length - 1);
            this.m_Grid.transform.localPosition = new Vector3(-width / 2f, 0f, 0f);
        }
        this.m_lastCount = chArray.Length;
        this.FreeEmptyItemNode(this.m_lastCount);
    }

    private UISprite GetUISprite()
    {
        UISprite component = null;
        // When every pooled sprite is in use, the pool grows by one clone, named after its
        // position.
        if (this.m_listUISprites.Count <= this.m_nUsePos)
        {
            GameObject spriteObject = (GameObject) Instantiate(this.m_preUISprite.gameObject);
            spriteObject.name = this.m_nUsePos.ToString();
            this.m_Grid.AddItemToGrid(spriteObject);
            spriteObject.transform.localEulerAngles = Vector3.zero;
            component = spriteObject.GetComponent<UISprite>();
            this.m_listUISprites.Add(component);
        }
        else
        {
            component = this.m_listUISprites[this.m_nUsePos];
        }
        component.gameObject.SetActive(true);
        this.m_nUsePos++;
        return component;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        // Resets the use position so the next SetTimeStr starts again from the first sprite.
        this.m_nUsePos = 0;
        if (nPos < this.m_listUISprites.Count)
        {
            for (int i = nPos; i < this.m_listUISprites.Count; i++)
            {
                this.m_listUISprites[i].gameObject.SetActive(false);
            }
        }
    }
}
