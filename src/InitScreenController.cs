/// <summary>
/// Screen shown while the game checks the connection and loads the player's data.
/// </summary>
public class InitScreenController : BaseMonoBehaviour {
}
