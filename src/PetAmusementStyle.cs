using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// The pet in the amusement park: idles as in the world and walks after the target the scene
/// gives its MovementMotor.
/// </summary>
public class PetAmusementStyle : PetWorldStyle
{
	public override PlayerStyleType StyleType
	{
		get { return PlayerStyleType.Amusement; }
	}

	public override bool CanMove
	{
		get { return true; }
	}

	public override void AddMovingScript()
	{
		base.AddMovingScript();
		if (OwnerPet != null)
		{
			OwnerPet.MovementMotor = OwnerPet.gameObject.AddComponent<PetMovementMotor>();
			OwnerPet.gameObject.AddComponent<PetAnimationMoveCtrl>();
		}
	}

	public override void RemoveMovingScript()
	{
		base.RemoveMovingScript();
		if (OwnerPet != null)
		{
			Object.Destroy(OwnerPet.gameObject.GetComponent<PetAnimationMoveCtrl>());
			Object.Destroy(OwnerPet.gameObject.GetComponent<PetMovementMotor>());
			OwnerPet.MovementMotor = null;
		}
	}
}
