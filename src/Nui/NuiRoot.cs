using UnityEngine;

/// <summary>
/// The top of a control tree. It also runs the touches of every control, once a frame.
/// </summary>
public class NuiRoot : NuiContainer {

	public static NuiRoot Create(string name, Transform parent) {
		NuiRoot root = Make<NuiRoot>(name, null, new Vector2(0, 0), 0);
		root.transform.parent = parent;
		return root;
	}

	void LateUpdate() {
		UpdateTouches();
	}
}
