/*
 * Holds the table of task display models and drives the animator of whichever model is loaded.
 * SetPos picks one config row, and the caller uses its name and framing values to load and place
 * the model. SetState maps a numeric state to a clip: 1 plays the idle clip and 2 plays a random
 * dance.
 */
using System;
using UnityEngine;

public class TaskModelCtrl
{
	public struct Config
	{
		public string Name;

		public float Height;

		public float Scale;

		public float OffsetY;
	}

	public GameObject Model;

	public Animator Animator;

	/// <summary>
	/// Indexed by row position through SetPos. Height, Scale and OffsetY are handed to the model
	/// renderer to frame each model.
	/// </summary>
	public static Config[] Datas = new Config[5]
	{
		new Config
		{
			Name = "Model/Zombie3",
			Height = 3.3f,
			Scale = 1f,
			OffsetY = -0.4f
		},
		new Config
		{
			Name = "Model/Zombie4",
			Height = 3.3f,
			Scale = 1f,
			OffsetY = -0.4f
		},
		new Config
		{
			Name = "Model/Zombie_BangQiu",
			Height = 5f,
			Scale = 1f,
			OffsetY = -0.2f
		},
		new Config
		{
			Name = "Model/Zombie_Boomer",
			Height = 4f,
			Scale = 1f,
			OffsetY = -0.2f
		},
		new Config
		{
			Name = "Model/Zombie_Michael_1",
			Height = 7f,
			Scale = 1f,
			OffsetY = -0.2f
		}
	};

	public int State { get; private set; }

	public Config Data { get; private set; }

	public void SetPos(int pos)
	{
		// Positions past the end fall back to the last row, so for example position 9 uses the
		// Michael model. Negative positions are not clamped.
		if (pos >= Datas.Length)
		{
			pos = Datas.Length - 1;
		}
		Data = Datas[pos];
	}

	public void PlayRun()
	{
		Animator.Play("RugbyPlayer_Run");
	}

	public void PlayDance()
	{
		Animator.Play("Dance" + RandomTool.Range(1, 4));
	}

	public void Stop()
	{
		Animator.Play("Zombie Idle");
	}

	public void PlayEnter()
	{
		Animator.Play("Zombie_jumpDown2");
	}

	public void SetState(int state)
	{
		// Repeated states are ignored. Before an Animator is assigned, the method returns without
		// recording the state, so State stays unchanged until the model has loaded.
		if (State == state || Animator == null)
		{
			return;
		}
		State = state;
		// Any state other than 1 or 2 is recorded but plays no clip.
		switch (state)
		{
		case 1:
			Stop();
			break;
		case 2:
			PlayDance();
			break;
		}
	}
}
