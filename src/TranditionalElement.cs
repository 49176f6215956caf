/*
 * Base for beat elements, either balls or lines, holding the element's index within its operator
 * and the operator that receives its input. Begin activates the object, and End clears the index
 * and the operator link before deactivating it. Subclasses override the type, the lifecycle calls
 * and the completion check.
 */
using UnityEngine;

public class TranditionalElement : MonoBehaviour 
{
	public enum ElemType
	{
		Ball,
		Line
	}

	int mElemIndex;
	TranditionalOperator mElemOp;
	
	
	public virtual ElemType Type
	{
		// Unless a subclass overrides it, this returns the enum default, Ball.
		get;private set;
	}
	
	
	public int ElementIndex
	{
		get{ return mElemIndex; }
		set{ mElemIndex = value; }
	}
	
	
	public TranditionalOperator ElementOp
	{
		get{ return mElemOp; }
		set{ mElemOp = value; }
	}
	
	
	void Awake()
	{
		// Subclasses hook initialization through the virtual OnAwake instead of hiding Awake.
		OnAwake();
	}
	
	
	public virtual void OnAwake()
	{
	}
	
	
    public virtual void Begin()
    {
        gameObject.SetActive(true);
    }
	
	
	public virtual void End(BeatResultRank rank)
	{
		mElemIndex = 0;
		mElemOp = null;
        
        gameObject.SetActive(false);
	}
    
    
    /// <summary>
    /// 准备播放ball的时候
    /// </summary>
    public virtual void Enable()
    {
        
    }


    public virtual bool IsComplete
    {
        get { return false; }
    }


    public virtual void Reset()
    {
    }
}
