/*
 * Animates a lucky-draw board by highlighting its items in sequence. A single draw first fills a
 * queue of item indices from the grid data, with 40 lead-in steps and then more until the target
 * index comes up. Update then pops one index per tick, speeding up and then slowing down, and
 * calls the finish callback after a final delay. A ten-draw instead flashes the even and odd items
 * in turn for six seconds, calls the callback and resets the board. Both modes share the start
 * flag, the draw type and the callback fields, so each start call replaces the previous callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Logic.LuckDraw;

public class LuckDrawUI_Spring : MonoBehaviour
{
    /// <summary>
    /// Indices from the draw queue address this array directly, so the grid data has to produce
    /// indices below its length.
    /// </summary>
    [SerializeField]
    LuckDrawUI_Item[] m_ItemGroup;
    [SerializeField]
    Transform m_CheckBoxRadio;
    [SerializeField]
    float m_DrawFastSpeed = 0.05f;
    [SerializeField]
    float m_DrawSlowSpeed = 0.2f;
    [SerializeField]
    float m_DrawOnceEndDelayTime = 0.5f;

    /// <summary>
    /// Each start method overwrites the callback and its parameter, and the callback runs once when
    /// a draw completes.
    /// </summary>
    public delegate void OnFinished(object param);
    public OnFinished onFinished;

    public object onFinishedParam;

    bool m_StartSpring = false;

    LuckDrawType m_DrawType = LuckDrawType.None;

    #region ---------- 十连抽 ----------
    /// <summary>
    /// Ten-draw state holds the parity dimmed next (0 for even, 1 for odd), the flash interval, the
    /// elapsed time, the sine angle and the time since the last flash. All of it returns to zero
    /// after the six-second run.
    /// </summary>
    int mTenthShowValue = 0;
    float mTenthDrawInterval = 0f;
    float mTenthDrawDeltaTime = 0f;
    float mTenthDrawAngle = 0f;
    float mTenthDrawTimeInterval = 0f;
    #endregion

    #region ----------单次抽取----------
    /// <summary>
    /// Single-draw indices still to highlight; the queue is filled completely before the animation
    /// begins.
    /// </summary>
    Queue<int> m_DrawIndexQueue = new Queue<int>();
    DrawGridData m_DrawGridData;

    /// <summary>
    /// A single-draw step fires when m_CurTime passes m_TargetTime, and m_GapTime holds the
    /// interval chosen for the next step.
    /// </summary>
    float m_CurTime = 0;
    float m_GapTime = 0;
    float m_TargetTime = 0;
    int m_Step = 0;
    int m_TotalStep = 0;
    /// <summary>
    /// Acceleration ends at 40% of the steps and slowing starts at 70%, kept as floats so
    /// fractional thresholds work.
    /// </summary>
    float m_EndAccelerateStep;
    float m_StartSlowDownStep;

    float m_LerpTime;

    /// <summary>
    /// All items share one radio root so that checking one item unchecks the others, and the first
    /// item is checked without animation.
    /// </summary>
    void Awake()
    {
        m_DrawGridData = new DrawGridData(4,5);
        for (int i = 0; i < m_ItemGroup.Length; i++)
        {
            m_ItemGroup[i].LuckDrawCheckBox.radioButtonRoot = m_CheckBoxRadio;
        }
        m_ItemGroup[0].LuckDrawCheckBox.CheckedInstantly = true;
    }

    /// <summary>
    /// Resets the board after a ten-draw: dims every item's check sprite, lights only the first and
    /// clears the grid data.
    /// </summary>
    void InitState()
    {
        for (int i = 0; i < m_ItemGroup.Length; i++)
        {
            m_ItemGroup[i].LuckDrawCheckBox.gameObject.SendMessage("TweenCheckSprite", 0f);
        }
        m_ItemGroup[0].LuckDrawCheckBox.gameObject.SendMessage("TweenCheckSprite", 1f);
        m_DrawGridData.ClearData();
    }

    /// <summary>
    /// Coroutine that fills the items from LuckDrawData.m_LuckDrawItemList, stopping at whichever
    /// list is shorter. It steps each item's own coroutine by hand and yields one frame per step.
    /// Once the first item is filled, it is checked and the grid data is cleared.
    /// </summary>
    public IEnumerator SetLuckDrawItem()
    {
        for (int i = 0; i < m_ItemGroup.Length && i < LuckDrawData.m_LuckDrawItemList.Count; i++ )
        {
            var itor = m_ItemGroup[i].SetLuckDrawItem(LuckDrawData.m_LuckDrawItemList[i]);
            while (itor.MoveNext()) 
            {
                yield return null;
            }
            if (i == 0)
            {
                m_ItemGroup[i].LuckDrawCheckBox.CheckedInstantly = true;
                m_DrawGridData.ClearData();
            }
        }
    }

    /// <summary>
    /// The target must be an item index. Example: if the target appears on the 6th call after the
    /// lead-in, the queue holds 46 indices, acceleration ends at step 18.4 and slowing starts at
    /// 32.2.
    /// </summary>
    public void StartLuckDraw(int target, OnFinished finish, object finishParam)
    {
        m_DrawIndexQueue.Clear();

        int index = 0;
        // These unconditional steps give a minimum spin before the target can end it.
        for (int i = 0; i < 40; i++ )
        {
            index = m_DrawGridData.GetNextStep();
            m_DrawIndexQueue.Enqueue(index);
        }

        bool isFinish = false;
        while (!isFinish)
        {
            index = m_DrawGridData.GetNextStep();
            m_DrawIndexQueue.Enqueue(index);
            if (index == target)
            {
                isFinish = true;
            }
        }

        m_Step = 0;
        m_TotalStep = m_DrawIndexQueue.Count;
        m_EndAccelerateStep = m_TotalStep * 0.4f;
        m_StartSlowDownStep = m_TotalStep * 0.7f;
        // The first step waits the full slow interval.
        m_GapTime = m_DrawSlowSpeed;
        m_CurTime = Time.time;
        m_TargetTime = m_CurTime + m_GapTime;
        m_StartSpring = true;
        m_DrawType = LuckDrawType.Once;
        onFinished = finish;
        onFinishedParam = finishParam;
    }

    /// <summary>
    /// Below m_EndAccelerateStep the gap lerps from slow to fast, and above m_StartSlowDownStep it
    /// lerps back to slow. In between it keeps the last value from acceleration. Example with
    /// defaults and 50 steps: step 10 gives lerp(0.2, 0.05, 0.5) = 0.125 s; step 45 gives t = 10/15
    /// ≈ 0.67, about 0.15 s.
    /// </summary>
    float GetGapSpeed(int step)
    {
        if (step < m_EndAccelerateStep)
        {
            m_LerpTime = m_Step / m_EndAccelerateStep;
            m_GapTime = Mathf.Lerp(m_DrawSlowSpeed, m_DrawFastSpeed, m_LerpTime);
        }
        else if (step > m_StartSlowDownStep)
        {
            m_LerpTime = (m_Step - m_StartSlowDownStep) / (m_TotalStep - m_StartSlowDownStep);
            m_GapTime = Mathf.Lerp(m_DrawFastSpeed, m_DrawSlowSpeed, m_LerpTime);
        }
        return m_GapTime;
    }
    #endregion

    #region ---------- 十连抽 ----------
    /// <summary>
    /// Sets only the flags and the callback; Update animates nothing unless drawType is Tenth or
    /// Once.
    /// </summary>
    public void StartLuckDraw(OnFinished finish, object finishParam, LuckDrawType drawType)
    {
        m_StartSpring = true;
        onFinished = finish;
        onFinishedParam = finishParam;
        m_DrawType = drawType;
    }
    #endregion

    void Update()
    {
        if (m_DrawType == LuckDrawType.Tenth)
        {
            if (m_StartSpring)
            {
                mTenthDrawDeltaTime += Time.deltaTime;
                mTenthDrawTimeInterval += Time.deltaTime;

                // The angle sweeps 0 to 180 degrees over six seconds, so the interval 0.6 -
                // 0.5·sin(angle) falls from 0.6 s to 0.1 s at three seconds and then rises back to
                // 0.6 s.
                mTenthDrawAngle = Mathf.Lerp(0f, 180f, mTenthDrawDeltaTime / 6f);

                // mTenthDrawInterval starts at zero, so the first frame flashes immediately.
                if (mTenthDrawTimeInterval >= mTenthDrawInterval)
                {
                    for (int i = 0; i < m_ItemGroup.Length; i++)
                    {
                        // Items whose index parity matches mTenthShowValue are dimmed and the rest
                        // are lit; toggling the value swaps the two halves on every flash.
                        if (i % 2 == mTenthShowValue)
                        {
                            m_ItemGroup[i].LuckDrawCheckBox.gameObject.SendMessage("TweenCheckSprite", 0f);
                        }
                        else
                        {
                            m_ItemGroup[i].LuckDrawCheckBox.gameObject.SendMessage("TweenCheckSprite", 1f);
                        }
                    }
                    mTenthShowValue = (mTenthShowValue == 0) ? 1 : 0;
                    mTenthDrawInterval = 0.6f - 0.5f * Mathf.Sin(Mathf.Deg2Rad * mTenthDrawAngle);

                    mTenthDrawTimeInterval = 0f;
                }

                // The run ends only when a callback is set, and the callback runs before the board
                // and timers are reset.
                if (onFinished != null)
                {
                    if (mTenthDrawDeltaTime > 6f)
                    {
                        onFinished(onFinishedParam);

                        InitState();
                        m_StartSpring = false;
                        m_DrawType = LuckDrawType.None;
                        mTenthShowValue = 0;
                        mTenthDrawInterval = 0f;
                        mTenthDrawDeltaTime = 0f;
                        mTenthDrawAngle = 0f;
                    }
                }
            }
        }
        else if (m_DrawType == LuckDrawType.Once)
        {
            if (m_StartSpring)
            {
                // Time builds up from frame deltas and is resynced to Time.time each time a step
                // fires.
                m_CurTime += Time.deltaTime;
                if (m_CurTime > m_TargetTime)
                {
                    m_CurTime = Time.time;
                    // An empty queue here means the end delay has passed. m_DrawType stays Once
                    // until the next start call.
                    if (m_DrawIndexQueue.Count == 0)
                    {
                        m_StartSpring = false;
                        if (onFinished != null)
                        {
                            onFinished(onFinishedParam);
                        }
                    }
                    else
                    {
                        // The deadline is set before m_Step advances, so the gap uses the index of
                        // the step being shown.
                        m_TargetTime = Time.time + GetGapSpeed(m_Step);
                        int index = m_DrawIndexQueue.Dequeue();
                        m_ItemGroup[index].LuckDrawCheckBox.CheckedInstantly = true;
                        m_Step++;
                        // After the last index, the wait becomes the end delay, so the final item
                        // stays highlighted before the callback.
                        if(m_DrawIndexQueue.Count == 0)
                        {
                            m_TargetTime = m_CurTime + m_DrawOnceEndDelayTime;
                        }
                    }
                }
            }
        }
    }
}
