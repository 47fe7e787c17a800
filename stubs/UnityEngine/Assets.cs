// Stand-in for the Unity engine: assets, resources, cameras and audio (nothing draws or sounds).
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
		/// <summary>
		/// UTF-8 of the text here, unlike Unity, which gives the file's raw bytes.
		/// </summary>
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
		public override string ToString() { return text; }
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		internal Texture2D() { }
	}

	public class Material : Object
	{
		internal Material() { }

		public Texture mainTexture { get; set; }
	}

	public sealed class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(Host.resourcesPath, Path.GetDirectoryName(path) ?? ""), name = Path.GetFileName(path);
			string file = !Directory.Exists(dir) ? null : Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
			if (file == null) return null;
			if (systemTypeInstance == typeof(Material)) return new Material { name = name, mainTexture = new Texture2D { name = name } };
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllText(file)) { name = name };
			// Types other than Material and TextAsset or its bases give null in this stub, unlike
			// Unity, which loads them.
			return null;
		}

		public static void UnloadAsset(Object assetToUnload) { }

		/// <summary>
		/// Finishes at once here; in Unity this operation runs asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public sealed class Camera : Behaviour
	{
		float? _aspect;

		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public float aspect
		{
			get { return _aspect ?? Screen.width * rect.width / (Screen.height * rect.height); }
			set { _aspect = value; }
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		float start, played;
		bool playing, paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get { return playing && !paused && clip != null && played + Time.time - start < clip.length; }
		}

		public void Play()
		{
			if (!paused) played = 0f;
			paused = false;
			playing = true;
			start = Time.time;
		}

		public void Pause()
		{
			if (!playing || paused) return;
			played += Time.time - start;
			paused = true;
		}

		public void Stop() { playing = paused = false; }
	}
}
