using UnityEngine;

/// <summary>
/// The bones of a pet skeleton that parts hang on, with each part's offset from its bone (set on
/// the bone prefab). The shoulder arrays hold left 1, left 2, right 1, right 2.
/// </summary>
public class PetBone : MonoBehaviour
{
	public Transform m_RootBone;
	public Transform m_BackBone;
	public Transform m_TailBone;
	public Transform m_LeftHandBone;
	public Transform m_RightHandBone;
	public Transform[] m_ShoulderBone = new Transform[4];
	public Transform m_LeftEarBone;
	public Transform m_RightEarBone;

	public Vector3 WingOffsetPos;
	public Vector3 WingOffsetRot;
	public Vector3 HipOffsetPos;
	public Vector3 HipOffsetRot;
	public Vector3 LeftHandOffsetPos;
	public Vector3 LeftHandOffsetRot;
	public Vector3 RightHandOffsetPos;
	public Vector3 RightHandOffsetRot;
	public Vector3[] ShoulderOffsetPos = new Vector3[4];
	public Vector3[] ShoulderOffsetRot = new Vector3[4];
	public Vector3 LeftEarOffsetPos;
	public Vector3 LeftEarOffsetRot;
	public Vector3 RightEarOffsetPos;
	public Vector3 RightEarOffsetRot;
}
