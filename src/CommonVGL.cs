/// <summary>
/// Adds nothing to VGLSystem, so every base-class default applies unchanged.
/// </summary>
public class CommonVGL : VGLSystem
{
}
