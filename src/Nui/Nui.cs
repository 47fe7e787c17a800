public static class Nui {

	public enum Alignment { Centered, FlushLeft }

	public enum HorizontalAnchor { Left, Centre, Right }

	public enum Orientation { Horizontal, Vertical }

	/// <summary>
	/// A margin added to every side of a touch rectangle; a negative one shrinks it.
	/// </summary>
	public class TouchOffset {
		public float margin;

		public TouchOffset(float margin) {
			this.margin = margin;
		}
	}
}
