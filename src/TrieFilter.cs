using System;
using System.Collections.Generic;

/// <summary>
/// Forbidden-word trie. One-character words are kept in _singleList, longer words in the tree.
/// </summary>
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
			TrieFilter trieFilter = this;
			foreach (char c in key)
			{
				TrieFilter trieFilter2;
				if (!trieFilter.m_values.TryGetValue(c, out trieFilter2))
				{
					trieFilter2 = new TrieFilter(c);
					trieFilter.m_values.Add(c, trieFilter2);
				}
				trieFilter = trieFilter2;
			}
			// A '\0' key with a null child marks the end of a word, so a word can end at a node
			// that also continues into longer words.
			trieFilter.m_values['\0'] = null;
		}
	}

	public string FindOne(string text)
	{
		if (text == null)
		{
			return string.Empty;
		}
		// A one-character word matches only when the whole text is that character.
		if (text != null && text.Length == 1 && this._singleList.Contains(text))
		{
			return text;
		}
		for (int i = 0; i < text.Length; i++)
		{
			TrieFilter trieFilter;
			if (this.m_values.TryGetValue(text[i], out trieFilter))
			{
				// Returns the first hit from the leftmost start, which is the shortest word
				// starting there. End markers are only checked from the second character on, since
				// tree words have at least two.
				for (int j = i + 1; j < text.Length; j++)
				{
					TrieFilter trieFilter2;
					if (!trieFilter.m_values.TryGetValue(text[j], out trieFilter2))
					{
						break;
					}
					if (trieFilter2.m_values.ContainsKey('\0'))
					{
						return text.Substring(i, j + 1 - i);
					}
					trieFilter = trieFilter2;
				}
			}
		}
		return string.Empty;
	}
}
