/*
 * Tags a drum ball object with its serialized ball type, a key-ball flag defaulting to false, and
 * a settable round index.
 */
using UnityEngine;

public class TaiguDrumBall : MonoBehaviour
{
	[SerializeField]
	TaiguBallType m_BallType;
	
	bool		  mKeyBall = false;
	public bool IsKeyBall
	{
		get { return mKeyBall; }
		set { mKeyBall = value; }
	}

	int			  mRoundIndex;
	public int RoundIndex
	{
		get { return mRoundIndex; }
		set { mRoundIndex = value; }
	}

	public TaiguBallType BallType
	{
		get { return m_BallType; }
	}
}
