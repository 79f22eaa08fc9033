/// <summary>
/// Scene names; the host registers and loads scenes by these exact names.
/// </summary>
public enum Scenes
{
    SplashScreen,
    PlayerSelection,
    GamePlay
}
