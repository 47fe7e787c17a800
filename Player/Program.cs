// The start: builds the scenes, loads Boot, and drives the game from commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		/// <summary>
		/// The invariant culture parses and prints "1.5" the same way on every machine.
		/// </summary>
		static CultureInfo inv = CultureInfo.InvariantCulture;

		/// <summary>
		/// Scene builders must be registered before Boot loads. The loop stops at end of input, on
		/// quit, or when the game quits itself; in that last case Main returns without calling
		/// Application.Quit.
		/// </summary>
		public static void Main()
		{
			Scenes.Register();
			Host.LoadScene("Boot");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] a = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (a.Length == 0)
					continue;
				if (a[0] == "quit")
					break;
				if (!Command(a))
					Console.WriteLine("unknown command: " + line.Trim());
				if (Host.hasQuit)
					return;
			}
			// Closing the app, as the device would: the game's quit handlers run and PlayerPrefs are written.
			Application.Quit();
		}

		/// <summary>
		/// The flag numbers stays true only if every argument after the verb parses as a float, and
		/// a bare verb keeps it true. So "tap 5" has one number, falls to the name form, and looks
		/// for a control named 5.
		/// </summary>
		static bool Command(string[] a)
		{
			float[] n = new float[a.Length - 1];
			bool numbers = true;
			for (int i = 1; i < a.Length; i++)
				numbers &= float.TryParse(a[i], NumberStyles.Float, inv, out n[i - 1]);

			if (a[0] == "tap" && numbers && n.Length == 2)
				Tap(new Vector2(n[0], n[1]));
			else if (a[0] == "tap" && a.Length == 2)
				TapName(a[1]);
			else if (a[0] == "drag" && numbers && n.Length == 4)
				Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]));
			else if (a[0] == "wait" && numbers && n.Length == 1)
				Host.Run(n[0]);
			else if (a[0] == "back" && a.Length == 1)
			{
				Host.PressKey(KeyCode.Escape);
				Host.Step();
			}
			else if (a[0] == "screen" && a.Length == 1)
				PrintScreen();
			else
				return false;
			return true;
		}

		// Design space has its origin at the centre, y up; touches are in screen pixels from the bottom left.
		static void Send(TouchPhase phase, Vector2 design, Vector2 delta)
		{
			Touch t = new Touch();
			t.fingerId = 0;
			t.tapCount = 1;
			t.phase = phase;
			// Design units map one to one onto pixels: design (0,0) on a 1024 by 768 screen
			// becomes pixel (512,384).
			t.position = design + new Vector2(Screen.width / 2f, Screen.height / 2f);
			t.deltaPosition = delta;
			t.deltaTime = Time.deltaTime;
			Host.SetTouches(t);
			Host.Step();
		}

		static void Tap(Vector2 p)
		{
			// Press and release land in separate frames, and then one more frame runs.
			Send(TouchPhase.Began, p, Vector2.zero);
			Send(TouchPhase.Ended, p, Vector2.zero);
			Host.Step();
		}

		static void Drag(Vector2 from, Vector2 to)
		{
			const int steps = 10;
			Send(TouchPhase.Began, from, Vector2.zero);
			// Dragging from (0,0) to (100,0) sends positions 10, 20 and so on up to 100, each with
			// delta (10,0).
			for (int i = 1; i <= steps; i++)
				Send(TouchPhase.Moved, from + (to - from) * ((float)i / steps), (to - from) / steps);
			Send(TouchPhase.Ended, to, Vector2.zero);
			Host.Step();
		}

		static void TapName(string name)
		{
			List<NuiControlRenderer.Drawn> all = NuiControlRenderer.Screen();
			// Controls are listed back to front, so the last match is the front-most one with that
			// name.
			int found = all.FindLastIndex(d => d.name == name);
			if (found < 0)
				Console.WriteLine("not on screen: " + name);
			else
				Tap(all[found].rect.center);
		}

		static void PrintScreen()
		{
			foreach (NuiControlRenderer.Drawn d in NuiControlRenderer.Screen())
			{
				// Text is shown in preference to a texture, and newlines are escaped so each
				// control prints on one line.
				string what = d.text != null ? "\"" + d.text.Replace("\n", "\\n") + "\"" : d.texture ?? "-";
				Console.WriteLine(string.Format(inv, "{0} {1} {2} at {3:0},{4:0} size {5:0}x{6:0}",
					d.kind, d.name, what, d.rect.center.x, d.rect.center.y, d.rect.width, d.rect.height));
			}
		}
	}
}
