/*
 * Drives a chained gesture: the player presses the first element, a ball, then drags across
 * successive line end points until the last element is reached. mElemStep holds the index of the
 * furthest element reached and is -1 before the ball is pressed. Releasing early, or dragging onto
 * anything other than the ball, a line body or a line end point, resets every element and returns
 * the step to -1. Elements are registered through AddElement in order, and the code casts index 0
 * to a ball and index 1 to a line. With HasGuide set, Enable and OnUpdate animate a pointer from
 * the ball toward the first line's end on a 0.8-second loop. Finish plays end effects at the ball
 * and at that end.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class TranditionalMultiOp : TranditionalOperator
{
    List<TranditionalElement> mOpElements = new List<TranditionalElement>();
    /// <summary>
    /// -1 means the gesture has not started; otherwise this is the index of the last element
    /// reached.
    /// </summary>
    int mElemStep = -1;
    float m_fTime = 0f;
    Vector3 m_Src = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Placeholder target; Enable replaces it with the first line's end point whenever a guide is
    /// shown.
    /// </summary>
    Vector3 m_des = new Vector3(1f, 1f, 1f);
    private Vector3 lineHandleLocalPosition = new Vector3(40f, -25f, -4f);
    
    void OpFailure()
	{
		// Resets every element, so a failed attempt can start again from the ball.
		Reset();
		mElemStep = -1;
	}
	
	
	public override void Enable()
	{
		foreach (TranditionalElement o in mOpElements)
		{
			o.Enable();
		}

        m_fTime = 0f;
        if (HasGuide)
        {
            TranditionalBall b = (TranditionalBall)(mOpElements[0]);
            b.Handle.transform.localPosition = lineHandleLocalPosition;
            b.Handle.gameObject.SetActive(true);
            UISpriteAnimation ani = b.Handle.GetComponent<UISpriteAnimation>();
            // The sprite animation stays off because OnUpdate sets the pointer frames and position
            // by hand.
            ani.enabled = false;
            
            TranditionalLine l = (TranditionalLine)(mOpElements[1]);
            // The target is expressed in the ball's local space and used as the endpoint of the
            // pointer's movement.
            m_des = b.transform.InverseTransformPoint(l.EndPosition.position);
            
        }
	}
    public override void OnUpdate()
    {
        if (HasGuide)
        {
            TranditionalBall b = (TranditionalBall)(mOpElements[0]);

            // Loop timeline: up to 0.04 s the pointer snaps back to m_Src; frames change at 0.04
            // and 0.1 s; from 0.24 s it moves; at 0.8 s the timer wraps.
            m_fTime += Time.deltaTime;
            if (m_fTime >= 0.8f)
            {
                m_fTime = 0f;
            }
            else if (m_fTime > 0.24f)
            {
                // Vector3.Lerp clamps its factor, so at 0.24 s the factor is 0.27, it reaches 1 at
                // 0.46 s and the pointer holds at the target until 0.8 s.
                TweenMoveto((m_fTime-0.16f)/0.3f, m_Src, m_des);
            }
            else if (m_fTime > 0.18f)
            {
                b.Handle.spriteName = "shouzhi0001";
            }
            else if (m_fTime > 0.1f)
            {
                b.Handle.spriteName = "shouzhi0001";
            }
            else if (m_fTime > 0.04f)
            {
                b.Handle.spriteName = "shouzhi0000";
            }
            else
            {
                b.Handle.spriteName = "shouzhi";
                b.Handle.transform.parent.localPosition = m_Src;
            }
        }
    }
    void TweenMoveto(float time, Vector3 src, Vector3 des)
    {
        TranditionalBall b = (TranditionalBall)(mOpElements[0]);
        b.Handle.transform.parent.localPosition = Vector3.Lerp(src, des, time);
    }
    public void Reset()
    {
        foreach (TranditionalElement o in mOpElements)
        {
            o.Reset();
        }
    }
	
	
	public override void Prepare()
	{
		foreach (TranditionalElement o in mOpElements)
		{
			o.Begin();
		}
	}
	
	
	public override void Finish(BeatResultRank rank)
	{
		foreach (TranditionalElement o in mOpElements)
		{
			o.End(rank);
		}

        // Effect positions come from the ball and the first line; with more lines, the later end
        // points get no effect here.
        TranditionalBall b = (TranditionalBall)(mOpElements[0]);
        if (HasGuide)
        {
            b.Handle.gameObject.SetActive(false);
        }
		TranditionalLine l = (TranditionalLine)(mOpElements[1]);

		// AnimationEffect
		if (rank == BeatResultRank.Miss)
		{
			if (Ani != null)
            {
            Ani.PlayEndFailure(b.transform.position);
            Ani.PlayEndFailure(l.EndPosition.position);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.PlayEndFailure(b.transform.position);
                Ani_HB.PlayEndFailure(l.EndPosition.position);
            }
		}
		else
		{
			if (Ani != null)
            {
			Ani.PlayEndSuccess(b.transform.position);
			Ani.PlayEndSuccess(l.EndPosition.position);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.PlayEndSuccess(b.transform.position);
                Ani_HB.PlayEndSuccess(l.EndPosition.position);
            }
		}
	}
	
	
	
	public override void OnElementPress(TranditionalElement e, bool bPress)
	{
		if (bPress)
		{
			// The gesture starts only when the press lands on element 0 and that element is a
			// ball.
			if (mElemStep == -1 && e == mOpElements[0] && e.Type == TranditionalElement.ElemType.Ball)
			{
				mElemStep = 0;
			}
		}
		else
		{
			// Releasing after reaching the last element is kept; releasing at any earlier step
			// fails.
			if ( mElemStep >= 0 &&
				mElemStep != mOpElements.Count - 1)
			{
				OpFailure();
			}
		}
	}
	
	
	public override void OnElementDrag()
	{
		// Drags count only while the gesture is started and unfinished.
		if ( mElemStep >= 0 &&
			mElemStep < mOpElements.Count - 1 )
        {
            GameObject target = UICamera.currentTouch.current;
            if (target != null)
            {
                // 线条和球可以随意拖动, 以操作节点为单位
                if (target.name == "LineBody" || target.name == "Ball")
                {
                    Vector3 vec = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
                    vec = UICamera.currentCamera.ScreenToWorldPoint(vec);
                    return;
                }
                else if (target.name == "LineEndPoint")
                {
                    // The end point's parent carries the element, so its ElementIndex gives the
                    // step reached.
                    TranditionalElement elem = target.transform.parent.GetComponent<TranditionalElement>();
                    if (elem != null)
                    {
                        if (mElemStep < elem.ElementIndex)
                        {
                            for (int n = mElemStep + 1; n <= elem.ElementIndex; ++n)
                            {
                                TranditionalLine line = mOpElements[n] as TranditionalLine;
                                if (line != null)
                                {
                                    line.Accomplish();
                                }
                            }
                            mElemStep = elem.ElementIndex;
                        }
                        
                        
                        // Reaching the last index completes the gesture, so the guide hides and
                        // the step-over animation plays once.
                        if (mElemStep == mOpElements.Count - 1)
                        {
                            if (HasGuide)
                            {
                                TranditionalBall b = (TranditionalBall)(mOpElements[0]);
                                b.Handle.gameObject.SetActive(false);
                            }
                            
                            if (Ani != null)
                            {
                                Ani.OpStepOver(OpStep);
                            }
                            else if (Ani_HB != null)
                            {
                                Ani_HB.OpStepOver(OpStep);
                            }
                            
                        }
                        return;
                    }
                }
            }

			// Reached for no touch target, any other object, or an end point without an element.
			OpFailure();
		}
	}
	
	
	public void AddElement(TranditionalElement elem)
	{
		// The index equals the list position, which the drag logic compares against mElemStep.
		elem.ElementIndex = mOpElements.Count;
		elem.ElementOp = this;
		mOpElements.Add(elem);
	}
}
