/*
 * Splits a block of text into lines and can keep only those whose starts match given prefixes.
 * Lines reads through a StringReader, so line endings are removed. The ignore list is applied
 * before the require list.
 */
using UnityEngine;
using System.Collections;
using System.IO;

namespace Dravevia
{
    public static class TextUtils
    {
        /// <summary>
        /// Prefix filter options; either array may be null to skip that test.
        /// </summary>
        public class LineFilter
        {
            public class StartsWith
            {
                public string[] m_Ignore;
                public string[] m_Require;
            }
            public StartsWith m_StartsWith = new StartsWith();
        }

        public static string[] Lines(string text)
        {
            LineFilter filter = null;
            return Lines(text, filter);
        }

        /// <summary>
        /// With no filter every line is kept, and empty text gives an empty array. When m_Require
        /// is set it decides alone: a line that matches an ignore prefix is still kept if it also
        /// matches a require prefix, and a line that matches no require prefix is dropped.
        /// </summary>
        public static string[] Lines(string text, LineFilter filter)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            StringReader reader = new StringReader(text);
            // Peek returns -1 only at the end of the text, so no empty line is returned after a
            // final line break.
            while (reader.Peek() != -1)
            {
                bool shouldAdd = true;
                string line = reader.ReadLine();
                if (filter != null)
                {
                    if (filter.m_StartsWith.m_Ignore != null)
                    {
                        foreach (string ignoreKey in filter.m_StartsWith.m_Ignore)
                        {
                            if (line.StartsWith(ignoreKey))
                            {
                                shouldAdd = false;
                                break;
                            }
                        }
                    }
                    if (filter.m_StartsWith.m_Require != null)
                    {
                        shouldAdd = false;
                        foreach (string requireKey in filter.m_StartsWith.m_Require)
                        {
                            if (line.StartsWith(requireKey))
                            {
                                shouldAdd = true;
                                break;
                            }
                        }
                    }
                }
                if (shouldAdd)
                {
                    list.Add(line);
                }
            }
            return list.ToArray(typeof(string)) as string[];
        }

    }

}
