/*
 * Lucky-draw kinds with explicit values: None 0, Once 1, Tenth 10.
 */
namespace LoveDance.Client.Logic.LuckDraw
{
	#region Basic Data Define

	public enum LuckDrawType
	{
		None = 0,
		Once = 1,
		Tenth = 10
	}

	#endregion
}
