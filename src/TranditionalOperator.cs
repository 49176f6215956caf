/*
 * Abstract base for the input logic of one beat round. It holds the shared animation and sound
 * handlers in two variants, plain and heart-beat, the step number reported when a gesture
 * completes, and the guide flag. Subclasses implement Enable, Prepare, Finish and press handling;
 * drag and per-frame updates do nothing unless overridden. The subclasses shown use Ani or Sound
 * first and fall back to the heart-beat variants only when those are null.
 */
using UnityEngine;



public abstract class TranditionalOperator
{
    CHeartBeatTraAni mAni_HB;
    CHeartBeatSound mSound_HB;
    CTranditionalAnimation mAni;
	CTranditionalSound mSound;
	int mOpStep;
    bool m_HasGuide;
	
	
	public CHeartBeatTraAni Ani_HB
	{
		get{ return mAni_HB; }
		set{ mAni_HB = value; }
	}
	
	public CHeartBeatSound Sound_HB
	{
		get{ return mSound_HB; }
		set{ mSound_HB = value; }
	}

    public CTranditionalAnimation Ani
    {
        get { return mAni; }
        set { mAni = value; }
    }
	
	public CTranditionalSound Sound
	{
		get{ return mSound; }
		set{ mSound = value; }
	}
	
	
	/// <summary>
	/// Passed to OpStepOver when a gesture completes.
	/// </summary>
	public int OpStep
	{
		get{ return mOpStep; }
		set{ mOpStep = value; }
	}
    
    public bool HasGuide
    {
        get { return m_HasGuide; }
        set { m_HasGuide = value; }
    }
	
	
	public abstract void Enable();
	public abstract void Prepare();
	public abstract void Finish(BeatResultRank rank);
	public abstract void OnElementPress(TranditionalElement e, bool bPress);
	
	public virtual void OnElementDrag()
	{
	}
	
    public virtual void OnUpdate()
    {
    }
}
