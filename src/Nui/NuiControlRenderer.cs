using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds the atlas or font of the controls made with it and keeps what they would draw; it draws
/// no pixels. Renderers draw in the order they were added, each one's controls back to front:
/// depth descending, then tree order.
/// </summary>
public class NuiControlRenderer : MonoBehaviour {

	public Camera renderingCamera;
	public TextureAtlasAsset textureAtlasAsset;
	public FontSheetAsset fontSheetAsset;
	static List<NuiControlRenderer> renderers = new List<NuiControlRenderer>();

	public TextureAtlas textureAtlas { get { return textureAtlasAsset == null ? null : textureAtlasAsset.theTextureAtlas; } }

	public FontSheet fontSheet { get { return fontSheetAsset == null ? null : fontSheetAsset.theFontSheet; } }

	protected void Awake() {
		renderers.Add(this);
	}

	protected void OnDestroy() {
		renderers.Remove(this);
	}

	/// <summary>
	/// What a visible control draws: a texture (null for an untextured quad) or a line of text, in
	/// root space (centre origin, y up).
	/// </summary>
	public class Drawn {
		public string kind;
		public string name;
		public string text;
		public string texture;
		public Rect rect;
		public Color colour;
		public float depth;
		public MonoBehaviour control;
	}

	/// <summary>
	/// Everything every renderer draws on the screen, back to front: the front-most is last. What
	/// lies wholly outside the visible area (TouchBox.orthoSize, centred on the origin) is left out.
	/// </summary>
	public static List<Drawn> Screen() {
		List<NuiControl> tree = NuiControl.TreeOrder();
		Vector2 half = TouchBox.orthoSize / 2;
		List<Drawn> screen = new List<Drawn>();
		foreach (NuiControlRenderer r in renderers) {
			List<Drawn> mine = new List<Drawn>();
			foreach (NuiControl c in tree)
				if (c.controlRenderer == r && !c.hidden) c.Draw(mine);
			screen.AddRange(mine.Where(d => d.rect.x < half.x && d.rect.x + d.rect.width > -half.x
				&& d.rect.y < half.y && d.rect.y + d.rect.height > -half.y).OrderByDescending(d => d.depth));
		}
		return screen;
	}
}
