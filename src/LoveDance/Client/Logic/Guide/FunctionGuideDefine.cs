namespace LoveDance.Client.Logic.Guide
{
	/// <summary>
	/// 功能引导显示方式
	/// </summary>
	public enum FunctionGuideShowType
	{
		/// <summary>
		/// Values 0 to 3 are explicit.
		/// </summary>
		Dialog = 0,				//对话框
		DialogWithArrow = 1,	//对话框加箭头
		DialogWithFinger = 2,	//对话框加手指
		DialogWithLongPress = 3,	//对话框加长按
	}

	/// <summary>
	/// 功能引导处理接口
	/// </summary>
	public interface IFunctionHandler
	{
		/// <summary>
		/// Implementers receive both callbacks, one when the guide resumes and one when it stops.
		/// </summary>
		void OnGuideContinue();

		void OnGuideStop();
	}
}
