/*
 * Each test boots a fresh game, reads the quest definitions from the puzzle text, and then drives
 * Quests.comp directly instead of playing. The tests check per-slot progress, beating a quest,
 * moving from one group to the next, and swapping a quest that cannot be beaten. The indexing used
 * here puts quest i in group i / 3 and slot i % 3, so defs[3 + s] is slot s of group 1. Quest
 * progress and the popup queues are static, so ClearPopups runs before each beat to keep the queue
 * from filling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class QuestsTests
{
	/// <summary>
	/// One parsed QUESTDATA line: the quest type, the count needed to beat it, and the text id that
	/// Name passes to TextHandler.
	/// </summary>
	struct Def { public Quests.questType type; public int num; public string text; }

	// Boots to Main in a fresh save folder and returns the 57 quest lines of the game's data.
	static Def[] StartGame()
	{
		GameRun.Boot();
		ClearPopups();

		var defs = new List<Def>();
		foreach (string line in Data.instance.GetText("WBSD_Puzzle").Split('\n'))
		{
			if (!line.StartsWith("QUESTDATA"))
				continue;
			// Tabs split the fields, and empty entries are dropped, so f[0] is the QUESTDATA tag,
			// f[1] the type name, f[2] the count and f[3] the text id. Trim also removes any
			// trailing '\r'.
			string[] f = line.Trim().Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
			defs.Add(new Def { type = Enum.Parse<Quests.questType>(f[1]), num = int.Parse(f[2]), text = f[3] });
		}
		// The later tests use fixed indices such as 57 and 19, so they rely on this exact count.
		Assert.Equal(57, defs.Count);
		return defs.ToArray();
	}

	/// <summary>
	/// Resets every queued popup to NONE, so a QUEST_BEATEN entry found afterwards can only come
	/// from the calls that follow.
	/// </summary>
	static void ClearPopups()
	{
		for (int i = 0; i < Popup.popupQueue.Length; i++)
			Popup.popupQueue[i] = Popup.popupid.NONE;
	}

	static string Name(Def d) { return Dravevia.TextHandler.GetString(d.text); }

	[Fact]
	public void AnEventMovesItsQuestOnAndBeatsItAtItsCount()
	{
		Def[] defs = StartGame();
		// Searches only indices 0 to 2, the first group. It takes a quest that one EventHappened
		// call moves on by one: coin and minute quests are skipped, and so is any type at or after
		// COMPLETETOPROW in the enum order.
		int slot = Array.FindIndex(defs, 0, 3, d => d.type != Quests.questType.EARNXCOINS && d.type != Quests.questType.PLAYFORXMOREMINUTES && d.type < Quests.questType.COMPLETETOPROW);
		Assert.True(slot >= 0);
		Def q = defs[slot];

		// Stops one event short of the target. With num 4, progress reads 1, 2, 3 and the info
		// string ends in "1/4", "2/4", "3/4".
		for (int i = 1; i < q.num; i++)
		{
			Quests.comp.EventHappened(q.type);
			Assert.Equal(i, PlayerProgress.GetHasPlayerBeatenQuests(slot));
			Assert.EndsWith(i + "/" + q.num, Quests.comp.GetQuestProgressInfoString());
		}
		Assert.False(Quests.comp.hasPlayerBeatenQuestInSlot(slot));
		Assert.DoesNotContain(Popup.popupid.QUEST_BEATEN, Popup.popupQueue);
		Assert.NotEqual(string.Empty, Popup.questprogressQueue[0]);

		// The num-th event beats the quest, records it as LastQuestBeaten and queues QUEST_BEATEN.
		Quests.comp.EventHappened(q.type);
		Assert.True(Quests.comp.hasPlayerBeatenQuestInSlot(slot));
		Assert.Equal(slot, PlayerProgress.LastQuestBeaten);
		Assert.Contains(Popup.popupid.QUEST_BEATEN, Popup.popupQueue);
	}

	[Fact]
	public void ABeatenSlotReadsAsBeaten()
	{
		Def[] defs = StartGame();
		Quests.comp.SetQuestBeaten(1);
		Assert.True(Quests.comp.hasPlayerBeatenQuestInSlot(1));
		Assert.False(Quests.comp.hasPlayerBeatenQuestInSlot(0));
		// The current group stays 0 while slots 0 and 2 of it remain unbeaten.
		Assert.Equal(0, Quests.comp.findFirstNonCompleteQuestGroup());
		Assert.Equal(Name(defs[1]), Quests.comp.findNameofValidQuestforSlotNum(1, false, false));
	}

	[Fact]
	public void WhenAGroupIsBeatenTheNextBecomesCurrent()
	{
		Def[] defs = StartGame();
		for (int i = 0; i < 3; i++)
			Quests.comp.SetQuestBeaten(i);
		// Once all three slots of group 0 are beaten, group 1 becomes current. Each slot then
		// reports group 1's quest as unbeaten, and passing true as the third argument returns the
		// name from the previous group.
		Assert.Equal(1, Quests.comp.findFirstNonCompleteQuestGroup());
		for (int s = 0; s < 3; s++)
		{
			Assert.False(Quests.comp.hasPlayerBeatenQuestInSlot(s));
			Assert.Equal(Name(defs[3 + s]), Quests.comp.findNameofValidQuestforSlotNum(s, false, false));
			Assert.Equal(Name(defs[s]), Quests.comp.findNameofValidQuestforSlotNum(s, false, true));
		}

		for (int i = 3; i < 57; i++)
		{
			ClearPopups();
			Quests.comp.SetQuestBeaten(i);
		}
		// 57 quests form 19 groups, 0 to 18, so 19 means every group is complete.
		Assert.Equal(19, Quests.comp.findFirstNonCompleteQuestGroup());
	}

	[Fact]
	public void AQuestThatCannotBeBeatenIsSwapped()
	{
		Def[] defs = StartGame();
		int q = Array.FindIndex(defs, d => d.type == Quests.questType.COMPLETEATROPHYSET);
		Assert.True(q >= 0);
		// q / 3 * 3 is the first index of q's group: for q = 10 that is 9. Beating everything
		// before it makes q's group current, with q in slot q % 3.
		for (int i = 0; i < q / 3 * 3; i++)
		{
			ClearPopups();
			Quests.comp.SetQuestBeaten(i);
		}
		// Gives the player trophies 0 to 44, the state under which the trophy-set quest in view is
		// replaced by ensureCurrentQuestsAreBeatable.
		for (int t = 0; t < 45; t++)
			PlayerProgress.SetPlayerOwnsTrophy(t);
		Assert.Equal(Name(defs[q]), Quests.comp.findNameofValidQuestforSlotNum(q % 3, false, false));

		Quests.comp.ensureCurrentQuestsAreBeatable();

		Assert.NotEqual(Name(defs[q]), Quests.comp.findNameofValidQuestforSlotNum(q % 3, false, false));
	}
}
