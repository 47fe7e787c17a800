// Stand-in for the Unity engine: WWW downloads over file:// and http://, finished at the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		internal static readonly List<WWW> running = new List<WWW>();
		readonly Task<Tuple<byte[], string>> task;
		byte[] _bytes = new byte[0];

		public WWW(string url)
		{
			this.url = url;
			task = Fetch(url);
			running.Add(this);
		}

		static async Task<Tuple<byte[], string>> Fetch(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile) return Tuple.Create(await File.ReadAllBytesAsync(uri.LocalPath), (string)null);
				using (HttpResponseMessage r = await http.GetAsync(uri))
				{
					byte[] body = await r.Content.ReadAsByteArrayAsync();
					return Tuple.Create(body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
				}
			}
			catch (Exception e) { return Tuple.Create(new byte[0], e.Message); }
		}

		/// <summary>
		/// Blocks on each download at the next frame, so every request is done one frame after it
		/// starts, unlike Unity, where it finishes only when the transfer does.
		/// </summary>
		internal static void FinishAll()
		{
			foreach (WWW w in running)
			{
				w._bytes = w.task.Result.Item1;
				w.error = w.task.Result.Item2;
				w.isDone = true;
			}
			running.Clear();
		}

		public string url { get; private set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public byte[] bytes { get { return _bytes; } }
		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
		public override bool keepWaiting { get { return !isDone; } }
		public void Dispose() { running.Remove(this); }
	}
}
