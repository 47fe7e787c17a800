using UnityEngine;

/// <summary>
/// A button shows its up, down or locked texture and colour. A finger that begins on it makes it
/// down (onTouchActive); ending on it is a click (onTouchEnded); leaving it, being cancelled, or
/// the button becoming hidden, disabled or locked meanwhile aborts it (onTouchAborted).
/// </summary>
public class NuiButton : NuiControl {

	public Color upColour = Color.white;
	public Color downColour = Color.white;
	public Color lockedColour = Color.white;
	public Nui.TouchOffset upTouchOffset = new Nui.TouchOffset(0);
	public Nui.TouchOffset downTouchOffset;
	public event System.Action<NuiButton, CustomTouch> onTouchActive;
	public event System.Action<NuiButton, CustomTouch> onTouchEnded;
	public event System.Action<NuiButton, CustomTouch> onTouchAborted;
	bool down;

	public static NuiButton Create(string name, NuiControlRenderer r, Vector2 localPosition, string up, string down, float depth) {
		return Create(name, r, localPosition, new string[] { up, down, up }, depth);
	}

	public static NuiButton Create(string name, NuiControlRenderer r, Vector2 localPosition, string up, string down, string locked, float depth) {
		return Create(name, r, localPosition, new string[] { up, down, locked }, depth);
	}

	public static NuiButton Create(string name, NuiControlRenderer r, Vector2 localPosition, string[] textures, float depth) {
		NuiButton b = Make<NuiButton>(name, r, localPosition, depth);
		b.SetTextures(textures);
		return b;
	}

	protected override int current { get { return locked ? 2 : down ? 1 : 0; } }

	protected override Color drawColour { get { return locked ? lockedColour : down ? downColour : upColour; } }

	protected override bool Takes(Vector2 p) {
		return usable && Hit(p, upTouchOffset);
	}

	protected override void Follow(CustomTouch t, Vector2 p) {
		if (t.phase == TouchPhase.Began) {
			down = true;
			if (onTouchActive != null) onTouchActive(this, t);
			return;
		}
		bool inside = usable && Hit(p, downTouchOffset ?? upTouchOffset);
		if (inside && (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)) return;
		down = false;
		finger = -1;
		if (inside && t.phase == TouchPhase.Ended) {
			if (onTouchEnded != null) onTouchEnded(this, t);
		}
		else if (onTouchAborted != null) onTouchAborted(this, t);
	}
}
