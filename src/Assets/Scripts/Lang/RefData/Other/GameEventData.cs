/*
 * Holds one row of the game event table: a title, a description and up to three choices, each
 * stored as a Chinese and an English text, plus item strings. Every text getter picks the Chinese
 * field for Chinese or Chinese2, the English field for English and the Chinese field otherwise,
 * then formats it with any arguments. The nested EventAction turns an action string into parallel
 * arrays of action types, resolved values and format arguments. While it does this, it reads live
 * player health, attack and gold and draws random equipment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameEventData
{
	public int ID;

	public int Type;

	public int MaxChapter;

	public string IconName;

	public string EventItem1;

	public string EventItem2;

	public string EventItem3;

	public string Title;

	public string TitleEnglish;

	public string Desc;

	public string DescEnglish;

	public string Choice1;

	public string Choice1English;

	public string Choice1Desc;

	public string Choice1DescEnglish;

	public string Choice2;

	public string Choice2English;

	public string Choice2Desc;

	public string Choice2DescEnglish;

	public string Choice3;

	public string Choice3English;

	public string Choice3Desc;

	public string Choice3DescEnglish;

	public string GetTitle(params object[] values)
	{
		string text;
		if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
		{
			text = this.Title;
		}
		else if (GameDataManager.SystemLanguage == "English")
		{
			text = this.TitleEnglish;
		}
		else
		{
			text = this.Title;
		}
		// With no arguments the text is returned as is, so braces in it are never parsed by
		// string.Format.
		if (values.Length == 0)
		{
			return text;
		}
		return string.Format(text, values);
	}

	public string GetDesc(params object[] values)
	{
		string text;
		if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
		{
			text = this.Desc;
		}
		else if (GameDataManager.SystemLanguage == "English")
		{
			text = this.DescEnglish;
		}
		else
		{
			text = this.Desc;
		}
		if (values.Length == 0)
		{
			return text;
		}
		return string.Format(text, values);
	}

	public string GetChoice1(params object[] values)
	{
		string text;
		if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
		{
			text = this.Choice1;
		}
		else if (GameDataManager.SystemLanguage == "English")
		{
			text = this.Choice1English;
		}
		else
		{
			text = this.Choice1;
		}
		if (values.Length == 0)
		{
			return text;
		}
		return string.Format(text, values);
	}

	public string GetChoice2(params object[] values)
	{
		string text;
		if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
		{
			text = this.Choice2;
		}
		else if (GameDataManager.SystemLanguage == "English")
		{
			text = this.Choice2English;
		}
		else
		{
			text = this.Choice2;
		}
		if (values.Length == 0)
		{
			return text;
		}
		return string.Format(text, values);
	}

	public string GetChoice3(params object[] values)
	{
		string text;
		if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
		{
			text = this.Choice3;
		}
		else if (GameDataManager.SystemLanguage == "English")
		{
			text = this.Choice3English;
		}
		else
		{
			text = this.Choice3;
		}
		if (values.Length == 0)
		{
			return text;
		}
		return string.Format(text, values);
	}

	public string GetChoice1Desc(params object[] values)
	{
		string text;
		if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
		{
			text = this.Choice1Desc;
		}
		else if (GameDataManager.SystemLanguage == "English")
		{
			text = this.Choice1DescEnglish;
		}
		else
		{
			text = this.Choice1Desc;
		}
		if (values.Length == 0)
		{
			return text;
		}
		return string.Format(text, values);
	}

	public string GetChoice2Desc(params object[] values)
	{
		string text;
		if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
		{
			text = this.Choice2Desc;
		}
		else if (GameDataManager.SystemLanguage == "English")
		{
			text = this.Choice2DescEnglish;
		}
		else
		{
			text = this.Choice2Desc;
		}
		if (values.Length == 0)
		{
			return text;
		}
		return string.Format(text, values);
	}

	public string GetChoice3Desc(params object[] values)
	{
		string text;
		if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
		{
			text = this.Choice3Desc;
		}
		else if (GameDataManager.SystemLanguage == "English")
		{
			text = this.Choice3DescEnglish;
		}
		else
		{
			text = this.Choice3Desc;
		}
		if (values.Length == 0)
		{
			return text;
		}
		return string.Format(text, values);
	}

	public class EventAction
	{
		public EventAction(string data)
		{
			// Entries are separated by ';' and fields inside an entry by '|': the action name, an
			// optional value, then an optional extra number. The four arrays share one index per
			// entry.
			string[] array = data.ToStrs(';');
			this.Action = new GameEventData.ActionType[array.Length];
			this.Value = new int[array.Length];
			this.DescFormat = new object[array.Length];
			this.ChoiceFormat = new object[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				string[] array2 = array[i].ToStrs('|');
				// Enum.Parse throws when the first field names no ActionType.
				this.Action[i] = (GameEventData.ActionType)Enum.Parse(typeof(GameEventData.ActionType), array2[0]);
				if (array2.Length > 1)
				{
					// Most branches below treat this value as a percent of a live figure, or as a
					// quality or an id, and overwrite it with the result.
					this.Value[i] = array2[1].ToInt();
					if (this.Action[i] == GameEventData.ActionType.Weapon || this.Action[i] == GameEventData.ActionType.Armor)
					{
						// Picks a random equipment row of that type with quality from the value up
						// to 5, then keeps its id and its quality-colored name for both texts.
						EquipData equipData = RefEquipList.Instance.RandomData(this.Action[i].ToString(), this.Value[i], 5);
						this.Value[i] = equipData.Id;
						this.DescFormat[i] = (this.ChoiceFormat[i] = string.Format("<color=#{1}>{0}</color>", equipData.Name_Local, CommonFunction.ColorToHex(CommonFunction.GetQualityColor(equipData.Quality))));
					}
					else if (this.Action[i] == GameEventData.ActionType.Hp)
					{
						// A percent of current health, floored; a loss is capped so at least 1
						// health is left: Health 50 with -100 gives -50, and the cap makes it -49.
						this.Value[i] = Mathf.FloorToInt((float)this.Value[i] * 0.01f * (float)PlayerCtrl.LocalPlayerInstance.Health);
						if (this.Value[i] < 0)
						{
							this.Value[i] = Mathf.Max(this.Value[i], 1 - PlayerCtrl.LocalPlayerInstance.Health);
						}
						// The description shows only the size, without the sign.
						this.DescFormat[i] = Mathf.Abs(this.Value[i]);
					}
					else if (this.Action[i] == GameEventData.ActionType.Gold)
					{
						this.Value[i] = Mathf.FloorToInt((float)this.Value[i] * 0.01f * (float)WndGameConsole.Instance.gold);
						// A result of 0 becomes 1: gold 30 at 2 percent floors 0.6 to 0, which
						// then becomes 1.
						if (this.Value[i] == 0)
						{
							this.Value[i] = 1;
						}
						this.DescFormat[i] = Mathf.Abs(this.Value[i]);
					}
					else if (this.Action[i] == GameEventData.ActionType.HpMax)
					{
						this.Value[i] = Mathf.FloorToInt((float)this.Value[i] * 0.01f * (float)PlayerCtrl.LocalPlayerInstance.ppData.playerMaxHealth);
						this.DescFormat[i] = Mathf.Abs(this.Value[i]);
					}
					else if (this.Action[i] == GameEventData.ActionType.RandomGold)
					{
						// Rolls a random percent that starts at 1 and is bounded by the given
						// value, applies it to current gold and keeps the result at 1 or more.
						this.Value[i] = RandomTool.Range(1, this.Value[i] + 1);
						this.Value[i] = Mathf.FloorToInt((float)this.Value[i] * 0.01f * (float)WndGameConsole.Instance.gold);
						this.DescFormat[i] = (this.Value[i] = Mathf.Max(this.Value[i], 1));
					}
					else if (this.Action[i] == GameEventData.ActionType.Defense)
					{
						this.DescFormat[i] = (this.Value[i] = Mathf.Max(this.Value[i], 1));
					}
					else if (this.Action[i] == GameEventData.ActionType.Equip)
					{
						// An empty type with quality 0 to 4 draws from every row whose
						// EquipTypeInt is below 6. A positive value scales the row's price by that
						// percent for the choice text, and the description count is 1.
						EquipData equipData2 = RefEquipList.Instance.RandomData(string.Empty, 0, 4);
						if (this.Value[i] > 0)
						{
							this.ChoiceFormat[i] = Mathf.FloorToInt((float)this.Value[i] * 0.01f * (float)equipData2.Price);
						}
						else
						{
							this.ChoiceFormat[i] = equipData2.Price;
						}
						this.Value[i] = equipData2.Id;
						this.DescFormat[i] = 1;
					}
					else if (this.Action[i] == GameEventData.ActionType.Material)
					{
						// The description shows the material's price, scaled by the value when it
						// is positive, and Value becomes the row's id.
						EquipData equipData3 = RefEquipList.Instance.RandomData(this.Action[i].ToString(), 0, 5);
						if (this.Value[i] > 0)
						{
							this.DescFormat[i] = Mathf.FloorToInt((float)this.Value[i] * 0.01f * (float)equipData3.Price);
						}
						else
						{
							this.DescFormat[i] = equipData3.Price;
						}
						this.Value[i] = equipData3.Id;
					}
					else if (this.Action[i] == GameEventData.ActionType.Skill)
					{
						bool flag = this.Value[i] == 0;
						if (flag)
						{
							// A value of 0 means the first passive that GetPassives(1) returns.
							PassiveData[] passives = GameModeManager.Instance.UIFightBase.SkillPanel.GetPassives(1);
							this.Value[i] = passives[0].Id.ToInt();
						}
					}
					else if (this.Action[i] == GameEventData.ActionType.RemoveSkill)
					{
						bool flag2 = this.Value[i] == 0;
						if (flag2)
						{
							Dictionary<string, int> learnDic = GameModeManager.Instance.UIFightBase.LearnDic;
							// With no learned skills the constructor returns at once, so any later
							// entries keep their defaults: ActionType.Null, 0 and null texts.
							bool flag3 = learnDic.Count == 0;
							if (flag3)
							{
								return;
							}
							// A value of 0 picks a random learned skill key and stores it as a
							// number.
							List<string> list = new List<string>();
							foreach (string item in learnDic.Keys)
							{
								list.Add(item);
							}
							this.Value[i] = list[RandomTool.Range(0, list.Count)].ToInt();
						}
					}
					else if (this.Action[i] == GameEventData.ActionType.Atk)
					{
						// A percent of the player's attack, floored.
						this.Value[i] = Mathf.FloorToInt((float)this.Value[i] * 0.01f * (float)PlayerCtrl.LocalPlayerInstance.ppData.Attack);
						this.DescFormat[i] = Mathf.Abs(this.Value[i]);
					}
					else if (this.Action[i] == GameEventData.ActionType.AddBlade1 || this.Action[i] == GameEventData.ActionType.AddBlade2)
					{
						this.DescFormat[i] = Mathf.Abs(this.Value[i]);
					}
				}
				// The optional third field refines the texts, and for Weapon or Armor it can fix
				// the equipment.
				if (array2.Length > 2)
				{
					int num = array2[2].ToInt();
					if (this.Action[i] == GameEventData.ActionType.Weapon || this.Action[i] == GameEventData.ActionType.Armor)
					{
						// An id found in the table replaces the random pick; an unknown id keeps
						// the random one.
						EquipData equipData4 = RefEquipList.Instance.Get(num);
						if (equipData4 != null)
						{
							this.Value[i] = num;
							this.DescFormat[i] = (this.ChoiceFormat[i] = string.Format("<color=#{1}>{0}</color>", equipData4.Name_Local, CommonFunction.ColorToHex(CommonFunction.GetQualityColor(equipData4.Quality))));
						}
					}
					else if (this.Action[i] == GameEventData.ActionType.Hp)
					{
						// For health and gold the third field is a second percent, shown only in
						// the choice text.
						this.ChoiceFormat[i] = Mathf.FloorToInt((float)num * 0.01f * (float)PlayerCtrl.LocalPlayerInstance.Health);
					}
					else if (this.Action[i] == GameEventData.ActionType.RandomGold || this.Action[i] == GameEventData.ActionType.Gold)
					{
						this.ChoiceFormat[i] = Mathf.FloorToInt((float)num * 0.01f * (float)WndGameConsole.Instance.gold);
					}
					else if (this.Action[i] == GameEventData.ActionType.Material)
					{
						// Draws a count with RandomTool.Range between 0x32 and num + 0x32; the
						// choice text shows the price from the second field times the count, and
						// the description shows the count.
						int num2 = RandomTool.Range(0x32, num + 0x32);
						this.ChoiceFormat[i] = (int)this.DescFormat[i] * num2;
						this.DescFormat[i] = num2;
					}
					else
					{
						// Every other action shows the raw third field in the choice text.
						this.ChoiceFormat[i] = num;
					}
				}
			}
		}

		public GameEventData.ActionType[] Action;

		public int[] Value;

		public object[] DescFormat;

		public object[] ChoiceFormat;
	}

	public enum ActionType
	{
		/// <summary>
		/// Null is 0, the default left in any Action entry the constructor never fills.
		/// </summary>
		Null,
		Weapon,
		Armor,
		Hp,
		HpMax,
		Defense,
		Gold,
		RandomGold,
		Skill,
		RemoveSkill,
		Equip,
		Material,
		Atk,
		AddBlade1,
		AddBlade2
	}
}
