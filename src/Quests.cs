using System;
using Dravevia;

using UnityEngine;

/// <summary>
/// 19 groups of three quests, read from the QUESTDATA lines of WBSD_Puzzle. Quest n is group n/3,
/// slot n%3; the current group is the first one not wholly beaten. Progress and the beaten mark
/// (65535) live in PlayerProgress.HasPlayerBeatenQuests.
/// </summary>
public class Quests : MonoBehaviour
{
	public enum questType
	{
		FINDXWORDS,
		USEREVEALALETTER,
		PLAYFORXMOREMINUTES,
		EARNXCOINS,
		FINDXHORIZONTAL,
		FINDXVERTICAL,
		COMPLETETHEMEDSECTION,
		COMPLETEMEDIUMSECTION,
		COMPLETEHARDSECTION,
		COMPLETESUPERHARDSECTION,
		USEPENCILMARKS,
		FINDATROPHY,
		COMPLETEATROPHYSET,
		COMPLETETOPROW,
		COMPLETEBOTTOMROW,
		COMPLETELEFTCOLUMN,
		COMPLETERIGHTCOLUMN,
	};

	struct questData
	{
		public questType type;
		public int num;
		public string text;
	};

	const int NUMGROUPS = 19;
	questData[] quests = new questData[NUMGROUPS * 3];

	string questinfostring = string.Empty;

	private static Quests m_component = null;
	public static Quests comp { get { return m_component; } }

	void Awake()
	{
		m_component = this;
	}

	public void setupQuests()
	{
		Dravevia.TextUtils.LineFilter filter = new Dravevia.TextUtils.LineFilter();
		filter.m_StartsWith.m_Require = new string[] { "QUESTDATA" };
		string[] lines = Dravevia.TextUtils.Lines(Data.instance.GetText("WBSD_Puzzle"), filter);

		int index = 0;
		foreach (string line in lines)
		{
			string[] split = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
			quests[index].type = (questType)Enum.Parse(typeof(questType), split[1]);
			int.TryParse(split[2], out quests[index].num);
			quests[index].text = split[3];
			index++;
		}
	}

	public int findFirstNonCompleteQuestGroup()
	{
		for (int g = 0; g < NUMGROUPS; g++)
		{
			for (int s = 0; s < 3; s++)
			{
				if (!isBeaten(g * 3 + s))
					return g;
			}
		}
		return NUMGROUPS;
	}

	public bool hasPlayerBeatenQuestInSlot(int slot)
	{
		return isBeaten(findFirstNonCompleteQuestGroup() * 3 + slot);
	}

	// With doingCascade the group just finished is named, as the cascade shows it before the new one.
	public string findNameofValidQuestforSlotNum(int slot, bool unused, bool doingCascade)
	{
		int g = findFirstNonCompleteQuestGroup();
		if (doingCascade)
			g--;
		if (g >= NUMGROUPS)
			return string.Empty;
		return TextHandler.GetString(quests[g * 3 + slot].text);
	}

	/// <summary>
	/// A current quest that can no longer be beaten swaps places with the first later quest that can.
	/// </summary>
	public void ensureCurrentQuestsAreBeatable()
	{
		int g = findFirstNonCompleteQuestGroup();
		for (int s = 0; s < 3 && g < NUMGROUPS; s++)
		{
			int q = g * 3 + s;
			if (isBeaten(q) || isValid(q))
				continue;
			for (int r = g * 3 + 3; r < NUMGROUPS * 3; r++)
			{
				if (isValid(r))
				{
					questData d = quests[q];
					quests[q] = quests[r];
					quests[r] = d;
					break;
				}
			}
		}
	}

	public void SetQuestBeaten(int questNumber)
	{
		PlayerProgress.SetHasBeatenQuest(questNumber, PlayerProgress.SAVEEVERYTHING);
		Popup.comp.QueueAPopup(Popup.popupid.QUEST_BEATEN, false);
	}

