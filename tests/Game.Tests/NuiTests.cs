/*
 * Builds a bare UI root with two renderers, one for sprites of a test atlas and one for text of a
 * test font sheet. Each test sends single touches through Host, one frame per phase, and reads
 * back the button events or the drawn controls. Dispose requires that no errors were logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class NuiTests : IDisposable {

	/// <summary>
	/// Draws sprites from the atlas set up in the constructor.
	/// </summary>
	NuiControlRenderer blend;
	/// <summary>
	/// Draws text with the font sheet set up in the constructor.
	/// </summary>
	NuiControlRenderer font;
	NuiRoot root;
	/// <summary>
	/// Log of button events as "name phase", in the order they happened.
	/// </summary>
	List<string> events = new List<string>();

	public NuiTests() {
		Host.Reset();
		TouchBox.orthoSize = new Vector2(640, 960);
		GameObject g = new GameObject("ui");
		g.AddComponent<CustomInput>();
		blend = g.AddComponent<NuiControlRenderer>();
		blend.textureAtlasAsset = Host.CreateAsset<TextureAtlasAsset>(a => {
			a.material = (Material)Resources.Load("font_main", typeof(Material));
			// Atlas rows are name, width and height: big.png is 200 by 100, small.png 100 by 50
			// and thumb.png 40 by 40.
			a.textAsset = new TextAsset("big.png\t200\t100\nsmall.png\t100\t50\nthumb.png\t40\t40\n");
		});
		font = g.AddComponent<NuiControlRenderer>();
		string letters = "";
		// Every printable ASCII code from 32 to 126 gets a glyph 50 wide and 100 high.
		for (int c = 32; c < 127; c++) letters += c + "\t50\t100\n";
		font.fontSheetAsset = Host.CreateAsset<FontSheetAsset>(a => {
			a.material = (Material)Resources.Load("font_main", typeof(Material));
			a.textAsset = new TextAsset(letters);
		});
		root = NuiRoot.Create("root", g.transform);
	}

	public void Dispose() {
		Assert.Empty(Host.errors);
		Host.Reset();
	}

	NuiButton Button(string name, Vector2 at, float depth) {
		NuiButton b = NuiButton.Create(name, blend, at, "big.png", "small.png", depth);
		b.parent = root;
		b.onTouchActive += delegate(NuiButton sender, CustomTouch touch) { events.Add(sender.name + " active"); };
		b.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) { events.Add(sender.name + " ended"); };
		b.onTouchAborted += delegate(NuiButton sender, CustomTouch touch) { events.Add(sender.name + " aborted"); };
		return b;
	}

	// Root space is the screen less (320, 480).
	static void Send(float x, float y, TouchPhase phase) {
		Touch t = new Touch();
		// Moves root coordinates into screen coordinates; Step then handles this phase in a frame
		// of its own.
		t.position = new Vector2(x + 320, y + 480);
		t.phase = phase;
		Host.SetTouches(t);
		Host.Step();
	}

	static void Tap(float x, float y) {
		Send(x, y, TouchPhase.Began);
		Send(x, y, TouchPhase.Ended);
	}

	[Fact]
	public void HiddenDisabledOrLockedButtonTakesNoTouch() {
		NuiButton b = Button("b", new Vector2(50, 50), 5);
		b.hidden = true;
		Tap(50, 50);
		b.hidden = false;
		b.disabled = true;
		Tap(50, 50);
		b.disabled = false;
		b.locked = true;
		Tap(50, 50);
		Assert.Empty(events);
		b.locked = false;
		Tap(50, 50);
		// Once hidden, disabled and locked are all off again, the tap gives one active and one
		// ended event.
		Assert.Equal(new[] { "b active", "b ended" }, events);
	}

	[Fact]
	public void FrontMostOfTwoButtonsGetsTheTouch() {
		// A tap at x 50 falls inside both 200-wide buttons, and the one with the lower depth, 4,
		// must take it and be drawn last.
		Button("front", new Vector2(0, 0), 4);
		Button("back", new Vector2(60, 0), 5);
		Tap(50, 0);
		Assert.Equal(new[] { "front active", "front ended" }, events);
		Assert.Equal("front", NuiControlRenderer.Screen().Last().name);
	}

	[Fact]
	public void TouchEndingOffTheButtonAbortsIt() {
		Button("b", new Vector2(0, 0), 5);
		Send(0, 0, TouchPhase.Began);
		// y 200 is outside the 100-high button, so the touch is aborted and not ended.
		Send(0, 200, TouchPhase.Ended);
		Assert.Equal(new[] { "b active", "b aborted" }, events);
	}

	[Fact]
	public void RecursiveFlagReachesEveryDescendant() {
		NuiContainer box = NuiContainer.Create("box", new Vector2(0, 0));
		box.parent = root;
		NuiButton b = Button("b", new Vector2(0, 0), 5);
		b.parent = box;
		NuiText label = NuiText.Create("label", font, new Vector2(0, 30), "OK", 0.5f, Color.white, 4);
		label.parent = b;
		box.hiddenRecursive = true;
		Assert.True(box.hidden && b.hidden && label.hidden);
		Assert.Empty(NuiControlRenderer.Screen());
		box.hiddenRecursive = false;
		Assert.Equal(new[] { "b", "label" }, NuiControlRenderer.Screen().Select(d => d.name));
		box.lockedRecursive = true;
		Assert.True(box.locked && b.locked && label.locked);
		box.disabledRecursive = true;
		Assert.True(box.disabled && b.disabled && label.disabled);
		// b is still disabled by the recursive flag, so the tap gives no events.
		b.locked = false;
		Tap(0, 0);
		Assert.Empty(events);
	}

	[Fact]
	public void FlowingTextWrapsAtItsWidth() {
		// At scale 0.5 a glyph is 25 wide, so "aaaa bbbb" is 225 and adding " cccc" would make
		// 350, over 300; at width 600 the whole 24 characters fit at exactly 600.
		NuiFlowingText t = NuiFlowingText.Create("t", font, new Vector2(0, 100), 300, "aaaa bbbb cccc dddd eeee", 0.5f, Color.white, 5);
		t.parent = root;
		List<NuiControlRenderer.Drawn> lines = NuiControlRenderer.Screen();
		Assert.Equal(new[] { "aaaa bbbb", "cccc dddd", "eeee" }, lines.Select(d => d.text));
		Assert.All(lines, d => Assert.True(d.rect.width <= 300));
		Assert.True(lines[1].rect.y < lines[0].rect.y);
		t.width = 600;
		Assert.Single(NuiControlRenderer.Screen());
		// A larger scale gives wider text.
		Assert.True(NuiText.TextWidth("aaaa", font.fontSheet, 1, 0) > NuiText.TextWidth("aaaa", font.fontSheet, 0.5f, 0));
	}

	[Fact]
	public void SliderThumbFollowsADrag() {
		// The slider's track is 400 long; at value 0.5 the thumb sits at x 0.
		NuiSlider s = NuiSlider.Create("s", blend, new Vector2(0, 0), Nui.Orientation.Horizontal, 400, "thumb.png", "thumb.png", 4);
		s.parent = root;
		s.currentValue = 0.5f;
		float seen = -1;
		s.onValueChanged += delegate(NuiSlider sender) { seen = sender.currentValue; };
		Send(0, 0, TouchPhase.Began);
		Send(100, 0, TouchPhase.Moved);
		// Dragging +100 over 400 adds 0.25 to 0.5.
		Assert.Equal(0.75f, seen);
		// Ending far past the track clamps the value to 1.
		Send(900, 0, TouchPhase.Ended);
		Assert.Equal(1f, s.currentValue);
	}
}
