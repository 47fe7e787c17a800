/*
 * Loads up to twenty achievement definitions from a tab-separated text resource into a fixed
 * array, then checks the player's progress counts against each definition's target.
 * setupAchievements must run first so the array holds types and targets. getAchievementPerCent and
 * seeIfAchievement then both walk the first ten entries in order. The first fills the shared
 * static percentage array; the second marks newly met targets as won and queues a popup. The
 * singleton set in Awake lets other code reach the instance through comp.
 */
using Prime31;
using Dravevia;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

using SampleClassLibrary;

public class Achievements : MonoBehaviour
{
	public enum achievementType
    {
        INVALIDTYPE,
        COMPLETEXSECTIONS,
        SOLVEXSQUARES,
        MEDIUMPUZZLES,
        HARDPUZZLES,
        SUPERHARDPUZZLES,
    };
	
    public struct achievementData
    {
        public achievementType type;
        public string title;
        public string task1;
        public string task2;
        public string word;
        public int num;
    };

    /// <summary>
    /// Fixed capacity of twenty; setupAchievements writes one entry per parsed line with no bounds
    /// check, so a resource yielding more than twenty lines throws IndexOutOfRangeException.
    /// </summary>
    public achievementData[] achievements = new achievementData[20];

	private string questinfostring;

	public int whichAchievement;
	/// <summary>
	/// Slot p holds the progress percentage for achievements[p], capped at 100.
	/// </summary>
	public static int[] achievementPerCent = new int[10];

	private static Achievements m_component = null;
    public static Achievements comp { get { return m_component; } }

	static Dictionary<string, int> hx = null;

    private void Awake()
    {
        m_component = this;
	}

    // Use this for initialization
    void Start () 
	{

	}

    // Update is called once per frame
    void Update()
    {

    }

	public void setupAchievements()
	{
		bool ok = false;

		string res = "WBSD_Achievements";
		string s = Data.instance.GetText(res);

		Dravevia.TextUtils.LineFilter digestFilter = new Dravevia.TextUtils.LineFilter();
		// Only lines that pass this filter are parsed as achievements.
		digestFilter.m_StartsWith.m_Require = new string[] { "#"};

		string[] aLines = Dravevia.TextUtils.Lines(s, digestFilter);

        int index = 0;
		foreach (var line in aLines) {
            // RemoveEmptyEntries collapses consecutive tabs, so an empty column shifts later
            // fields left. Each line needs at least seven non-empty fields: field 0 is ignored,
            // field 1 is the type name, fields 2 to 5 are text and field 6 is the target. Fewer
            // fields throw IndexOutOfRangeException.
            string[] split = line.Split(new char[] {'\t'}, StringSplitOptions.RemoveEmptyEntries);

			achievementType type = achievementType.INVALIDTYPE;

			switch (split[1]) 
			{
				case "COMPLETEXSECTIONS": type = achievementType.COMPLETEXSECTIONS; break;
				case "SOLVEXSQUARES": type = achievementType.SOLVEXSQUARES; break;
				case "MEDIUMPUZZLES": type = achievementType.MEDIUMPUZZLES; break;
				case "HARDPUZZLES": type = achievementType.HARDPUZZLES; break;
				case "SUPERHARDPUZZLES": type = achievementType.SUPERHARDPUZZLES; break;
				// An unrecognised type name leaves INVALIDTYPE, which both progress methods pass
				// over without using the entry.
				default: break;
			}
			achievements[index].type = type;
			achievements[index].title = split[2];
			achievements[index].task1 = split[3];
			achievements[index].task2 = split[4];
			achievements[index].word = split[5];
			// If the field is not an integer, num is set to 0.
			ok = int.TryParse(split[6], out achievements[index].num);
			index++;
		}
	}

