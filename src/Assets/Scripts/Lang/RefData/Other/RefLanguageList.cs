/*
 * One localized text row: an id with its text for each language.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageData
{
	public int ItemId;

	public string Name;

	public string English;

	public string Traditional;
}
