/*
 * Handles a single-ball round. Setting OpElement binds the ball to this operator at index 0,
 * Prepare activates it, and Enable starts it and, with a guide, shows an animated pointer at a
 * fixed offset. Each press plays a hit sound. Once the ball's FSM reports completion, the guide
 * hides and the step-over animation fires. Finish hides the guide, ends the ball and plays success
 * or failure effects at its position according to whether the rank is Miss. The element is cast to
 * TranditionalBall throughout, so it has to be a ball.
 */
using UnityEngine;


using LoveDance.Client.Common;

public class TranditionalSingleOp : TranditionalOperator
{
	TranditionalElement mOpElem;
	
	
	public TranditionalElement OpElement
	{
		get{ return mOpElem; }
		set
		{
			mOpElem = value;
            // Null is accepted and just clears the binding.
            if (mOpElem != null)
            {
			    mOpElem.ElementIndex = 0;
			    mOpElem.ElementOp = this;
            }
		}
	}
    private Vector3 ballHandleLocalPosition = new Vector3(90f, -80f, -4f);
	
	public override void Enable()
	{
		mOpElem.Enable();

        TranditionalBall ball = (TranditionalBall)(mOpElem);
        if (HasGuide)
        {
            ball.Handle.transform.localPosition = this.ballHandleLocalPosition;
            ball.Handle.gameObject.SetActive(true);
            UISpriteAnimation ani = ball.Handle.GetComponent<UISpriteAnimation>();
            // Unlike the chained guide, this pointer plays its own sprite animation in place.
            ani.enabled = true;
            // Puts the pointer's parent back at its origin, undoing any earlier movement.
            ball.Handle.transform.parent.localPosition = Vector3.zero;
        }
        
	}

	
	public override void Prepare()
	{
		// EnableBall
        mOpElem.Begin();
	}
	
	
	public override void Finish(BeatResultRank rank)
	{
        TranditionalBall ball = (mOpElem as TranditionalBall);
        if (HasGuide)
        {
            ball.Handle.gameObject.SetActive(false);
        }
            
		// End clears the ball's ElementOp and deactivates it; its position is still read for the
		// effects below.
		mOpElem.End(rank);
		
		// AnimationEffect
		if (rank == BeatResultRank.Miss)
		{
            if (Ani != null)
            {
                Ani.PlayEndFailure(ball.transform.position);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.PlayEndFailure(ball.transform.position);
            }
		}
		else
		{
            if (Ani != null)
            {
                Ani.PlayEndSuccess(ball.transform.position);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.PlayEndSuccess(ball.transform.position);
            }
		}
	}
	
	
	public override void OnElementPress(TranditionalElement e, bool bPress)
	{
		if (bPress)
		{
            TranditionalBall ball = (e as TranditionalBall);
            // The hit sound plays on every press, whether or not the ball is complete.
            if (Sound != null)
            {
            Sound.OnBallHit();
            }
            else if (Sound_HB != null)
            {
                Sound_HB.OnBallHit();
            }
            
			// The ball sends OnPress to its FSM before forwarding the press, so this check sees
			// the FSM's response to the current tap.
			if (ball.IsComplete)
			{
                if (HasGuide)
                {
                    ball.Handle.gameObject.SetActive(false);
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
		}
	}
}
