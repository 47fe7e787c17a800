using UnityEngine;

/// <summary>
/// A thumb that a finger drags along the slider's axis, up to length/2 either side of the
/// slider's position. currentValue runs from 0 at one end to 1 at the other.
/// </summary>
public class NuiSlider : NuiControl {

	public Color downColour = Color.white;
	public Nui.TouchOffset touchOffset = new Nui.TouchOffset(0);
	public event System.Action<NuiSlider> onValueChanged;
	Nui.Orientation orientation;
	float length;
	float thumb;
	float grab;
	bool down;

	public static NuiSlider Create(string name, NuiControlRenderer r, Vector2 localPosition, Nui.Orientation orientation, float length, string up, string down, float depth) {
		NuiSlider s = Make<NuiSlider>(name, r, localPosition, depth);
		s.orientation = orientation;
		s.length = length;
		s.SetTextures(up, down);
		return s;
	}

	/// <summary>
	/// Setting it moves the thumb without firing onValueChanged.
	/// </summary>
	public float currentValue {
		get { return (thumb + length / 2) / length; }
		set { thumb = value * length - length / 2; }
	}

	float Along(Vector2 v) {
		return orientation == Nui.Orientation.Horizontal ? v.x : v.y;
	}

	protected override int current { get { return down ? 1 : 0; } }

	protected override Color drawColour { get { return down ? downColour : colour; } }

	protected override Vector2 at {
		get { return position + (orientation == Nui.Orientation.Horizontal ? new Vector2(thumb, 0) : new Vector2(0, thumb)); }
	}

	protected override bool Takes(Vector2 p) {
		return usable && Hit(p, touchOffset);
	}

	protected override void Follow(CustomTouch t, Vector2 p) {
		float along = Along(p - position);
		if (t.phase == TouchPhase.Began) {
			down = true;
			grab = thumb - along;
			return;
		}
		if (usable && t.phase != TouchPhase.Canceled) {
			float v = Mathf.Clamp(along + grab, -length / 2, length / 2);
			if (v != thumb) {
				thumb = v;
				if (onValueChanged != null) onValueChanged(this);
			}
			if (t.phase != TouchPhase.Ended) return;
		}
		down = false;
		finger = -1;
	}
}
