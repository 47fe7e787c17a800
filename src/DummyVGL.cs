/// <summary>
/// VGLSystem whose checks and show calls always return false and whose Init does nothing, leaving
/// isInitialised false.
/// </summary>
public class DummyVGL : VGLSystem
{
	public override bool IsAdAvailable()
	{
		return false;
	}

	public override bool ShowAd( VGL.AdType adType )
	{
		return false;
	}

	protected override void Init( VGLManager.Settings settings, string userId, VGL.Gender gender, int? age )
	{
	}
}
