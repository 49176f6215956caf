using LoveDance.Client.Logic;

/// <summary>
/// The effect a pet wears for its upgrade m_nUpgrade.
/// </summary>
public class EffectElemPetUpgrade : EffectBase
{
	public int m_nUpgrade = 0;
}
