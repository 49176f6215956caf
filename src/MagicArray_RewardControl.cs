/*
 * Plays the reward reveal. InitReward resets the view, lights one of two particle objects, shows
 * the main reward item and fills the reward list. Update then counts down 0.8 seconds before
 * ShowFirst scales the single-reward object up with iTween. When the tween completes,
 * PrepareShowNext starts a 2-second countdown, after which ShowNext hides the main item and sends
 * a one- or many-reward event to the PlayMaker state machine. ShowEnd enables the back button,
 * whose click clears everything and returns to the main UI.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LoveDance.Client.Network.MagicArray;

public class MagicArray_RewardControl : MonoBehaviour
{
    [SerializeField]
    MagicArray_ControlWnd m_Control;
    [SerializeField]
    MagicArray_RewardList m_RewardList;
    [SerializeField]
    GlobUI_GoodsItem m_RewardItem;
    [SerializeField]
    GameObject m_GoParticle_1;
    [SerializeField]
    GameObject m_GoParticle_2;
    [SerializeField]
    GameObject m_GoSingleReward;
    [SerializeField]
    GameObject m_GoMulitRewards;
    [SerializeField]
    UIImageButton m_BtnBack;
    [SerializeField]
    UIButtonMessage m_BtnMsgBlock;
    [SerializeField]
    PlayMakerFSM m_FsmRewardCtrl;

    /// <summary>
    /// Shared by both countdown phases; each phase sets it before raising its flag.
    /// </summary>
    float m_fCountDown;
    bool m_bShowFirst;
    bool m_bShowNext;
    int m_nRewardCount;

    public void InitReward(ushort index, uint rewardID, int rewardCount, List<MagicArrayRewardInfo> rewardList)
    {
        ClearReward();
        // Index 1 lights the first particle object; any other index lights the second.
        if (index == 1)
        {
            m_GoParticle_1.SetActive(true);
        }
        else
        {
            m_GoParticle_2.SetActive(true);
        }
        m_RewardItem.gameObject.SetActive(true);
        m_RewardItem.InitGlobItem(rewardID, (ushort)rewardCount);
        m_RewardList.InitRewardList(rewardList);
        m_nRewardCount = rewardList.Count;
        m_bShowFirst = true;
        m_fCountDown = 0.8f;
    }

    public void ClearReward()
    {
        m_nRewardCount = 0;
        m_BtnBack.gameObject.SetActive(false);
        m_BtnMsgBlock.enabled = false;
        m_GoParticle_1.SetActive(false);
        m_GoParticle_2.SetActive(false);
        m_RewardItem.gameObject.SetActive(false);
        // Scale 0.001 keeps the single reward invisible until ShowFirst grows it.
        m_GoSingleReward.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
        m_RewardList.ClearRewardList();
    }

    void Update()
    {
        if (m_bShowFirst)
        {
            m_fCountDown -= Time.deltaTime;
            if (m_fCountDown <= 0f)
            {
                m_bShowFirst = false;
                ShowFirst();
            }
        }

        if (m_bShowNext)
        {
            m_fCountDown -= Time.deltaTime;
            if (m_fCountDown <= 0f)
            {
                m_bShowNext = false;
                ShowNext();
            }
        }
    }

    void ShowFirst()
    {
        if (m_GoSingleReward != null)
        {
            m_GoSingleReward.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
            System.Collections.Hashtable tempParams = new System.Collections.Hashtable();
            tempParams["time"] = 0.5f;
            tempParams["easetype"] = iTween.EaseType.easeOutBack;
            tempParams["x"] = 1;
            tempParams["y"] = 1;
            // iTween calls PrepareShowNext by name on this object when the scale tween ends, which
            // chains into the second countdown.
            tempParams["oncomplete"] = "PrepareShowNext";
            tempParams["oncompletetarget"] = gameObject;
            iTween.ScaleTo(m_GoSingleReward, tempParams);
        }
    }

    void PrepareShowNext()
    {
        m_fCountDown = 2f;
        m_bShowNext = true;
    }

    void ShowNext()
    {
        m_RewardItem.gameObject.SetActive(false);
        m_GoSingleReward.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
        // Exactly one reward sends ShowOneReward; any other count, zero included, sends
        // ShowTenReward.
        if (m_nRewardCount == 1)
        {
            m_FsmRewardCtrl.SendEvent("ShowOneReward");
        }
        else
        {
            m_FsmRewardCtrl.SendEvent("ShowTenReward");
        }
    }

    void ShowEnd()
    {
        m_BtnBack.gameObject.SetActive(true);
        m_BtnMsgBlock.enabled = true;
    }

    void OnClickBackBtn()
    {
        ClearReward();
        m_Control.ShowMainUI();
        this.gameObject.SetActive(false);
    }
}
