// Stand-in for the rewards server that FAARewards calls: an HTTP server on this machine. GET <url>retrieve?udid=ID
// answers {"Rewards":[{"fguid":..,"rewardquantity":..}]} with the unclaimed rewards queued for ID;
// GET <url>award?udid=ID&fguid=G&rewardquantity=N marks that reward claimed (404 when there is none).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class RewardsServer
{
	// The setting naming the server's address, e.g. http://127.0.0.1:8765/ (with the closing slash).
	public const string UrlSetting = "SUDOKU_REWARDS_URL";

	class Reward { public string udid, fguid; public int quantity; public bool claimed; }

	static readonly List<Reward> rewards = new List<Reward>();
	static HttpListener listener;

	public static string url { get; private set; }

	// Listens on the setting's address, or on a free port of 127.0.0.1 when it is not set; returns the address.
	public static string Start()
	{
		if (listener != null)
			return url;
		url = Environment.GetEnvironmentVariable(UrlSetting);
		if (string.IsNullOrEmpty(url))
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
		}
		listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		return url;
	}

	public static void Queue(string udid, string fguid, int quantity)
	{
		lock (rewards)
			rewards.Add(new Reward { udid = udid, fguid = fguid, quantity = quantity });
	}

	static void Serve()
	{
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			var query = context.Request.QueryString;
			string path = context.Request.Url.AbsolutePath, body = string.Empty;
			int status = 404;
			lock (rewards)
			{
				List<Reward> unclaimed = rewards.FindAll(r => r.udid == query["udid"] && !r.claimed);
				if (path.EndsWith("/retrieve"))
				{
					status = 200;
					body = JsonSerializer.Serialize(new { Rewards = unclaimed.ConvertAll(r => new { r.fguid, rewardquantity = r.quantity }) });
				}
				else if (path.EndsWith("/award"))
				{
					Reward reward = unclaimed.Find(r => r.fguid == query["fguid"]);
					if (reward != null)
					{
						reward.claimed = true;
						status = 200;
					}
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
