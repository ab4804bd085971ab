/// <summary>
/// Camera modes; the settings button switches only between FirstPerson and ThirdPerson.
/// </summary>
public enum CameraMode
{
    FirstPerson,
    ThirdPerson,
    Setup,
    Static
}
