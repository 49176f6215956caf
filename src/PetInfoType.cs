/// <summary>
/// Whose pet the information panel shows.
/// </summary>
public enum PetInfoType
{
	FromMyPet,
	FromFriendPet,
}
