/// <summary>
/// The groups of the lantern world that fade out when the page turns.
/// </summary>
public enum LanternTweenAlphaType
{
	PictureUI,
	PictureList,
	MainCoverUI,
	SectionUI,
	SectionList,
}
