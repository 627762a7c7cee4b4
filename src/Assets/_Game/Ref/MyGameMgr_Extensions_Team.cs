/*
 * Exposes its inspector-assigned team rebirth positions and tower-count labels through a static
 * instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ALTATIA.Tools;

public class MyGameMgr_Extensions_Team : MonoBehaviour
{
	public static MyGameMgr_Extensions_Team instance;
	public List<RebornPosition> teamRebornPositionList;
	public List<Text> towerCountTextList;
	void Awake()
	{
		instance = this;
	}
}
