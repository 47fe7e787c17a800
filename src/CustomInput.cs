using UnityEngine;

/// <summary>
/// Custom input handler which filters for touch events only
/// // HACK: As of Unity 4.3, forcing the input to be simulated with Edit->Project Settings->Input->AlwaysUseEmulation, will break the Input.touches array
/// https://fogbugz.unity3d.com/default.asp#725019_57bnt9f0f260mt3a
/// For now, I am using a CustomInput class, that only listens for mouse or touch, and not both simultaneously, since this is wrong
/// </summary>
[AddComponentMenu("Shared/Custom Input")]
public class CustomInput : MonoBehaviour
{
	/// <summary>
	/// Static, so every reader sees the last converted frame. It is null when no finger is down.
	/// </summary>
	protected static CustomTouch[] m_Touches = null;	
	
	protected CustomTouch ConvertTouch(Touch src)
	{
		CustomTouch dst = new CustomTouch();
		dst.fingerId = src.fingerId;
		dst.deltaTime = src.deltaTime;
		dst.tapCount = src.tapCount;
		dst.phase = src.phase;
		dst.position = ConvertPosition(src.position);
		// The previous pixel position is converted too, so the delta scales like position. On a
		// 1000 pixel wide screen, a 100 pixel move gives 0.2.
		dst.deltaPosition = dst.position - ConvertPosition(src.position - src.deltaPosition);
		return dst;
	}

	/// <summary>
	/// Converts the position in Unity screen coordinates into the custom -1/1 center coordinate space
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="position">Position.</param>
	protected static Vector2 ConvertPosition(Vector2 position)
	{
		// On an 800x600 screen, pixel (400,300) maps to (0,0), (800,600) to (1,1) and (0,0) to
		// (-1,-1). Screen y grows upwards, so positive y is above centre.
		Vector2 result = position;
		// Make the range 0->1.0
		result.x /= Screen.width;
		result.y /= Screen.height;
		
		// Make the range -0.5 -> 0.5
		result.x -= 0.5f;
		result.y -= 0.5f;
		
		// Make the range -1.0 -> 1.0
		result.x *= 2.0f;
		result.y *= 2.0f;
		return result;
	}
	
	public static CustomTouch[] touches {
		get {
			return m_Touches;
		}
	}

	public static int touchCount {
		get {
			return m_Touches != null ? m_Touches.Length : 0;
		}
	}
	
	/// <summary>
	/// Index must be below touchCount; with no touches the array is null.
	/// </summary>
	public static CustomTouch GetTouch(int index) {
		return m_Touches[index];
	}
		
	void Start()
	{
	}
	
	void Update()
	{
		if (Input.touchCount > 0)
		{
			// The array is reallocated only when the count changes, so a held reference is
			// refilled in place on later frames.
			if (m_Touches == null || m_Touches.Length != Input.touchCount) {
				m_Touches = new CustomTouch[Input.touchCount];
			}
				
			for (int i = 0 ; i < Input.touchCount; i++) {
				UnityEngine.Touch touch = Input.GetTouch(i);
				m_Touches[i] = ConvertTouch(touch);
			}
		}
		else {
			// Set to null rather than emptied, so check touchCount before reading touches.
			m_Touches = null;
		}
	}
}

/// <summary>
/// Wrapper around the Unity UI Touch object.
/// Converts the 0-1.0 pixel coordinate to a -1.0 to 1.0 centered coordinate system 
/// http://docs.unity3d.com/Documentation/ScriptReference/Touch.html
/// </summary>
public struct CustomTouch
{
	public int fingerId;
	public Vector2 position;
	public Vector2 deltaPosition;
	public float deltaTime;
	public int tapCount;
	public TouchPhase phase;
	
	/// <summary>
	/// A stationary touch in the Began phase, with pos already in the centred space.
	/// </summary>
	public CustomTouch(Vector2 pos) {
		fingerId = 0;
		position = pos;
		deltaPosition = Vector2.zero;
		deltaTime = 0.0f;
		tapCount = 0;
		phase = TouchPhase.Began;
	}
	
	public override string ToString ()
	{
		return string.Format ("[CustomTouch] fingerId={0}, position={1}, deltaPosition={2}, deltaTime={3}, tapCount={4}, phase={5}", 
			fingerId, 
			position.ToString("F4"), 
			deltaPosition.ToString("F4"), 
			deltaTime.ToString("F2"),
			tapCount,
			phase);
	}
}
