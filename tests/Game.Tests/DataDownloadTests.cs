/*
 * Checks that a text wad served from a local folder, given as a file URL, replaces the bundled
 * config texts, is cached in the save folder and is fetched again only when its dv.txt version
 * goes up. Each test lays out the bucket with Serve, boots with GameRun.Boot, and reads the result
 * back through the TestWadMarker key. An unreachable URL leaves the last cache in use, or the
 * bundled texts if nothing has been cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DataDownloadTests
{
	const string WadName = "wbsd";   // the Android DataListAsset's name in Player.Scenes

	/// <summary>
	/// Reads the text that ships in Resources; every served text is this text with one line added.
	/// </summary>
	static string Bundled(string name) { return ((TextAsset)Resources.Load(name, typeof(TextAsset))).text; }

	// Lays out {bucket}/data/android/wbsd/live/ with a TextWad of both configs, each given the key TestWadMarker,
	// and dv.txt (the wad's own version unless dv is given). Returns the wad's version.
	static string Serve(string bucket, int marker, string dv)
	{
		string dir = Path.Combine(bucket, "data", "android", WadName, "live");
		Directory.CreateDirectory(dir);
		var texts = new Dictionary<string, string>();
		foreach (string name in new[] { "config", "config_B" })
			texts[name] = Bundled(name) + "TestWadMarker\t" + marker + "\n";
		Toolbox.TextWad.CreateWadOutput wad = Toolbox.TextWad.CreateWad(texts);
		File.WriteAllText(Path.Combine(dir, WadName + ".txt"), wad.wad);
		// A given dv lets a test serve new contents under an old version number and check that the
		// game does not fetch them.
		File.WriteAllText(Path.Combine(dir, "dv.txt"), dv ?? wad.version);
		return wad.version;
	}

	static int Marker() { return Dravevia.ConfigHandler.GetInt("TestWadMarker"); }

	[Fact]
	public void AServedWadIsDownloadedCachedAndUsedInPlaceOfTheBundledText()
	{
		string save = GameRun.NewDir("save"), bucket = GameRun.NewDir("bucket");
		string version = Serve(bucket, 1, null);
		GameRun.Boot(save, new Uri(bucket).AbsoluteUri);

		Assert.True(DataDownload.instance.isValid);
		Assert.Equal(version, DataDownload.instance.GetVersion());
		Assert.Equal(1, Marker());
		Assert.Contains("TestWadMarker", Data.instance.GetText("config_B"));
		// ingametext is not in the wad, so it must still come from the bundle.
		Assert.Equal(Bundled("ingametext"), Data.instance.GetText("ingametext"));
		// The cached copy in the save folder must match the served wad exactly.
		Assert.Equal(File.ReadAllText(Path.Combine(bucket, "data", "android", WadName, "live", WadName + ".txt")),
			File.ReadAllText(Path.Combine(save, WadName)));
	}

	[Fact]
	public void ANewerVersionFetchesAgainAndAnEqualOneDoesNot()
	{
		string save = GameRun.NewDir("save"), bucket = GameRun.NewDir("bucket"), url = new Uri(bucket).AbsoluteUri;
		string version = Serve(bucket, 1, null);
		GameRun.Boot(save, url);
		Assert.Equal(1, Marker());

		// Marker 2 is served under the version already cached, so the boot keeps marker 1.
		Serve(bucket, 2, version);
		GameRun.Boot(save, url);
		Assert.Equal(1, Marker());

		// The version is parsed as a long and raised by one, so this wad counts as newer and
		// replaces the cache.
		Serve(bucket, 3, (long.Parse(version) + 1).ToString());
		GameRun.Boot(save, url);
		Assert.Equal(3, Marker());
		Assert.Contains("TestWadMarker\t3", File.ReadAllText(Path.Combine(save, WadName)));
	}

	[Fact]
	public void AnUnreachableUrlFallsBackToTheCacheOrTheBundledDataAndStillLoadsMain()
	{
		string save = GameRun.NewDir("save"), bucket = GameRun.NewDir("bucket");
		const string nobody = "http://127.0.0.1:1";
		GameRun.Boot(save, nobody);
		Assert.False(DataDownload.instance.isValid);
		Assert.Equal(Bundled("config"), Data.instance.GetText("config"));
		Assert.Equal(0, Marker());

		Serve(bucket, 4, null);
		GameRun.Boot(save, new Uri(bucket).AbsoluteUri);
		// The previous boot cached marker 4, so a failed fetch still loads it from the save
		// folder.
		GameRun.Boot(save, nobody);
		Assert.Equal(4, Marker());
	}
}
