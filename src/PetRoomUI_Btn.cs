/*
 * Drives a 3D button: its state picks one of three texture offsets on the button's material, and
 * its single animation clip can be played forward or in reverse.
 */
using UnityEngine;
using LoveDance.Client.Logic;

public class PetRoomUI_Btn : MonoBehaviour 
{
	public enum BtnState
	{
		OK = 0,
		No = 1,
		Disable = 2,
	}

	[SerializeField] private Animation m_animation;

	[SerializeField] private MeshRenderer m_BtnMeshRender;
	
	/// <summary>
	/// Indexed by the BtnState value, so entries 0, 1 and 2 hold the offsets for OK, No and
	/// Disable.
	/// </summary>
	[SerializeField] private Vector2[] m_uvOffset =  new Vector2[3];


	public float AnimationLength { get { if (m_animation == null) { return 0; } return m_animation.clip.length;}}

	void Awake()
	{
		SetState(BtnState.Disable);
	}

	/// <summary>
	/// Reverse play starts at the clip's end and runs at speed -1.
	/// </summary>
	public void PlayAniDirection(bool isNormal)
	{
		if (m_animation == null) { Debug.LogError("No Animation"); return; }
		m_animation.Stop();
		
		string animationName = m_animation.clip.name;
		if (isNormal) 
		{
			m_animation[animationName].time = 0;
			m_animation[animationName].speed = 1;
		}
		else
		{
			m_animation[animationName].time = AnimationLength;
			m_animation[animationName].speed = -1;
		}
		m_animation.Play();
	}
	public void SetState(BtnState btnState)
	{
		if (m_BtnMeshRender == null) { Debug.LogError("[Error] No Render"); return; }
		if (m_BtnMeshRender.material == null) { Debug.LogError("[Error] No Material"); return; }

		m_BtnMeshRender.material.SetTextureOffset("_MainTex", m_uvOffset[(int)btnState]);
	}
}
