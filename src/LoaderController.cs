/// <summary>
/// Loading indicator shown over the screens while something loads.
/// </summary>
public class LoaderController : BaseMonoBehaviour {
}
