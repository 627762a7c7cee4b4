/*
 * Holds the scene references for the simple title-and-content info window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndCommonInfoMono : BaseMono
{
	public TextMeshProUGUI txtTitle;
	public GameObject btnClose;
	public TextMeshProUGUI txtContent;
}
