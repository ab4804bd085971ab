public enum CameraMode
{
    Setup,
    FirstPerson,
    ThirdPerson,
    Static
}
