/*
 * Checks the Toolbox helpers and extensions: random picks, number formatting, MAC-address hashing,
 * British date strings, enum parsing, ordinal comparison, GameObject and Transform extensions,
 * scene loading and coroutine helpers. Tests that need frames call Host.Reset first and then
 * advance time with Host.Run or Host.Step. The expected values are worked out independently, such
 * as the MAC hashes and the transform arithmetic, so the helpers are compared against a separate
 * computation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Toolbox;
using UnityEngine;
using Xunit;

// The Toolbox and extension helpers on the engine stand-in (TextWad is in TextDataTests).
public class ToolboxTests
{
	[Fact]
	public void RandomPicksStayInStartAndCountAndNumbersGetThousandsCommas()
	{
		Host.Reset();
		int[] p = { 0, 1, 2, 3, 4, 5 };
		var seen = new SortedSet<int>();
		// 200 draws are enough to reach every value. Start 2 with count 3 picks indices 2 to 4. On
		// the list, start 1 with count 2 picks 1 or 2, which become 11 or 12 after adding 10.
		for (int i = 0; i < 200; i++)
		{
			seen.Add(RandomHelper.RandomElement(p, 2, 3));
			seen.Add(RandomHelper.RandomElement(new List<int>(p), 1, 2) + 10);
			seen.Add(RandomHelper.RandomBool() ? 21 : 20);
		}
		Assert.Equal(new[] { 2, 3, 4, 11, 12, 20, 21 }, seen);
		Assert.Equal(0, RandomHelper.RandomElement(p, 0));

		Assert.Equal("0", NumberHelper.Format(0));
		// Commas go every three digits, and a negative value keeps its sign, as in "-1,000".
		Assert.Equal("1,234,567", NumberHelper.Format(1234567));
		Assert.Equal("-1,000", NumberHelper.Format(-1000));
	}

	[Fact]
	public void MacAddressesAreHashedAndWalkedInOrder()
	{
		// Rebuilds the expected values: each address's bytes as upper-case hex pairs joined with
		// ':', hashed with SHA-1 over UTF-8, then hex-encoded. Interfaces without an address are
		// skipped.
		List<string> hashes = NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().GetAddressBytes()).Where(b => b.Length > 0)
			.Select(b => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(string.Join(":", b.Select(x => x.ToString("X2"))))))).ToList();

		// GetActiveMACAddresses gives the first hash. GetNextMacAddress then walks the rest in
		// order and returns "" once they run out.
		Assert.Equal(hashes.FirstOrDefault() ?? "", DeviceID.GetActiveMACAddresses());
		foreach (string next in hashes.Skip(1))
			Assert.Equal(next, DeviceID.GetNextMacAddress());
		Assert.Equal("", DeviceID.GetNextMacAddress());
	}

	[Fact]
	public void DatesFormatBritishAndStringsParseEnumsAndCompareOrdinally()
	{
		var when = new DateTime(2024, 3, 5, 14, 7, 9);
		Assert.Equal("05/03/2024", when.ToShortDateStringEnglishGB());
		Assert.Equal("05/03/2024 14:07:09", when.ToStringEnglishGB());
		Assert.Contains("5 March 2024", when.ToLongDateStringEnglishGB());

		Assert.Equal(KeyCode.Escape, "escape".ParseEnum<KeyCode>());
		// ParseEnum ignores case by default. Passing false makes the match exact, and "escape"
		// then throws ArgumentException.
		Assert.Throws<ArgumentException>(() => "escape".ParseEnum<KeyCode>(false));
		// Two nulls count as the same, and the comparison is ordinal, so "a" and "A" differ.
		Assert.True(((string)null).IsSameAs(null));
		Assert.False("a".IsSameAs("A"));
	}

	[Fact]
	public void ObjectExtensionsCloneMoveAndSearchTheHierarchy()
	{
		Host.Reset();
		var root = new GameObject("root");
		root.transform.localPosition = new Vector3(10f, 20f, 0f);
		root.transform.localScale = new Vector3(2f, 2f, 1f);
		AudioSource rootSound = root.AddComponent<AudioSource>();
		AudioSource childSound = root.CreateChildAndAddComponent<AudioSource>();
		GameObject child = childSound.gameObject, off = root.CreateChildAndAddComponent<AudioSource>("off").gameObject;
		off.SetActive(false);

		// A child created without a name is named after its component type, and the path joins
		// names with '|'.
		Assert.Equal("root|[UnityEngine.AudioSource]", child.GetPath());
		Assert.Same(rootSound, childSound.GetComponentAbove<AudioSource>());
		// GetComponentAbove searches only parents, so the root, which has none, gives null.
		Assert.Null(rootSound.GetComponentAbove<AudioSource>());
		Assert.Equal(new[] { rootSound }, childSound.GetComponentsAbove<AudioSource>());
		root.SetLayerRecursively(5);
		// The inactive "off" child keeps layer 0 while root and child become 5.
		Assert.Equal(new[] { 5, 5, 0 }, new[] { root.layer, child.layer, off.layer });

		child.transform.SetPositionX(30f);
		child.transform.OffsetLocalPositionY(3f);
		child.transform.OffsetLocalPositionY(3f);
		child.transform.SetLocalScale(4f);
		// The root sits at (10, 20) with scale 2, so world = root + 2 × local. World x 30 gives
		// local x (30 - 10) / 2 = 10, and local y -4 gives world y 20 - 8 = 12.
		Assert.Equal(new Vector3(10f, -4f, 0f), child.transform.localPosition);
		Assert.Equal(new Vector3(30f, 12f, 0f), child.transform.position);
		Assert.Equal(new Vector3(4f, 4f, 4f), child.transform.localScale);

		// A GameObject clone takes the given parent and local position. A component clone returns
		// the copy's component, parented to root at the zero local position.
		GameObject copy = child.Clone(off.transform, new Vector3(1f, 2f, 3f));
		AudioSource soundCopy = childSound.Clone(root.transform);
		Assert.Same(off.transform, copy.transform.parent);
		Assert.Equal(new Vector3(1f, 2f, 3f), copy.transform.localPosition);
		Assert.Same(root.transform, soundCopy.transform.parent);
		Assert.Equal(Vector3.zero, soundCopy.transform.localPosition);

		RectTransform rect = new GameObject("rect").AddComponent<RectTransform>();
		rect.anchoredPosition = new Vector2(1f, 2f);
		rect.SetAnchoredPositionX(7f);
		rect.OffsetAnchoredPositionY(3f);
		// (1, 2) becomes x = 7, then y = 2 + 3 = 5.
		Assert.Equal(new Vector2(7f, 5f), rect.anchoredPosition);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SceneLoadAddsOneSceneAtATimeAndTellsWhenLoaded()
	{
		Host.Reset();
		int built = 0;
		string loaded = null;
		bool loadingInside = false;
		// The registered builder runs when "Extra" loads. built equal to 1 shows the second
		// BeginAsyncLoad made while loading was ignored. isLoading is still true inside the
		// callback, and "kept" surviving shows the load is additive.
		Host.RegisterScene("Extra", () => { built++; new GameObject("extra"); });
		var kept = new GameObject("kept");
		Action<string> onLoaded = s => { loaded = s; loadingInside = SceneLoad.isLoading; };
		SceneLoad.onSceneLoaded += onLoaded;

		SceneLoad.BeginAsyncLoad("Extra");
		SceneLoad.BeginAsyncLoad("Extra");
		Assert.True(SceneLoad.isLoading);
		Host.Run(0.2f);
		SceneLoad.onSceneLoaded -= onLoaded;

		Assert.Equal(1, built);
		Assert.Equal("Extra", loaded);
		Assert.True(loadingInside);
		Assert.False(SceneLoad.isLoading);
		Assert.True(kept != null);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void CoroutineHelpersActAfterFramesTimeConditionOrInnerCoroutine()
	{
		Host.Reset();
		MonoBehaviour host = new GameObject("host").AddComponent<Coroutines.Surrogate>();
		var log = new List<string>();
		var ts = new List<float>();
		bool ready = false;
		host.StartCoroutine(Coroutines.WaitForFramesThenDoAction(3, () => log.Add("frames")));
		host.StartCoroutine(Coroutines.UnloadUnusedAssets(5, () => log.Add("unload")));
		host.StartCoroutine(Coroutines.WaitForCoroutineThenDoAction(host, Coroutines.WaitForSeconds(0.3f), () => log.Add("inner")));
		host.StartCoroutine(Coroutines.RepeatActionForDurationThenDoAction(0.5f, ts.Add, () => log.Add("repeat")));
		host.StartCoroutine(Coroutines.WaitForSecondsOrConditionThenDoAction(5f, () => ready, () => log.Add("condition")));
		host.StartCoroutine(Coroutines.WaitForSecondsThenDoAction(1f, () => log.Add("seconds")));

		// By 0.8 s the frame waits, the 0.3 s inner coroutine and the 0.5 s repeat have finished.
		// The condition wait, allowed up to 5 s, and the 1 s wait have not.
		Host.Run(0.8f);
		Assert.Equal(new[] { "frames", "unload", "inner", "repeat" }, log);
		// The repeat action receives a value that runs from 0 at the start to 1 at the end.
		Assert.Equal(0f, ts.First());
		Assert.Equal(1f, ts.Last());
		ready = true;
		// Once ready is true, a single step ends the condition wait.
		Host.Step();
		Assert.Equal("condition", log.Last());
		// 0.3 s more passes the 1 s mark, so the seconds action runs last.
		Host.Run(0.3f);
		Assert.Equal("seconds", log.Last());
		Assert.Empty(Host.errors);
	}
}
