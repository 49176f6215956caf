using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// Plays the pet style's Move clip while the pet's motor moves and its Stand clip when it stops.
/// </summary>
public class PetAnimationMoveCtrl : MonoBehaviour
{
	private bool m_bMoving = false;

	void Update()
	{
		Pet pet = GetComponent<Pet>();
		if (pet == null || pet.MovementMotor == null || pet.PetStyle == null)
		{
			return;
		}
		bool moving = pet.MovementMotor.IsMoving;
		if (moving != m_bMoving)
		{
			m_bMoving = moving;
			pet.PetStyle.PlayMoveAnimation(moving ? AniMoveState.Move : AniMoveState.Stand);
		}
	}
}
