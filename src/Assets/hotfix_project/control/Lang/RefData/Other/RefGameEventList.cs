/*
 * Serves the game event table, with lookup by ID and a random draw limited by chapter.
 */
using System;
using System.Collections.Generic;

public class RefGameEventList : BaseRefDataSingleton<RefGameEventList, GameEventData>
{
	protected override string AssetPath
	{
		get
		{
			return "GameEvent";
		}
	}

	public GameEventData Get(int ID)
	{
		int count = this.refList.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.refList[i].ID == ID)
			{
				return this.refList[i];
			}
		}
		return null;
	}

	public int Random(int chapter)
	{
		// A MaxChapter of 0 means no limit, while chapter 4 excludes an event capped at 3; when
		// nothing matches, 0 is returned.
		List<GameEventData> list = this.refList.FindAll((GameEventData i) => i.MaxChapter == 0 || chapter <= i.MaxChapter);
		if (list.Count == 0)
		{
			return 0;
		}
		return list[RandomTool.Range(0, list.Count)].ID;
	}
}
