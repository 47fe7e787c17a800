/*
 * Static key-value store for tab-separated configuration text. Either Init overload replaces the
 * dictionary, skips lines starting with //, and maps each line's lowercased first field to its
 * remaining fields. The TextAsset overload loads the "config" resource when given null. Lookups
 * lowercase the key, so matching ignores case. Missing keys yield an empty string, 0 or 0f, and
 * isReady becomes true once Init has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Dravevia {
	public static class ConfigHandler {
		/// <summary>
		/// Null until Init runs; any lookup before then throws NullReferenceException.
		/// </summary>
		private static Dictionary<string,string[]> m_Dictionary = null;
		
		public static bool isReady { get { return !(m_Dictionary == null); } }
		
		public static void Init(TextAsset file) {
			m_Dictionary = new Dictionary<string, string[]>();
			
			if(file == null) {
				string sfile = "config";
				file = (TextAsset)Resources.Load(sfile, typeof(TextAsset));
			}
			
			string[] aLines = TextUtils.Lines(file.text);
			foreach(string line in aLines) {
				if(line.StartsWith("//"))
					continue;
				
				// For example, "AmazonBannersOn\t1" stores key "amazonbannerson" with values
				// ["1"]. Empty fields are dropped, so double tabs shift later values left.
				string[] aValues = line.Split(new char[] {'\t'}, StringSplitOptions.RemoveEmptyEntries);
				int l = aValues.Length;
				if(l > 1) {
					string sKey = aValues[0].ToLower();
					string[] aKey = new string[l-1];
					for(int i=1; i<l; ++i)
						aKey[i-1] = aValues[i];
					// A duplicate key, after lowercasing, throws ArgumentException and stops Init
					// part way, keeping the entries added so far.
					m_Dictionary.Add(sKey, aKey);
				} else if(l == 1) {
					// something went wrong! no key?
				}
			}
		}
		
		public static void Init(string filetext) {
			m_Dictionary = new Dictionary<string, string[]>();
			string[] aLines = TextUtils.Lines(filetext);
			
			foreach(string line in aLines) {
				if(line.StartsWith("//"))
					continue;

				string[] aValues = line.Split(new char[] {'\t'}, StringSplitOptions.RemoveEmptyEntries);
				int l = aValues.Length;
				if(l > 1) {
					string sKey = aValues[0].ToLower();
					string[] aKey = new string[l-1];
					for(int i=1; i<l; ++i)
						aKey[i-1] = aValues[i];
					m_Dictionary.Add(sKey, aKey);
				} else if(l == 1) {
					// something went wrong! no key?
				}
			}
		}
		
		public static bool KeyExists(string key) {
			key = key.ToLower();
			return m_Dictionary.ContainsKey(key);
		}
			
		public static string GetString(string key) {
			return GetString(key, 0);	
		}
		
		public static string GetString(string key, int index) {
			if(KeyExists(key)) {
				key = key.ToLower();
				string[] aKeys = m_Dictionary[key];
				// An index past the stored values throws IndexOutOfRangeException.
				string sValue = aKeys[index];
				return sValue;
			}
			return string.Empty;
		}
		
		public static int GetInt(string key) {
			return GetInt(key, 0);	
		}
		
		public static int GetInt(string key, int index) {
			string sKey = GetString(key, index);
			int iValue = 0;
			// A missing key or an unparsable value gives 0, so an absent AmazonBannersOn reads as
			// off.
			int.TryParse(sKey, out iValue);
			return iValue;
		}
			
		public static float GetFloat(string key) {
			return GetFloat(key, 0);	
		}
		
		public static float GetFloat(string key, int index) {
			string sKey = GetString(key, index);
			float fValue = 0f;
			// The config is written with a dot, whatever the device's language.
			float.TryParse(sKey, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fValue);
			return fValue;
		}
		
		public static IEnumerator WaitUntilReady() {
			while(!isReady) yield return null;
		}
	}
}// namespace
