using UnityEngine;

public class NuiMultiPicture : NuiPicture {

	int index;

	/// <summary>
	/// The list is copied, so the caller may reuse it.
	/// </summary>
	public static NuiMultiPicture Create(string name, NuiControlRenderer r, Vector2 localPosition, string[] textures, float depth) {
		NuiMultiPicture p = Make<NuiMultiPicture>(name, r, localPosition, depth);
		p.SetTextures(textures);
		return p;
	}

	/// <summary>
	/// Picks the texture shown; an index outside the list is ignored.
	/// </summary>
	public int textureIndex {
		get { return index; }
		set { if (value >= 0 && value < textures.Length) index = value; }
	}

	protected override int current { get { return index; } }
}
