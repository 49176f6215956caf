namespace LoveDance.Client.Logic
{
	/// <summary>
	/// The state a role's use of an amusement device is in: using it, making a time egg there, or
	/// opening one.
	/// </summary>
	public enum AmuseActionState
	{
		Normal,
		Create,
		Open,
	}

	/// <summary>
	/// The controls an amusement device calls for while used: those of riding it, or none while a
	/// one-shot animation plays.
	/// </summary>
	public enum BehaviourUIType
	{
		OnDeviceUI,
		OneShotAniUI,
	}

	/// <summary>
	/// A role's use of an amusement device, as sent to the scene's DoState/StopBehaviour: who, which
	/// device, its partner relation (AmusePartnerType), how long it has run, its state, and what to
	/// call (with m_FinishData) when the state's animation ends.
	/// </summary>
	public class SceneBehaviourParam
	{
		public delegate void OnFinished(object finishData);

		public PlayerBase m_Player = null;
		public SceneItem m_SceneItem = null;
		public byte m_PartnerType = 0;
		public float m_Duration = 0f;
		public AmuseActionState m_ActionState = AmuseActionState.Normal;
		public OnFinished m_OnFinish = null;
		public object m_FinishData = null;
	}
}
