/// <summary>
/// Used while no social gaming backend is in the game. Every call falls through to the
/// SocialGamingSystem defaults and returns false.
/// </summary>
public class DummySocialGaming : SocialGamingSystem
{
}
