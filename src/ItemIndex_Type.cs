/// <summary>
/// The device a role of the amusement park is on (AmusementData.m_MeItemIndex); 0: none, it wanders.
/// </summary>
public enum ItemIndex_Type
{
	Wander = 0,
}
