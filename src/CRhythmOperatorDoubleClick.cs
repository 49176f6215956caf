using LoveDance.Client.Common;


public class CRhythmOperatorDoubleClick : CRhythmOperator
{
	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="ball">需要参考的球节拍对象</param>
	public CRhythmOperatorDoubleClick(RhythmBall ball)
		: base(ball)
	{
		
	}

	//重载该函数已处理节奏点操作
	protected override void _InitBallInfo()
	{
		// Two slots are needed, so both fingers must land before the Down result is sent.
		_CreateBallInfoByCount(2);
	}

	//重载该函数已处理节奏点操作
	
	protected override void _InitScore()
	{
		// left to right {bad, good, cool, perfect}
		int[] arrScore = { 0, 300, 400, 600, 800 };
		_InitArrayListScore( arrScore );
	}

	//重载该函数已处理节奏点操作
	protected override void _InitCustom()
	{
		// The bonus is 15 instead of 10, and the result is sent once the second finger lands.
		m_nBonus = 15;
		m_bSendResultAtBeatDown = true;
	}
}
