/// <summary>
/// A friend's details as the friend list gives them.
/// </summary>
public class FriendListDetailModel
{
}