	public void getAchievementPerCent()
	{
		// n advances in every branch, so it always equals p and slot p is computed from entry p.
		int n = 0;
		for (int p = 0; p < 10; ++p) 
		{
			switch (achievements[n].type) 
			{
				case achievementType.COMPLETEXSECTIONS: 	
					int num = PlayerProgress.GetNumberOfSectionsCompleted(); 
					int req = achievements[n].num; 
					// Integer division truncates, so 7 sections done against a target of 20 gives
					// 700 / 20 = 35. A target of 0 throws DivideByZeroException.
					achievementPerCent[p] = ((num * 100) / req); 
					n++;
					break;
				case achievementType.SOLVEXSQUARES: 		
					num = PlayerProgress.GetNumberOfSquaresFound(); 
					req = achievements[n].num; 
					achievementPerCent[p] = ((num * 100) / req); 
					n++;				
					break;
				case achievementType.MEDIUMPUZZLES: 		
					num = PlayerProgress.GetNumberOfMediumCompleted(); 
					req = achievements[n].num; 
					achievementPerCent[p] = ((num * 100) / req); 
					n++;				
					break;
				case achievementType.HARDPUZZLES: 			
					num = PlayerProgress.GetNumberOfHardCompleted();
					req = achievements[n].num; 
					achievementPerCent[p] = ((num * 100) / req); 
					n++;				
					break;
				case achievementType.SUPERHARDPUZZLES: 	
					num = PlayerProgress.GetNumberOfSuperHardCompleted(); 
					req = achievements[n].num; 
					achievementPerCent[p] = ((num * 100) / req); 
					n++;				
					break;
				// For an INVALIDTYPE entry, slot p keeps whatever value it held before, which is 0
				// initially.
				default: n ++; break;
			}

			if (achievementPerCent[p] > 100)
			{
				achievementPerCent[p] = 100;
			}
		}
	}

	public void seeIfAchievement()
	{
		int n = 0;
		// Ends as the index of the last achievement won in this pass, or 0 if none was won.
		// Several can be won in one call, and each queues its own popup.
		whichAchievement = 0;
		for (int p = 0; p < 10; ++p) 
		{
			switch (achievements[n].type) 
			{
				case achievementType.SOLVEXSQUARES: 		
					// The GetAchievementWon check together with SetAchievementWon means each
					// achievement is awarded once; later passes skip it even while the target
					// stays met.
					if ((PlayerProgress.GetAchievementWon(n) == 0) && (PlayerProgress.GetNumberOfSquaresFound() >= achievements[n].num))
					{
						PlayerProgress.SetAchievementWon(n);
						whichAchievement = n;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_X_WORDS_FOUND, false);
					}
					n++;
					break;
				case achievementType.COMPLETEXSECTIONS: 	
					if ((PlayerProgress.GetAchievementWon(n) == 0) && (PlayerProgress.GetNumberOfSectionsCompleted() >= achievements[n].num))
					{		
						PlayerProgress.SetAchievementWon(n);
						whichAchievement = n;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND, false);
					}
					n++;
					break;
				case achievementType.MEDIUMPUZZLES: 		
					if ((PlayerProgress.GetAchievementWon(n) == 0) && (PlayerProgress.GetNumberOfMediumCompleted() >= achievements[n].num))
					{
						PlayerProgress.SetAchievementWon(n);
						whichAchievement = n;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_STARTWITHA, false);
					}
					n++;
					break;
				case achievementType.HARDPUZZLES: 			
					if ((PlayerProgress.GetAchievementWon(n) == 0) && (PlayerProgress.GetNumberOfHardCompleted() >= achievements[n].num))
					{
						PlayerProgress.SetAchievementWon(n);
						whichAchievement = n;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_3LETTERS, false);
					}
					n++;
					break;
				case achievementType.SUPERHARDPUZZLES: 	
					if ((PlayerProgress.GetAchievementWon(n) == 0) && (PlayerProgress.GetNumberOfSuperHardCompleted() >= achievements[n].num))
					{
						PlayerProgress.SetAchievementWon(n);
						whichAchievement = n;
						Popup.comp.QueueAPopup(Popup.popupid.ACHIEVEMENT_11LETTERS, false);
					}
					n++;				
					break;
				default: n ++; break;
			}
		}
	}
}
