/// <summary>
/// Host chooses Test when the program is started with the argument 'test'.
/// </summary>
public enum LaunchMode
{
    Normal,
    Test
}
