using UnityEngine;

/// <summary>
/// The box to rename a pet, filled with its name.
/// </summary>
public class Pet_InfomationChangeName : MonoBehaviour
{
	[SerializeField]
	private UIInput m_InputName;

	private uint m_nPetID = 0;

	public uint PetID
	{
		get { return m_nPetID; }
	}

	public void InitChangeName(uint petID, string petName)
	{
		m_nPetID = petID;
		m_InputName.text = petName;
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
