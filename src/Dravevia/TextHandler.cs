/*
 * Loads localised strings from a tab-separated text table and returns them by key. Each setup call
 * resets all state and scans the lines. It reads the header row once to learn the language columns
 * and choose the column for the requested language. It then stores the text of every key that ends
 * in "mess" from that column. GetString lowercases the label and searches the stored chunks in
 * insertion order. One of the setup overloads must run before any lookup, or the chunk list is
 * still null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Dravevia
{
    public static class TextHandler
    {
        /// <summary>
        /// Becomes true once either setup overload has run, because both assign m_Dictionary first.
        /// It does not show whether any token was stored.
        /// </summary>
        public static bool isReady
        {
            get { return m_Dictionary != null; }
        }

        static Dictionary<string, string> m_Dictionary = null;
        /// <summary>
        /// Tokens are spread across dictionaries of at most 256 entries each, and AddToken appends
        /// a new one when the last is full.
        /// </summary>
        static List<Dictionary<string, string>> m_DictionaryList = null;
        static Dictionary<string, string> m_LastDictionary = null;
		/// <summary>
		/// Number of language columns found in the header row; languagenames holds their names in
		/// column order and has room for 20.
		/// </summary>
		static public int NumberOfLanguages = 0;
		static public string[] languagenames = new string[20];

        public static void SetUpTextFile(TextAsset file, string language)
        {
			// Column that values are read from. It stays 1, the first column after the key, until
			// the header names the requested language, so rows before the header and unknown
			// languages both read column 1.
			int index = 1;
            m_Dictionary = new Dictionary<string, string>();
            m_DictionaryList = new List<Dictionary<string, string>>(1);
            m_LastDictionary = null;

            // A null asset falls back to a text resource loaded by name through Resources.
            if (file == null)
            {
				string textfilestring = "TGtext";
                file = (TextAsset)Resources.Load(textfilestring, typeof(TextAsset));
            }
			
            // New technique for parsing the text file.
            // Do not call this at runtime, it is very slow.

            string[] lines = TextUtils.Lines(file.text);
            int readstate = 0;
            foreach (string line in lines)
            {
                if (line.StartsWith("//"))
                {
                    continue;
                }
                // Empty fields are kept so that column positions line up with the header row.
                string[] words = line.Split(new[] { '\t' }, System.StringSplitOptions.None);
                int numberColumns = words.Length;
                if (numberColumns > 1)
                {


					// The header match is case-sensitive, and readstate makes it happen only once
					// per call.
					if (readstate == 0 && words[0] == "langageheadingsMess")
					{
						//right so we are reading a language file
						
						NumberOfLanguages = 0;
						bool isnotnum = true;
						
						// Scans header columns left to right until one parses as an integer; e.g.
						// "key\tEnglish\tFrench\t1" gives two languages. The row must contain such
						// a column, or indexing runs past its end.
						while (isnotnum)
						{
							string tempstring = words[NumberOfLanguages+1];
							int tempnum = 0;
							bool statusnum = false;
							statusnum = int.TryParse(tempstring, out tempnum);
							if (statusnum == false)
							{
								// not a num so we know it is a valid language string
								languagenames[NumberOfLanguages] = tempstring;
								NumberOfLanguages++;
							}
							else
							{
								isnotnum = false;
							}
						}
						
						//now figure out which language we are using
						// language string is the index of the language row on the file
						for (int i = 0; i < NumberOfLanguages; i++)
						{
							if (languagenames[i] == language)
							{
								// Column 0 is the key, so language i sits in column i + 1, and
								// "French" above gives index 2. If a name repeats, the last match
								// wins.
								index = i + 1;
							}
						}

						readstate = 1;
					}
					// Keys are stored lowercase and only those ending in "mess" become tokens, so
					// this header row is itself stored under its lowercased key.
					string key = words[0].ToLower();

					if (key.EndsWith("mess"))
					{
					    // Every token row needs at least index + 1 columns.
					    AddToken(key, words[index]);
				    }
                }
            }
        }
		
		
		// MY OWN LOCALISATION CODE
        public static void SetUpTextFile(string filetext, string language)
        {
			// Same parsing as the TextAsset overload, but on a string already in memory and with a
			// different header key.
			int index = 1;
            m_Dictionary = new Dictionary<string, string>();
            m_DictionaryList = new List<Dictionary<string, string>>(1);
            m_LastDictionary = null;

            // New technique for parsing the text file.
            // Do not call this at runtime, it is very slow.

            string[] lines = TextUtils.Lines(filetext);
            int readstate = 0;
            foreach (string line in lines)
            {
                if (line.StartsWith("//"))
                {
                    continue;
                }
                string[] words = line.Split(new[] { '\t' }, System.StringSplitOptions.None);
                int numberColumns = words.Length;
                if (numberColumns > 1)
                {


					if (readstate == 0 && words[0] == "languagefilenames")
					{
						//right so we are reading a language file
						
						NumberOfLanguages = 0;
						bool isnotnum = true;
						
						while (isnotnum)
						{
							string tempstring = words[NumberOfLanguages+1];
							int tempnum = 0;
							bool statusnum = false;
							statusnum = int.TryParse(tempstring, out tempnum);
							if (statusnum == false)
							{
								// not a num so we know it is a valid language string
								languagenames[NumberOfLanguages] = tempstring;
								NumberOfLanguages++;
							}
							else
							{
								isnotnum = false;
							}
						}
						
						//now figure out which language we are using
						// language string is the index of the language row on the file
						for (int i = 0; i < NumberOfLanguages; i++)
						{
							if (languagenames[i] == language)
							{
								index = i + 1;
							}
						}

						readstate = 1;
					}
					// The "languagefilenames" header does not end in "mess", so unlike in the
					// other overload it is not stored as a token.
					string key = words[0].ToLower();

					if (key.EndsWith("mess"))
					{
					    AddToken(key, words[index]);
				    }
                }
            }
        }
		
		
        static void AddToken(string key, string token)
        {
            // Starts a fresh chunk on first use after a reset, or when the current chunk reaches
            // 256 entries.
            if (m_LastDictionary == null || m_LastDictionary.Count == 256)
            {
                m_LastDictionary = new Dictionary<string, string>();
                m_DictionaryList.Add(m_LastDictionary);
            }
            // Duplicate keys are ignored, so the first row seen for a key wins.
            if (GetToken(key) != null)
            {
                return;
            }
            m_LastDictionary.Add(key, token);
        }

        static string GetToken(string key)
        {
            // Linear search over the chunks in insertion order; gives null when no chunk has the
            // key.
            foreach (Dictionary<string, string> dictionary in m_DictionaryList)
            {
                if (dictionary.ContainsKey(key))
                    return dictionary[key];
            }
            return null;
        }

        public static string GetString(string label)
        {
            string label2 = label.ToLower();
            string token = GetToken(label2);
            if (token == null)
            {
               // A missing label returns a fixed placeholder instead of null, so callers always
               // get a string.
               token = "@@@@";
            }
			
            return token;
        }


        /// <summary>
        /// Coroutine that yields one frame at a time until a setup overload has run.
        /// </summary>
        public static IEnumerator WaitUntilReady()
        {
            while (!isReady)
            {
                yield return null;
            }
        }
    }
}
