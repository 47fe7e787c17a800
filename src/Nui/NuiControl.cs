/*
 * Keeps screen controls in a tree. Each control made through Make joins a static list in creation
 * order, and setting parent keeps the child lists and the GameObject transforms in step. Position
 * and rotation are worked out on every read by walking up the parents. Draw turns a control into
 * Drawn records, and UpdateTouches reads the drawn list back to front. It gives a newly begun
 * touch to the front-most control that takes it, and that control then holds the finger until it
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the Nui controls, one per GameObject. A child's localPosition is measured from its
/// parent's position and turns with the parent; scale, colour and the flags are the control's own.
/// Depth is absolute: a lower depth is nearer, so it is drawn later and touched first.
/// </summary>
public abstract class NuiControl : MonoBehaviour {

	static List<NuiControl> all = new List<NuiControl>();

	public Vector2 localPosition;
	public float localRotation;
	public Vector2 scale = new Vector2(1, 1);
	public Color colour = Color.white;
	public Nui.HorizontalAnchor horizontalAnchor = Nui.HorizontalAnchor.Centre;
	public bool hidden;
	public bool disabled;
	public bool locked;
	public float depth;
	public NuiControlRenderer controlRenderer;
	protected string[] textures;
	protected TextureAtlas.SubTexture[] frames;
	/// <summary>
	/// -1 means no finger is held; otherwise this is the fingerId of the held touch.
	/// </summary>
	protected int finger = -1;
	CustomTouch touch;
	NuiControl _parent;
	List<NuiControl> children = new List<NuiControl>();

	/// <summary>
	/// The renderer may be null, as it is for containers. A control made any other way is not in
	/// all, so it is missing from TreeOrder and from the touch search.
	/// </summary>
	protected static T Make<T>(string name, NuiControlRenderer r, Vector2 localPosition, float depth) where T : NuiControl {
		T c = new GameObject(name).AddComponent<T>();
		c.controlRenderer = r;
		c.localPosition = localPosition;
		c.depth = depth;
		all.Add(c);
		return c;
	}

	protected void OnDestroy() {
		all.Remove(this);
		if (_parent != null) _parent.children.Remove(this);
	}

	public NuiControl parent {
		get { return _parent; }
		// The control is detached first, so assigning the same parent again removes and re-adds it
		// without leaving a duplicate entry; null makes the control a root.
		set {
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
			transform.parent = value == null ? null : value.transform;
		}
	}

	/// <summary>
	/// Each setter sets the flag on the whole subtree, while the plain fields affect only this
	/// control.
	/// </summary>
	public bool hiddenRecursive { set { hidden = value; foreach (NuiControl c in children) c.hiddenRecursive = value; } }
	public bool disabledRecursive { set { disabled = value; foreach (NuiControl c in children) c.disabledRecursive = value; } }
	public bool lockedRecursive { set { locked = value; foreach (NuiControl c in children) c.lockedRecursive = value; } }

	public float localPositionX { get { return localPosition.x; } set { localPosition.x = value; } }
	public float localPositionY { get { return localPosition.y; } set { localPosition.y = value; } }

	float rotation { get { return _parent == null ? localRotation : _parent.rotation + localRotation; } }

	public Vector2 position {
		// A parent at (100,0) turned 90 degrees puts a child with local (10,0) at (100,10). The
		// setter undoes the turn, so setting (100,10) gives back local (10,0).
		get { return _parent == null ? localPosition : _parent.position + Turn(localPosition, _parent.rotation); }
		set { localPosition = _parent == null ? value : Turn(value - _parent.position, -_parent.rotation); }
	}

	static Vector2 Turn(Vector2 v, float degrees) {
		float c = Mathf.Cos(degrees * Mathf.PI / 180), s = Mathf.Sin(degrees * Mathf.PI / 180);
		return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
	}

	/// <summary>
	/// Every control in tree order: parentless ones in creation order, each followed by its children.
	/// </summary>
	public static List<NuiControl> TreeOrder() {
		List<NuiControl> list = new List<NuiControl>();
		foreach (NuiControl c in all) if (c._parent == null) c.AddTree(list);
		return list;
	}

	void AddTree(List<NuiControl> list) {
		list.Add(this);
		foreach (NuiControl c in children) c.AddTree(list);
	}

	protected void SetTextures(params string[] names) {
		// The names are cloned, so later edits to the caller's array change nothing here. A null
		// name leaves a null frame, which frameSize reports as zero size. This needs a renderer
		// that has a texture atlas.
		textures = (string[])names.Clone();
		frames = new TextureAtlas.SubTexture[names.Length];
		for (int i = 0; i < names.Length; i++)
			if (names[i] != null) frames[i] = controlRenderer.textureAtlas.GetSubTexture(names[i]);
	}

	protected virtual int current { get { return 0; } }
	protected virtual Color drawColour { get { return colour; } }
	protected virtual Vector2 at { get { return position; } }

	protected virtual Vector2 frameSize {
		get {
			TextureAtlas.SubTexture f = frames[current];
			return f == null ? new Vector2(0, 0) : new Vector2(f.frame.width, f.frame.height);
		}
	}

	protected float Left(float x, float width) {
		if (horizontalAnchor == Nui.HorizontalAnchor.Left) return x;
		// With x 50 and width 20, Left gives 50, Right gives 30 and Centre gives 40.
		return horizontalAnchor == Nui.HorizontalAnchor.Right ? x - width : x - width / 2;
	}

	protected Rect Box() {
		Vector2 p = at, s = frameSize;
		// Abs keeps the size positive under a mirroring negative scale. The box is always centred
		// vertically on the point.
		float w = Mathf.Abs(s.x * scale.x), h = Mathf.Abs(s.y * scale.y);
		return new Rect(Left(p.x, w), p.y - h / 2, w, h);
	}

	protected bool Hit(Vector2 p, Nui.TouchOffset offset) {
		Rect r = Box();
		float m = offset.margin;
		return p.x >= r.x - m && p.x <= r.x + r.width + m && p.y >= r.y - m && p.y <= r.y + r.height + m;
	}

	protected bool usable { get { return !hidden && !disabled && !locked; } }

	public virtual void Draw(List<NuiControlRenderer.Drawn> list) {
		Add(list, null, textures[current], Box(), drawColour);
	}

	protected void Add(List<NuiControlRenderer.Drawn> list, string text, string texture, Rect rect, Color c) {
		NuiControlRenderer.Drawn d = new NuiControlRenderer.Drawn();
		// Drops the first three letters of the type name, so NuiButton reports as Button.
		d.kind = GetType().Name.Substring(3);
		d.name = name;
		d.text = text;
		d.texture = texture;
		d.rect = rect;
		d.colour = c;
		d.depth = depth;
		d.control = this;
		list.Add(d);
	}

	/// <summary>
	/// Only subclasses that override this can ever hold a finger.
	/// </summary>
	protected virtual bool Takes(Vector2 p) { return false; }

	protected virtual void Follow(CustomTouch t, Vector2 p) { }

	static Vector2 ToRoot(Vector2 p) {
		// Scales by half the ortho size: with orthoSize (640,960), the point (1,-0.5) becomes
		// (320,-240).
		return new Vector2(p.x * TouchBox.orthoSize.x / 2, p.y * TouchBox.orthoSize.y / 2);
	}

	/// <summary>
	/// Once a frame: a finger that begins on the front-most usable button or slider is held by it
	/// until it ends; a held finger that is gone without ending counts as cancelled.
	/// </summary>
	protected static void UpdateTouches() {
		// These are the controls already holding a finger. Each one is struck off when its finger
		// shows up, and the ones left over are cancelled below.
		List<NuiControl> holding = all.FindAll(c => c.finger >= 0);
		List<NuiControlRenderer.Drawn> screen = null;
		for (int i = 0; i < CustomInput.touchCount; i++) {
			CustomTouch t = CustomInput.GetTouch(i);
			NuiControl c = holding.Find(h => h.finger == t.fingerId);
			if (c != null) {
				holding.Remove(c);
				c.touch = t;
				c.Follow(t, ToRoot(t.position));
			}
			else if (t.phase == TouchPhase.Began) {
				// The drawn list is built at most once per call, and only when some touch begins
				// without a holder.
				if (screen == null) screen = NuiControlRenderer.Screen();
				// Walks from the front-most drawn entry backwards. A control already holding
				// another finger is skipped, and the first control that takes the point wins.
				for (int j = screen.Count - 1; j >= 0; j--) {
					c = (NuiControl)screen[j].control;
					if (c.finger < 0 && c.Takes(ToRoot(t.position))) {
						c.finger = t.fingerId;
						c.touch = t;
						c.Follow(t, ToRoot(t.position));
						break;
					}
				}
			}
		}
		foreach (NuiControl c in holding) {
			// The last stored touch is reused with its phase set to Canceled, so Follow still sees
			// its final position.
			c.touch.phase = TouchPhase.Canceled;
			c.Follow(c.touch, ToRoot(c.touch.position));
		}
	}
}
