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
		var texts = new Dictionary<string, string> { { "config", "Coins\t100\nTokens\t5" }, { "ingametext", "okMess\tOK" } };
		string wad = TextWad.CreateWad(texts).wad;

		Dictionary<string, string> parsed = TextWad.ParseWad(wad);
		Assert.Equal("2", parsed["count"]);
		Assert.Equal(texts["config"], parsed["config"]);
		Assert.Equal(texts["ingametext"], parsed["ingametext"]);

		var asset = new TextAsset("puzzle text") { name = "WBSD_Puzzle" };
		Assert.Equal("puzzle text", TextWad.ParseWad(TextWad.CreateWad(new[] { asset }).wad)["WBSD_Puzzle"]);

		Assert.Null(TextWad.ParseWad(wad.Replace("Tokens\t5", "Tokens\t6")));
		Assert.Null(TextWad.CreateWad(new Dictionary<string, string> { { "bad", "a\n####\nb" } }));
	}

	[Fact]
	public void ConfigValuesReadBack()
	{
		ConfigHandler.Init("// comment\tline\nInitialCoins\t100\nCostPerReveal\t10\t20\nName\tgold\n");

		Assert.Equal(100, ConfigHandler.GetInt("initialcoins"));
		Assert.Equal(20, ConfigHandler.GetInt("CostPerReveal", 1));
		Assert.Equal("gold", ConfigHandler.GetString("Name"));
		Assert.False(ConfigHandler.KeyExists("// comment"));
		Assert.Equal("", ConfigHandler.GetString("Missing"));
		Assert.Equal(0, ConfigHandler.GetInt("Missing"));
	}

	[Fact]
	public void TextFindsIdsAndFallsBackToFirstLanguage()
	{
		GameRun.FreshProcess();
		TextHandler.SetUpTextFile("// ids\nlanguagefilenames\tENGLISH\tFRENCH\t0\nokMess\tOK\tD'accord\nplayMess\tPlay\tJouer\n", "GERMAN");

		Assert.Equal("OK", TextHandler.GetString("okMess"));
		Assert.Equal("Play", TextHandler.GetString("PLAYMESS"));
		Assert.Equal("@@@@", TextHandler.GetString("noSuchMess"));
	}
}
