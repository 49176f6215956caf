using UnityEngine;

/// <summary>
/// A tab of the pet mall: a click chooses its view (m_Tab); the chosen tab is checked and glows.
/// </summary>
public class PetMallTabItem : MonoBehaviour
{
	[SerializeField]
	private PetMallUI_Control m_Control;

	[SerializeField]
	private PetMallUI_Control.TabEnum m_Tab;

	[SerializeField]
	private UICheckbox m_Checkbox;

	[SerializeField]
	private GameObject m_Effect;

	public void EnableEffect(bool enable)
	{
		m_Effect.SetActive(enable);
	}

	public void ActiveCurrentTab()
	{
		m_Checkbox.isChecked = true;
	}

	void OnClick()
	{
		m_Control.ChangeTabItem(m_Tab);
	}
}
