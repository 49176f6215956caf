using UnityEngine;
using LoveDance.Client.Logic;

/// <summary>
/// On the amusement scene's object: plays what AmusementData asks of a role on a device (DoBehaviour,
/// DoState, StopBehaviour) on its style, and tells the scene when the main player starts or stops
/// using one (PrepareUseAmusementItem, FinishUseAmusementItem).
/// </summary>
public class SceneBehaviourHandler : MonoBehaviour
{
	void DoBehaviour(SceneBehaviourParam param)
	{
		SceneItemBehaviour behaviour = param.m_SceneItem.SceneBehaviour;
		if (behaviour == null)
		{
			return;
		}
		AmuseAniEventParam aniParam = new AmuseAniEventParam();
		aniParam.m_AniName = behaviour.GetBehaviourAniName(param.m_PartnerType);
		aniParam.m_Duration = param.m_Duration;
		aniParam.m_WrapMode = WrapMode.Loop;
		param.m_Player.SendMessage("PlayBehaviourAnimation", aniParam, SendMessageOptions.DontRequireReceiver);
		if (param.m_Player == CommonLogicData.MainPlayer)
		{
			SendMessage("PrepareUseAmusementItem", behaviour.UIType, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The state's animation plays once; m_OnFinish is called when it ends.
	/// </summary>
	void DoState(SceneBehaviourParam param)
	{
		AmuseAniEventParam aniParam = new AmuseAniEventParam();
		if (param.m_SceneItem.SceneBehaviour != null)
		{
			aniParam.m_AniName = param.m_SceneItem.SceneBehaviour.GetStateAniName(param.m_ActionState);
		}
		aniParam.m_Duration = param.m_Duration;
		aniParam.m_WrapMode = WrapMode.Once;
		aniParam.m_Finish = param.m_OnFinish;
		aniParam.m_FinishData = param.m_FinishData;
		param.m_Player.SendMessage("PlayStateAnimation", aniParam, SendMessageOptions.DontRequireReceiver);
	}

	void StopBehaviour(SceneBehaviourParam param)
	{
		param.m_Player.SendMessage("StopStateAnimation", SendMessageOptions.DontRequireReceiver);
		param.m_Player.SendMessage("StopBehaviourAnimation", SendMessageOptions.DontRequireReceiver);
		if (param.m_Player == CommonLogicData.MainPlayer)
		{
			SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
		}
	}
}
