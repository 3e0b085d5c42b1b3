/*
 * Finds banned words in text. Keys of two or more characters go into a trie of nested TrieFilter
 * nodes, where a '\0' entry marks the end of a word. Single-character keys are kept in a list and
 * match only when the whole text is that character. FindOne scans start positions from left to
 * right and returns the shortest word found at the first position that has one.
 */
using System;
using System.Collections.Generic;

public class TrieFilter
{
	private static TrieFilter _instance = null;

	private Dictionary<char, TrieFilter> m_values;

	private List<string> _singleList = new List<string>();

	public static TrieFilter Instance
	{
		get
		{
			if (TrieFilter._instance == null)
			{
				TrieFilter._instance = new TrieFilter();
			}
			return TrieFilter._instance;
		}
	}

	public TrieFilter()
	{
		this.m_values = new Dictionary<char, TrieFilter>();
	}

	private TrieFilter(char key)
	{
		this.m_values = new Dictionary<char, TrieFilter>();
	}

	public void AddKey(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return;
		}
		if (key.Length == 1)
		{
			if (!this._singleList.Contains(key))
			{
				this._singleList.Add(key);
			}
		}
		else
		{
			TrieFilter node = this;
			foreach (char c in key)
			{
				TrieFilter child;
				if (!node.m_values.TryGetValue(c, out child))
				{
					child = new TrieFilter(c);
					node.m_values.Add(c, child);
				}
				node = child;
			}
			// Only the presence of the '\0' key is checked by FindOne, so the null value is never
			// read. For example, "ab" is stored as root['a']['b']['\0'].
			node.m_values['\0'] = null;
		}
	}

	public string FindOne(string text)
	{
		if (text == null)
		{
			return string.Empty;
		}
		if (text != null && text.Length == 1 && this._singleList.Contains(text))
		{
			return text;
		}
		for (int i = 0; i < text.Length; i++)
		{
			TrieFilter node;
			if (this.m_values.TryGetValue(text[i], out node))
			{
				// Starts at i+1 because the root lookup already matched text[i]. Example: with
				// keys "ab" and "abc", the text "xabc" returns "ab" at i=1.
				for (int j = i + 1; j < text.Length; j++)
				{
					TrieFilter child;
					if (!node.m_values.TryGetValue(text[j], out child))
					{
						break;
					}
					if (child.m_values.ContainsKey('\0'))
					{
						return text.Substring(i, j + 1 - i);
					}
					node = child;
				}
			}
		}
		return string.Empty;
	}
}
