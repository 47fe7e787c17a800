/*
 * Tests the text layers. TextWad packs named texts into one checksummed wad and parses it back, or
 * returns null. ConfigHandler reads tab-separated key and value lines. TextHandler looks string
 * ids up in a language column.
 */
using System.Collections.Generic;
using Dravevia;
using Toolbox;
using UnityEngine;
using Xunit;

public class TextDataTests
{
	[Fact]
	public void WadParsesBackAndRejectsBadChecksum()
	{
		var texts = new Dictionary<string, string> { { "config", "Coins\t100\nTokens\t5" }, { "ingametext", "okMess\tOK" }, { "empty", "" } };
		string wad = TextWad.CreateWad(texts).wad;

		Dictionary<string, string> parsed = TextWad.ParseWad(wad);
		// ParseWad adds a "count" entry holding the number of texts. An empty text comes back as
		// an empty string.
		Assert.Equal("3", parsed["count"]);
		Assert.Equal(texts["config"], parsed["config"]);
		Assert.Equal(texts["ingametext"], parsed["ingametext"]);
		Assert.Equal("", parsed["empty"]);

		var asset = new TextAsset("puzzle text") { name = "WBSD_Puzzle" };
		Assert.Equal("puzzle text", TextWad.ParseWad(TextWad.CreateWad(new[] { asset }).wad)["WBSD_Puzzle"]);

		// Changing one value breaks the checksum, so ParseWad returns null.
		Assert.Null(TextWad.ParseWad(wad.Replace("Tokens\t5", "Tokens\t6")));
		// CreateWad refuses, with null, a text that contains a line of "####".
		Assert.Null(TextWad.CreateWad(new Dictionary<string, string> { { "bad", "a\n####\nb" } }));
	}

	[Fact]
	public void ConfigValuesReadBack()
	{
		ConfigHandler.Init("// comment\tline\nInitialCoins\t100\nCostPerReveal\t10\t20\nName\tgold\nSpeed\t1.5\n");

		// Keys match regardless of case, and an index selects a later value: CostPerReveal index 1
		// gives 20. Lines starting with "//" are not keys, and a missing key reads as "" or 0.
		Assert.Equal(100, ConfigHandler.GetInt("initialcoins"));
		Assert.Equal(20, ConfigHandler.GetInt("CostPerReveal", 1));
		Assert.Equal("gold", ConfigHandler.GetString("Name"));
		Assert.False(ConfigHandler.KeyExists("// comment"));
		Assert.Equal("", ConfigHandler.GetString("Missing"));
		Assert.Equal(0, ConfigHandler.GetInt("Missing"));

		// On a device whose language writes decimals with a comma too.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma. A result of 1.5 shows that "1.5" is read the same
		// under it. The previous culture is restored in finally.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { Assert.Equal(1.5f, ConfigHandler.GetFloat("Speed")); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void TextFindsIdsAndFallsBackToFirstLanguageAndCanBeSetUpAgain()
	{
		GameRun.FreshProcess();
		string text = "// ids\nlanguagefilenames\tENGLISH\tFRENCH\t0\nokMess\tOK\tD'accord\nplayMess\tPlay\tJouer\nemptyMess\t\tVide\n";
		// GERMAN is not among the languagefilenames columns, so lookups use the first column,
		// ENGLISH. Ids match regardless of case, and an unknown id returns "@@@@".
		TextHandler.SetUpTextFile(text, "GERMAN");

		Assert.Equal("OK", TextHandler.GetString("okMess"));
		Assert.Equal("Play", TextHandler.GetString("PLAYMESS"));
		Assert.Equal("@@@@", TextHandler.GetString("noSuchMess"));

		// A second set-up, in another language, and an empty cell keeps the columns in place.
		TextHandler.SetUpTextFile(text, "FRENCH");
		Assert.Equal("D'accord", TextHandler.GetString("okMess"));
		// The empty English cell for emptyMess does not shift the columns, so the French value
		// still lines up.
		Assert.Equal("Vide", TextHandler.GetString("emptyMess"));
	}
}
