/*
 * Builds a map of 19 by 19 Sudoku grids and answers questions about it. Start fills fixed template
 * grids and a fixed random seed. setupSudokuPuzzles then reads tab-separated rows to give each of
 * the 361 puzzles a difficulty value, a token cost and a section reward, and also fills the trophy
 * and quest reward tables. MakeAllThePuzzles turns each position's template into a reordered grid
 * with its own repeatable seed and writes it into a shared 171 by 171 answer array. The getters,
 * the trophy lookup and the quest checks read that array, and setup must run before generation
 * because templates are picked by difficulty.
 */
using System;
using System.Text;
using Dravevia;

using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class TextDataCreator : MonoBehaviour 
{
	/// <summary>
	/// State of the static random generator, shared by every caller. Both halves must stay nonzero,
	/// because a zero half stays zero forever.
	/// </summary>
	private static uint m_w;
	private static uint m_z;

	/// <summary>
	/// Set in Awake so that other code can reach the active instance through comp.
	/// </summary>
	private static TextDataCreator m_component = null;

	/// <summary>
	/// Template grids for each difficulty band, filled in Start. Their lengths limit which
	/// difficulty values can be used.
	/// </summary>
	private static string[] easy9 = new string[2];
	private static string[] medium9 = new string[6];
	private static string[] hard9 = new string[4];
	private static string[] nishio9 = new string[2];
	
	public static TextDataCreator comp
	{
		get
		{        
			return m_component;
		}
	}
	
	void Awake()
	{
		m_component = this;
	}
	
	/// <summary>
	/// Answers for the whole map as one 171 by 171 grid (19 puzzles of 9 cells each way), stored
	/// row by row: 171 * 171 = 29241.
	/// </summary>
	private char[] gridAnswers = new char[29241];

	
	// Use this for initialization
	void Start () 
	{
		// Fixed starting state; MakeASinglePuzzle reseeds for each position anyway.
		m_w = 521288629u;
		m_z = 362436069u;
	
		easy9[0] = "8b7f53d914ic1276h5ae6ih4b7cbh4396eag5g9hd136236a57bid8i3h41e7b66abg398e4g45bfhaci";
		easy9[1] = "e8g619db3fa9db3eg842ce876a985674bci1ic21ef7hdg4ai382652f589da373id2g18ef1gh3f5i4b";
	
		medium9[0] = "cea68gd9224h3ia56g9gfb5dcahfi2h1egcd5c74269h1hadg3i2efdfia7chb5a25id8f7378ce62adi";
		medium9[1] = "f2i51gd38ead6chb9gh7329dfaebf5g8c9dag4ai2eh6cci8a4f5gbahbcf975dd5fhg1cbi93gd52a8f";
		medium9[2] = "6ieb7cah4bcg1hd9f58daf95g23ge6hd2c914a2eci6g8c8i7fa5db92d31ghe6ag8de6bci5fci2hda7";
		medium9[3] = "8cigafb5dga28e4ci6f4ec92hga38f9b7a4eaigd3efbhe2d1f8i37ieh64cg1b2fa5g94hcd7cbhaef9";
		medium9[4] = "fb4eci7hae3igh16b48g1bf4eic7dha5b93fa5f3i8d7bb93d7fha5cfe8ag2d94a79bec6hih2fdc1eg";
		medium9[5] = "bag3di5hf3fd1e8b7i95h2g6ac4ah9gb364edge9f1hbcf234h57ia7da5c2i68e3f8igda2hi2fa4ce7";
	
		hard9[0] = "e8fabgi4cgbc469hea4iahecbf7ac59g46bh27i618e3dfd85c21gi9agbdfch5ceb781dif86dcieg1b";
		hard9[1] = "aei7dc8fbbg6ehid31c4hfa2geif24i7hcaei1gb3ef8dehca6d29gdce8bai7f86adig5bcgi2ce6adh";
		hard9[2] = "had9gfec2f5i1234ghg3bhed16i9d8bfecagb7ecdah9fafcgih2d5c91fhbg5deh7439f2a4bfea7ihc";
		hard9[3] = "9e42acfh7f1gedhibchcb7i65dagfc8eab9da2h9g4c6ee4icf2aghbh16c7deidgeabih3f3ifdh57a2";
	
		nishio9[0] = "a43i8f25g6gidbechabhegc1f949fbce4a7hceg6a8idbd1h2gief382a5fgdcigifadchb5e34h9b71f";
		nishio9[1] = "f3h514g2i24ecgia86gaifhbdec1hfd3ebi7c5gi2hf4a4iba6gec8egdhifcab96cbdah75h2a753i6d";		
	}
	
	void Update () 
	{
	}
	
	
	public struct trophyData
	{
		public int collectionnum;
		public string collectionname;
		public int trophynum;
		public int puzzlenum;
		public int rownum;
		public string word;
	}
	
	/// <summary>
	/// Indexed by puzzle number x + y * 19, from 0 to 360.
	/// </summary>
	private int[] DifficultyPerPuzzle = new int[361];
	private int[] TokenCostPerPuzzle = new int[361];
	
	

	/// <summary>
	/// 45 trophies; checkValidQuest treats them as 15 sets of three consecutive entries.
	/// </summary>
	private trophyData[] trophydata = new trophyData[45];
	
	private int[] sectionRewards = new int[361];
	private int[] questRewards = new int[20];
	public void setupSudokuPuzzles()
	{
		bool status;
		string tDataString = "WBSD_Puzzle";
		string dataText = Data.instance.GetText(tDataString);

		Dravevia.TextUtils.LineFilter filter =  new Dravevia.TextUtils.LineFilter();
		int s;
		// Tell line filter method what we want to search for
		s = 0;
		// Each PUZZLETYPE row gives 19 values after its label, filled in file order, so 19 rows
		// fill all 361 entries. Empty fields are dropped by RemoveEmptyEntries, so later columns
		// shift left instead of reading as zero.
		filter.m_StartsWith.m_Require = new string[] {"PUZZLETYPE"};
		string[] stringArray = Dravevia.TextUtils.Lines(dataText,filter);	
		
		foreach (string s1 in stringArray)
		{
			string[] values = s1.Split(new[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < 19; ++i)
			{
				// A field that fails to parse leaves 0, which selects the first easy template.
				status = int.TryParse(values[1 + i],out DifficultyPerPuzzle[s]);
				s++;
			}
		}
		
		int ss = 0;
		filter.m_StartsWith.m_Require = new string[] {"TROPHYDATA"};
		stringArray = Dravevia.TextUtils.Lines(dataText,filter);	
		
		// Trophy rows fill entries in file order, and trophynum is just the row position. Columns
		// 3 and 4 give the puzzle number and the row within that puzzle, which
		// IsSquareaTrophySquare matches against.
		foreach (string s1 in stringArray)
		{
			string[] values = s1.Split(new[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			status = int.TryParse(values[1],out trophydata[ss].collectionnum);
			trophydata[ss].collectionname = values[2];
			trophydata[ss].trophynum = ss;
			
			
			status = int.TryParse(values[3],out trophydata[ss].puzzlenum);
			status = int.TryParse(values[4],out trophydata[ss].rownum);
			trophydata[ss].word = values[5];
			
			ss++;
		}
		
		
		s = 0;
		// Tell line filter method what we want to search for
		filter.m_StartsWith.m_Require = new string[] {"TOKENCOST"};
		stringArray = Dravevia.TextUtils.Lines(dataText,filter);	
		
		foreach (string s1 in stringArray)
		{
			string[] values = s1.Split(new[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < 19; ++i)
			{
				status = int.TryParse(values[1 + i],out TokenCostPerPuzzle[s]);
				s++;
			}
		}
		
		s = 0;
		// Tell line filter method what we want to search for
		filter.m_StartsWith.m_Require = new string[] {"SECTIONREWARDS"};
		stringArray = Dravevia.TextUtils.Lines(dataText,filter);	
		
		foreach (string s1 in stringArray)
		{
			string[] values = s1.Split(new[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < 19; ++i)
			{
				status = int.TryParse(values[1 + i],out sectionRewards[s]);
				s++;
			}
		}
		
		// Tell line filter method what we want to search for
		filter.m_StartsWith.m_Require = new string[] {"QUESTREWARDS"};
		stringArray = Dravevia.TextUtils.Lines(dataText,filter);	
		
		foreach (string s1 in stringArray)
		{
			string[] values = s1.Split(new[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			// Each QUESTREWARDS row overwrites all 20 entries, so the last such row wins.
			for (int i = 0; i < 20; ++i)
			{
				status = int.TryParse(values[1 + i],out questRewards[i]);
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Generates every position row by row and needs setupSudokuPuzzles to have run first.
	/// </summary>
	public void MakeAllThePuzzles()
	{
		for (int y = 0; y < 19; y++)
		{
			for (int x = 0; x < 19; x++)
			{
				MakeASinglePuzzle(x,y);
			}
		}
	}
	
	/// <summary>
	/// Counts template characters at or below '9' as clues. Only the template is read, so the count
	/// matches the reordered grid. The difficulty value must fall in one of the bands and point to
	/// an existing template.
	/// </summary>
	public int GetNumCluesForAPuzzle(int x, int y)
	{
		string puzzle = string.Empty;
		int temp = DifficultyPerPuzzle[x+ y * 19 ];
	
		// Band choice: e.g. 12 selects medium9[2], 101 selects hard9[1] and 901 selects
		// nishio9[1].
		if (temp < 10) 
		{
			puzzle = easy9[temp];
		}
		if (temp >= 10 && temp < 100)
		{
			puzzle = medium9[temp-10];
		}
		if (temp >= 100 && temp < 200 )
		{
			puzzle = hard9[temp-100];			
		}
		if (temp >= 900)
		{
			puzzle = nishio9[temp-900];
		}
		int numClues = 0;
		// now add in the data JUST for this particular puzzle
		
		for (int xx =0; xx < 81; xx++)
		{
			// add in the current clues to the scene
			char tmp = puzzle.Substring(xx,1).ToCharArray()[0];
			
			if (tmp <= '9')
			{
				numClues++;
			}
		}
		return numClues;
	}

	// ----------------------- GENERATION OF THE SUDOKU PUZZLES
	
	
	public void MakeASinglePuzzle(int x, int y)
	{
		// Copies the template chosen by the same bands as GetNumCluesForAPuzzle. It then applies a
		// seeded run of symbol relabelling, row, column, band and stack swaps, and an optional
		// transpose before storing the grid.
		char[] tempChar = new char[81];
		
		string puzzle = string.Empty;
		int temp = DifficultyPerPuzzle[x+ y * 19 ];
		
		if (temp < 10) 
		{
			puzzle = easy9[temp];
		}
		if (temp >= 10 && temp < 100)
		{
			puzzle = medium9[temp-10];
		}
		if (temp >= 100 && temp < 200 )
		{
			puzzle = hard9[temp-100];			
		}
		if (temp >= 900)
		{
			puzzle = nishio9[temp-900];
		}

		
		
		for (int k = 0; k < 81; k++)
		{
			tempChar[k] = puzzle.Substring(k, 1).ToCharArray()[0];
		}
		
		// Seeding from the position gives each puzzle the same result on every run, and adding 1
		// keeps both seeds nonzero so SetSeed applies them. The number and order of random draws
		// below must not change, or every generated grid changes.
		SetSeed((uint)(x+1), (uint)(y+1));

		// A permutation of 0..8, mixed by 21 random swaps.
		char[] oneToNineShuffle = new char[9]{(char)0,(char)1,(char)2,(char)3,(char)4,(char)5,(char)6,(char)7,(char)8};

		//first shuffle the 1-9 in the puzzle
		for (int j = 0; j <=20; j++)
		{
			int a = GetIntRandomRange(0,9);
			int b = GetIntRandomRange(0,9);
			char c = oneToNineShuffle[a];
			oneToNineShuffle[a] = oneToNineShuffle[b];
			oneToNineShuffle[b] = c;
		}
		for (int ii=0;ii<81;ii++)
		{
			// Digit and letter characters are relabelled through the same permutation. For
			// example, '3' reads entry 2 and becomes that entry plus '1'. Letters use 'a' as their
			// base, so getNumberAnswer still maps each letter to the same digit.
			if (tempChar[ii]<58)
			{
				tempChar[ii] = (char)(oneToNineShuffle[tempChar[ii]-49]+49);
			}
			if (tempChar[ii]>=96)
			{
				tempChar[ii] = (char)(oneToNineShuffle[tempChar[ii]-97]+97);
			}
		}
		

		for (int j = 0; j < 10; j++)
		{
			//shuffle the rows
			int Randblock = GetIntRandomRange(0,3)*3;
			int Randrow1 = GetIntRandomRange(0,3);
			int Randrow2 = GetIntRandomRange(0,3);
			for (int i = 0; i < 9; i++)
			{
				char cTemp = tempChar[((Randblock) + (Randrow1))*9+i];
				tempChar[((Randblock) + (Randrow1))*9+i] = tempChar[((Randblock) + (Randrow2))*9+i];
				tempChar[((Randblock) + (Randrow2))*9+i] = cTemp;
			}		
		}


		for (int j = 0; j < 10; j++)
		{
			//shuffle the columns
			int Randblock = GetIntRandomRange(0,3)*3;
			int Randcolumn1 = GetIntRandomRange(0,3);
			int Randcolumn2 = GetIntRandomRange(0,3);
			for (int i = 0; i < 9; i++)
			{
				char cTemp = tempChar[((Randblock) + (Randcolumn1))+9*i];
				tempChar[((Randblock) + (Randcolumn1))+9*i] = tempChar[((Randblock) + (Randcolumn2))+9*i];
				tempChar[((Randblock) + (Randcolumn2))+9*i] = cTemp;
			}
				
		}
		
		for (int j = 0; j < 5; j++)
		{
			// shuffle rows of grid
			int Randrow1 = GetIntRandomRange(0,3)*3;
			int Randrow2 = GetIntRandomRange(0,3)*3;
			for (int i = 0; i < 9*3; i++)
			{
				char cTemp = tempChar[Randrow1*9+i];
				tempChar[Randrow1*9+i] = tempChar[Randrow2*9+i];
				tempChar[Randrow2*9+i] = cTemp;
			}
		}

		for (int j = 0; j < 5; j++)
		{
			// shuffle cols of grid
			int Randcol1 = GetIntRandomRange(0,3) * 3; //this because there are 3 grids in a row
			int Randcol2 = GetIntRandomRange(0,3) * 3;
			// Swaps whole stacks of three columns, one column at a time.
			for (int t = 0; t < 3; t++)
			{
				for (int i=0; i<9; i++)
				{
					char cTemp = tempChar[Randcol1+t+9*i];
					tempChar[Randcol1+t+9*i] = tempChar[Randcol2+t+9*i];
					tempChar[Randcol2+t+9*i] = cTemp;
				}
			}
		}

		//transpose the puzzle?
		char[] backUpChar = new char[81];
		
		// Half the time the grid is mirrored across its diagonal, reading from a copy so that no
		// cell is read after it has been overwritten.
		int randTranspose = GetIntRandomRange(0,2);
		if (randTranspose == 1)//transpose!
		{
			for (int i = 0; i < 81; i++)
			{
				backUpChar[i] = tempChar[i];
			}
			for (int i = 0; i < 9; i++)
			{
				for (int j = 0; j < 9; j++)
				{
					tempChar[9*i+j] = backUpChar[9*j+i];
				}
			}	
		}
		
		// save the puzzle as the answers for the sudoku grid puzzle
		for (int Row = 0; Row < 9; Row++)
		{
			for (int i = 0; i < 9; i++)
			{
				// Position in the shared 171-wide grid; e.g. x = 1, y = 0, Row = 2, i = 0 gives 9
				// + 2 * 171 = 351.
				int editot = (x * 9) + i + (((y * 9) + Row) * 9 * 19);
				gridAnswers[editot] = tempChar[i + Row * 9];
				// Cells holding a digit character are marked in the player's solved-grid status.
				if (tempChar[i + Row * 9] <= '9')
				{
					PlayerProgress.SetSolvedGridStatus(editot,'\u0001',true);
				}
			}
		}

	}
	

	
	
	public char getAnswer(int num)
	{
		// Positions past the end of the grid return 'A' instead of reading out of range.
		if (num >= 29241)
		{
			return 'A';
		}
		return gridAnswers[num];
	}
	
	public char getNumberAnswer(int num)
	{
		if (num >= 29241)
		{
			return 'A';
		}
		char tChar = gridAnswers[num];
		if (tChar <= '9') return tChar;
		// Letter cells become the matching digit; e.g. 'c' gives '3'.
		return (char)(tChar-'a' +'1');
	}
	
	public string getName(int puzzle)
	{
		return "hello";
	}
	public string getTrophyWord(int wordNum)
	{
		return Dravevia.TextHandler.GetString(trophydata[wordNum].word);
	}
	
	public string getTrophyWordNoSpaces(int wordNum)
	{
		string dirtyWord = getTrophyWord(wordNum);
		string cleanWord = string.Empty;
		
		for (int iii = 0; iii < dirtyWord.Length; iii++)
		{
			string testingNum = dirtyWord.Substring(iii,1);
			// Removes every '^' from the localised word.
			if (testingNum != "^")
			{
				cleanWord += testingNum;
			}
		}
		return cleanWord;
	}
	
	public int IsSquareaTrophySquare(int place)
	{
		int xx;
		int yy;
		int localSquare;
		int bigSquareX;
		// bigSquareX is the row in the 171-wide grid and localSquare is the column. E.g. place 200
		// gives row 1 and column 29, so the puzzle is xx = 29 / 9 + 1 / 9 * 19 = 3 and the row
		// within it is yy = 1.
		bigSquareX = place / 171;
		localSquare = place - bigSquareX * 19 * 9;
		xx = localSquare / 9 + bigSquareX / 9 * 19;
		yy = bigSquareX - bigSquareX / 9 * 9;
		
		// Returns the first trophy on that puzzle and row. It returns -1 when none matches or when
		// the player already owns the first match.
		for (int i = 0; i < 45; i++)
		{
			if (xx == trophydata[i].puzzlenum)
			{
				if (yy == trophydata[i].rownum)
				{
					if (PlayerProgress.GetDoesPlayerOwnTrophy(i)==1)
					{
						return -1;
					}
					else
					{
						return i;
					}
				}
			}
		}
		return -1;
	}
	
	public string GetTrophyCollectionName(int tNum)
	{
		return Dravevia.TextHandler.GetString(trophydata[tNum].collectionname);
	}
	
	
	
	public int getDifficulty(int puzzle)
	{
		//DifficultyPerPuzzle[{0-9}] = Easy                       {10-99} = Medium                      {100-199} = Hard                     {900-1099} = Master
		if (DifficultyPerPuzzle[puzzle] < 10) return 0;
		if (DifficultyPerPuzzle[puzzle] < 100) return 1;
		if (DifficultyPerPuzzle[puzzle] < 200) return 2;
		return 3;
	}
	
	public string getDifficultyString(int puzzle)
	{
		//DifficultyPerPuzzle[{0-9}] = Easy                       {10-99} = Medium                      {100-199} = Hard                     {900-1099} = Master
		if (DifficultyPerPuzzle[puzzle] < 10) return Dravevia.TextHandler.GetString("SDeasyMess");
		if (DifficultyPerPuzzle[puzzle] < 100) return Dravevia.TextHandler.GetString("SDmediumMess"); 
		if (DifficultyPerPuzzle[puzzle] < 200) return Dravevia.TextHandler.GetString("SDhardMess");
		return Dravevia.TextHandler.GetString("SDsuperhardMess");
	}
	public int getTokenCost(int puzzle)
	{
		return TokenCostPerPuzzle[puzzle];
	}
	
	public int getSectionReward(int puzzle)
	{
		return sectionRewards[puzzle];
	}
	
	public int getQuestReward(int questGroup)
	{
		return questRewards[questGroup];
	}
	
	/// <summary>
	/// Returns false when the map or trophies left over cannot meet required. The first six listed
	/// quest types, and any type not listed, always pass.
	/// </summary>
	public bool checkValidQuest(Quests.questType qt, int required, string subtype)
	{
		int localData = 0;
		switch (qt)
		{
			case Quests.questType.FINDXWORDS:
			case Quests.questType.USEREVEALALETTER:
			case Quests.questType.PLAYFORXMOREMINUTES:
			case Quests.questType.EARNXCOINS:
			break;
			
			case Quests.questType.FINDXHORIZONTAL:
			case Quests.questType.FINDXVERTICAL:
			break;
			
			case Quests.questType.COMPLETETHEMEDSECTION: // needs to check for number of puzzles to play
			case Quests.questType.COMPLETEMEDIUMSECTION:
			case Quests.questType.COMPLETEHARDSECTION:
			case Quests.questType.COMPLETESUPERHARDSECTION:
				
				// Sections still unfinished out of 361.
				localData = 361 - PlayerProgress.GetNumberOfSectionsCompleted ();
				if (localData < required)
				{
					return false;
				}
			break;
			
			case Quests.questType.USEPENCILMARKS: // check to see how many puzzles there are left!
			
				localData = 361 - PlayerProgress.GetNumberOfSectionsCompleted ();
				if (localData < required)
				{
					return false;
				}
				
			break;
			
			case Quests.questType.FINDATROPHY: // if all trophies have not been found!
				localData = 45 - PlayerProgress.GetNumberOfTrophiesOwned ();
				if (localData < required)
				{
					return false;
				}
				
			break;
			
			case Quests.questType.COMPLETEATROPHYSET: // count the trophy sets not yet completed
			
				localData = 0;
				// Counts sets of three consecutive trophies that have at least one unowned trophy;
				// break stops a set from being counted twice.
				for (int i = 0; i < 15; i++)
				{
					for (int j = 0; j < 3; j++)
					{
						if (PlayerProgress.GetDoesPlayerOwnTrophy(i*3+j)!=1)
						{
							localData++;
							break;
						}
					}
				}
				if (localData < required)
				{
					return false;
				}
				
			break;
			
			case Quests.questType.COMPLETETOPROW: // check top row
				localData = 0;
				// The top row is puzzles 0 to 18, and the quest is offered only while at least one
				// of them is unsolved.
				for (int i = 0; i < 19; i++)
				{
					if (PlayerProgress.GetStatusOfThisPuzzle(i)== (int)PlayerProgress.statusType.SOLVEDIT)
					{
						localData++;
					}
				}
				if (localData == 19)
				{
					return false;
				}
			break;
			
			case Quests.questType.COMPLETEBOTTOMROW: // check bottom row
			
				localData = 0;
				// The bottom row is puzzles 342 to 360.
				for (int i = 342; i < 361; i++)
				{
					if (PlayerProgress.GetStatusOfThisPuzzle(i)== (int)PlayerProgress.statusType.SOLVEDIT)
					{
						localData++;
					}
				}
				if (localData == 19)
				{
					return false;
				}
			break;
			
			case Quests.questType.COMPLETELEFTCOLUMN: // check left column
				localData = 0;
				for (int ii = 0; ii < 19; ii++)
				{
					// The left column is puzzles 0, 19, 38 and so on.
					if (PlayerProgress.GetStatusOfThisPuzzle(ii*19)== (int)PlayerProgress.statusType.SOLVEDIT)
					{
						localData++;
					}
				}
				if (localData == 19)
				{
					return false;
				}
			break;
			
			
			case Quests.questType.COMPLETERIGHTCOLUMN: // check right column
				localData = 0;
				for (int ii = 0; ii < 19; ii++)
				{
					// The right column is the last puzzle of each row, ii * 19 + 18.
					if (PlayerProgress.GetStatusOfThisPuzzle(ii*19+18)== (int)PlayerProgress.statusType.SOLVEDIT)
					{
						localData++;
					}
				}
				if (localData == 19)
				{
					return false;
				}
			break;
		}
		
		
		return true;
	}
	

	public static void SetSeed(uint u, uint v)
	{
		// Zero seeds are ignored, which keeps both state halves nonzero.
		if (u != 0)
			m_w = u;
		if (v != 0)
			m_z = v;
	}
	
	public static void SetSeed(uint u)
	{
		m_w = u;
	}
	
	public static double GetUniform()
	{
		// 0 <= u < 2^32
		uint u = GetUint();
		// The magic number below is 1/(2^32 + 2). The result is strictly between 0 and 1.
		return (u + 1.0) * 2.328306435454494e-10;
	}

	/// <summary>
	/// Truncation toward zero makes results run from start to end - 1; e.g. (0, 3) with 0.7 gives
	/// 2.
	/// </summary>
	public static int GetIntRandomRange (int start, int end)
	{
		float f = (float)GetUniform();
		return (int) (start + (end - start) * f);
	}
		
	private static uint GetUint()
	{
		// Each half multiplies its low 16 bits by a constant and adds its high 16 bits, and the
		// output joins the two halves. The arithmetic wraps in unsigned 32 bits.
		m_z = 36969 * (m_z & 65535) + (m_z >> 16);
		m_w = 18000 * (m_w & 65535) + (m_w >> 16);
		return (m_z << 16) + m_w;
	}
	
}
