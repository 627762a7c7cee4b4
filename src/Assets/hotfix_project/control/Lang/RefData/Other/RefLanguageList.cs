/*
 * Serves the localized text table: lookup of a row by id, text in the current language with
 * optional formatting, and a helper that swaps spaces for no-break spaces.
 */
using System;
using UnityEngine;

public class RefLanguageList : BaseRefDataSingleton<RefLanguageList, LanguageData>
{
	protected override string AssetPath
	{
		get
		{
			return "Language";
		}
	}

	public LanguageData Get(int ItemId)
	{
		int count = this.refList.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.refList[i].ItemId == ItemId)
			{
				return this.refList[i];
			}
		}
		return null;
	}

	public string GetNewLanguage(int _Id, params object[] _arg)
	{
		string text = "";
		// Uses the first row with the id: Name for Chinese or Chinese2, English for English and
		// Name for anything else. An unknown id leaves the text empty.
		for (int i = 0; i < this.refList.Count; i++)
		{
			if (this.refList[i].ItemId == _Id)
			{
				bool flag = GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2";
				if (flag)
				{
					text = this.refList[i].Name;
					break;
				}
				bool flag2 = GameDataManager.SystemLanguage == "English";
				if (flag2)
				{
					text = this.refList[i].English;
					break;
				}
				bool flag3 = GameDataManager.SystemLanguage == "Chinese2";
				if (flag3)
				{
					text = this.refList[i].Traditional;
					break;
				}
				text = this.refList[i].Name;
				break;
			}
		}
		bool flag4 = _arg.Length == 0;
		string result;
		if (flag4)
		{
			result = text;
		}
		else
		{
			result = string.Format(text, _arg);
		}
		return result;
	}

	private static readonly string no_breaking_space = string.Concat(new char[]
	{
		'\u00a0'
	});

	public static string ClearSpace(string str)
	{
		bool flag = str.Contains(" ");
		string result;
		if (flag)
		{
			// U+00A0 keeps words together wherever text layout follows Unicode line-break rules.
			result = str.Replace(" ", RefLanguageList.no_breaking_space);
		}
		else
		{
			result = str;
		}
		return result;
	}
}