	public void EventHappened(questType t)
	{
		int amount = 1;
		if (t == questType.EARNXCOINS)
			amount = PlayerProgress.getlastCoinsReward();
		progressType(t, amount);

		if (t == questType.FINDATROPHY)
		{
			int set = PlayerProgress.GetLastTrophyFound() / 3;
			int owned = 0;
			for (int i = 0; i < 3; i++)
				owned += PlayerProgress.GetDoesPlayerOwnTrophy(set * 3 + i);
			if (owned == 3)
				progressType(questType.COMPLETEATROPHYSET, 1);
		}
	}

	// Called every 10 seconds of play; PLAYFORXMOREMINUTES counts in those steps.
	public void QuestTimeProgressed()
	{
		progressType(questType.PLAYFORXMOREMINUTES, 1);
	}

	public void DealWithQuestsAfterSquareSolved()
	{
		progressType(questType.FINDXWORDS, 1);
		if (PlayerProgress.GetDidLastNumberFoundCompleteARow())
			progressType(questType.FINDXHORIZONTAL, 1);
		if (PlayerProgress.GetDidLastNumberFoundCompleteAColumn())
			progressType(questType.FINDXVERTICAL, 1);
		for (int s = 0; s < 3; s++)
			checkIfTopBottomOrSideRow(s);
	}

	/// <summary>
	/// For a map row or column quest in this slot, its progress becomes the number of solved
	/// sections along that edge of the map.
	/// </summary>
	public void checkIfTopBottomOrSideRow(int slot)
	{
		int q = findFirstNonCompleteQuestGroup() * 3 + slot;
		if (q >= NUMGROUPS * 3 || isBeaten(q) || quests[q].type < questType.COMPLETETOPROW)
			return;
		int solved = 0;
		for (int i = 0; i < 19; i++)
		{
			int p = i;
			if (quests[q].type == questType.COMPLETEBOTTOMROW) p = 342 + i;
			if (quests[q].type == questType.COMPLETELEFTCOLUMN) p = i * 19;
			if (quests[q].type == questType.COMPLETERIGHTCOLUMN) p = i * 19 + 18;
			if (PlayerProgress.GetStatusOfThisPuzzle(p) == (int)PlayerProgress.statusType.SOLVEDIT)
				solved++;
		}
		if (solved != PlayerProgress.GetHasPlayerBeatenQuests(q))
			setProgress(q, solved);
	}

	public string GetQuestProgressInfoString()
	{
		return questinfostring;
	}

	void progressType(questType t, int amount)
	{
		int g = findFirstNonCompleteQuestGroup();
		for (int s = 0; s < 3 && g < NUMGROUPS; s++)
		{
			int q = g * 3 + s;
			if (quests[q].type == t && !isBeaten(q))
				setProgress(q, PlayerProgress.GetHasPlayerBeatenQuests(q) + amount);
		}
	}

	void setProgress(int q, int done)
	{
		int need = quests[q].num;
		int shown = done;
		if (quests[q].type == questType.PLAYFORXMOREMINUTES)
		{
			need *= 6;
			shown = done / 6;
		}
		if (done >= need)
		{
			SetQuestBeaten(q);
			return;
		}
		// LastQuestBeaten stays on the last quest beaten, as the QUEST_BEATEN popup reads it.
		int last = PlayerProgress.LastQuestBeaten;
		PlayerProgress.SetHasBeatenQuest(q, done);
		PlayerProgress.LastQuestBeaten = last;
		if (quests[q].type == questType.PLAYFORXMOREMINUTES && done % 6 != 0)
			return;
		questinfostring = TextHandler.GetString(quests[q].text) + ": " + shown + "/" + quests[q].num;
		Popup2.comp.QueueAQuestProgress();
	}

	bool isBeaten(int q)
	{
		return PlayerProgress.GetHasPlayerBeatenQuests(q) == PlayerProgress.SAVEEVERYTHING;
	}

	bool isValid(int q)
	{
		return TextDataCreator.comp.checkValidQuest(quests[q].type, quests[q].num, string.Empty);
	}
}
