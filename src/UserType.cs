/// <summary>
/// How the user is signed up: Unregistered (0, the default) or Facebook.
/// </summary>
public enum UserType
{
    Unregistered,
    Facebook
}
