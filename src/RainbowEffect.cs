/*
 * Shows hit and combo effects for rainbow drumming. OnBeatSuc clears the beat effects, then lights
 * the hit effect and either the button effects or the rainbow effect for a ball type. OnComboCount
 * lights zero, one or two combo effects from the combo bonus. A dictionary filled in Start maps
 * each ball type to an array slot, so Start must run before either method.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;

public class RainbowEffect : MonoBehaviour 
{
    #region Variable

    [SerializeField]
    private GameObject[] mEffectBeatSuc;
    [SerializeField]
    private GameObject[] mComboEffect;
    [SerializeField]
    private GameObject[] mEffectBeatBtn;
    [SerializeField]
    private GameObject mEffectBeatRainbow;

    [SerializeField]
    private GameObject mEffectSuc;

    private Dictionary<RainbowBallType, int> m_BeatTypeDic = new Dictionary<RainbowBallType,int>();
    #endregion

    // Use this for initialization
	void Start () 
    {
        // The index set here selects the entry in mEffectBeatSuc and, through
        // GetRainballTypeByIndex, which type each mEffectBeatBtn entry stands for.
        m_BeatTypeDic.Add( RainbowBallType.Red , 0 );
        m_BeatTypeDic.Add( RainbowBallType.Yellow , 1 );
        m_BeatTypeDic.Add( RainbowBallType.Blue , 2 );
        m_BeatTypeDic.Add( RainbowBallType.RY , 3 );
        m_BeatTypeDic.Add( RainbowBallType.RB , 4 );
        m_BeatTypeDic.Add( RainbowBallType.YB , 5 );
        m_BeatTypeDic.Add( RainbowBallType.RYB , 6 );
    }

    #region function
    int GetBallIndex( RainbowBallType ballType )
    {
        if( m_BeatTypeDic.ContainsKey(ballType) )
            return m_BeatTypeDic[ballType];
        return -1;
    }

    RainbowBallType GetRainballTypeByIndex( int index )
    {
        foreach (KeyValuePair<RainbowBallType, int> kv in m_BeatTypeDic)
        {
            if (kv.Value == index)
            {
                return kv.Key;
            }
        }
        // An index with no mapped type yields None.
        return RainbowBallType.None;
    }
    #endregion
    public void OnBeatSuc(RainbowBallType ballType)
    {
        HideBeatEffect();
        // Accepts types above None up to and including RYB.
        if ( ballType > RainbowBallType.None && ballType < RainbowBallType.RYB + 1 )
        {
            int ballEffectIndex = GetBallIndex(ballType);
            if (ballEffectIndex < mEffectBeatSuc.Length && mEffectBeatSuc[ballEffectIndex] != null)
            {
                // Deactivating first ensures the object passes through inactive before it is
                // activated.
                mEffectBeatSuc[ballEffectIndex]. SetActive( false );
                mEffectBeatSuc[ballEffectIndex].SetActive(true);
            }
            if (ballType != RainbowBallType.RYB)
            {
                for (int i = 0; i < mEffectBeatBtn.Length; i++)
                {
                    RainbowBallType colorType = GetRainballTypeByIndex(i);
                    // Lights each button whose mapped type shares a bit with ballType; for
                    // example, ballType Red lights slot 0, since GetRainballTypeByIndex(0) is Red.
                    if ((colorType& ballType) != 0)
                    {
                        mEffectBeatBtn[i].SetActive(true);
                    }
                }
            }
            else
            {
                mEffectBeatRainbow.SetActive(true);
            }
        }
    }

    void HideBeatEffect()
    {
        for (int i = 0; i < mEffectBeatBtn.Length; i++)
        {
            mEffectBeatBtn[i].SetActive(false);
        }
        for (int i = 0; i < mEffectBeatSuc.Length; i++)
        {
            mEffectBeatSuc[i].SetActive(false);
        }

        mEffectBeatRainbow.SetActive(false);
    }
    public void OnComboCount( int count )
    {
        HideComboEffect();
        ContinuousBeatBonus bonus =  RainbowMatch.CalcComboBonus( count );
        // At a 75 percent bonus or higher both combo effects show, at 50 percent only the first,
        // and below that none, because HideComboEffect cleared them.
        if ( bonus >= ContinuousBeatBonus.Bonus75percents )
        {
            mComboEffect[0].SetActive(true);
            mComboEffect[1].SetActive(true);
        }
        else if( bonus >= ContinuousBeatBonus.Bonus50percents )
        {
            mComboEffect[0].SetActive(true);
        }
       
    }

    void HideComboEffect()
    {
        for (int i = 0; i < mComboEffect.Length; i++)
        {
            mComboEffect[i].SetActive(false);
        }
    }

    public void HideAll()
    {
        HideBeatEffect();
    }
}
