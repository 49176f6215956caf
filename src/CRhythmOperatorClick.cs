/*
 * A one-finger ball whose result is sent as soon as the Down binds it, ranked by the Down's
 * offset.
 */
using LoveDance.Client.Common;


public class CRhythmOperatorClick : CRhythmOperator
{
	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="ball">需要参考的球节拍对象</param>
	public CRhythmOperatorClick(RhythmBall ball)
		: base(ball)
	{
		
	}

	//重载该函数已处理节奏点操作
	protected override void _InitCustom()
	{
		m_bSendResultAtBeatDown = true;
	}
}
