using UnityEngine;

public class NuiPicture : NuiControl {

	Vector2? _size;

	public static NuiPicture Create(string name, NuiControlRenderer r, Vector2 localPosition, string texture, float depth) {
		NuiPicture p = Make<NuiPicture>(name, r, localPosition, depth);
		p.SetTextures(texture);
		return p;
	}

	/// <summary>
	/// Replaces the size of the texture, which a picture without one needs.
	/// </summary>
	public Vector2 size { set { _size = value; } }

	protected override Vector2 frameSize { get { return _size ?? base.frameSize; } }
}
