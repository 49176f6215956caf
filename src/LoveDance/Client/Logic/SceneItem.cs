using UnityEngine;

namespace LoveDance.Client.Logic
{
	/// <summary>
	/// Whom a device may be used with (SceneItem.InviteType): anyone, the same sex, the other sex, or
	/// no one.
	/// </summary>
	public enum Invite_Type
	{
		Common,
		Equal,
		Opposite,
		Other,
	}

	/// <summary>
	/// Devices of the amusement park that do more than play (SceneItem.DeviceID).
	/// </summary>
	public enum DeviceIDType
	{
		None = 0,
		TimeEgg = 1,
	}

	/// <summary>
	/// The behaviours of the devices (SceneItemBehaviour.BehaviourID).
	/// </summary>
	public static class BehaviourID
	{
		public const int PlayerExpressLoveOnDevice = 1;
	}

	/// <summary>
	/// What a device does to the roles who use it: the controls it calls for, the animation of riding
	/// it (alone, or with a lover), and those of making and opening a time egg there.
	/// </summary>
	public class SceneItemBehaviour : MonoBehaviour
	{
		[SerializeField]
		private int m_BehaviourID = 0;
		[SerializeField]
		private BehaviourUIType m_UIType = BehaviourUIType.OnDeviceUI;
		[SerializeField]
		private string m_BehaviourAniName = string.Empty;
		[SerializeField]
		private string m_LoverBehaviourAniName = string.Empty;
		[SerializeField]
		private string m_CreateAniName = string.Empty;
		[SerializeField]
		private string m_OpenAniName = string.Empty;

		public int BehaviourID
		{
			get { return m_BehaviourID; }
		}

		public BehaviourUIType UIType
		{
			get { return m_UIType; }
		}

		/// <summary>
		/// The lover's animation when the partner is the role's lover and the device has one.
		/// </summary>
		public string GetBehaviourAniName(byte partnerType)
		{
			if (partnerType == (byte)AmusePartnerType.Lover && !string.IsNullOrEmpty(m_LoverBehaviourAniName))
			{
				return m_LoverBehaviourAniName;
			}
			return m_BehaviourAniName;
		}

		/// <summary>
		/// The animation of a state; Normal has none (the riding animation goes on).
		/// </summary>
		public string GetStateAniName(AmuseActionState state)
		{
			if (state == AmuseActionState.Create)
			{
				return m_CreateAniName;
			}
			if (state == AmuseActionState.Open)
			{
				return m_OpenAniName;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// A device of the amusement park, known by its index in the scene: roles walk within Distance of
	/// Center to use it; with whom is its InviteType (Invite_Type).
	/// </summary>
	public class SceneItem : MonoBehaviour
	{
		[SerializeField]
		private int m_ItemIndex = 0;
		[SerializeField]
		private int m_DeviceID = 0;
		[SerializeField]
		private int m_InviteType = 0;
		[SerializeField]
		private Transform m_Center;
		[SerializeField]
		private float m_Distance = 1f;
		[SerializeField]
		private SceneItemBehaviour m_SceneBehaviour;

		public int ItemIndex
		{
			get { return m_ItemIndex; }
		}

		public int DeviceID
		{
			get { return m_DeviceID; }
		}

		public int InviteType
		{
			get { return m_InviteType; }
			set { m_InviteType = value; }
		}

		public Transform Center
		{
			get { return m_Center; }
		}

		public float Distance
		{
			get { return m_Distance; }
		}

		public SceneItemBehaviour SceneBehaviour
		{
			get { return m_SceneBehaviour; }
		}
	}
}
