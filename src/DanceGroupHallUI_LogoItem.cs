using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// A badge the create panel offers; its icon is "t_tuan_" and the badge id.
/// </summary>
public class DanceGroupHallUI_LogoItem : MonoBehaviour
{
	public ushort m_LogoId;

	[SerializeField]
	private UITexture m_Icon;

	public void SetLogo(ushort logoId)
	{
		m_LogoId = logoId;
		IconLoader.LoadTextureAsync("t_tuan_" + logoId, OnIconLoaded);
	}

	void OnIconLoaded(string iconName)
	{
		m_Icon.mainTexture = IconLoader.GetTexture(iconName);
	}
}
