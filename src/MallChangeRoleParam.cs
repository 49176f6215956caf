using LoveDance.Client.Common;

/// <summary>
/// The sex the mall's model changes to, and the category shown after.
/// </summary>
public class MallChangeRoleParam
{
	public Sex_Type m_SexType;
	public MallUICategory m_Category;

	public MallChangeRoleParam(Sex_Type sexType, MallUICategory category)
	{
		m_SexType = sexType;
		m_Category = category;
	}
}
