/*
 * Holds the scene references for the currency exchange popup.
 */
using TMPro;
using UnityEngine;

public class WndCurrencyExchangeMono : BaseMono
{
	public GameObject btnClose;
	public TextMeshProUGUI txtTitle;
	public TextMeshProUGUI txtDesc;
	public GameObject btnExchange;
	public TextMeshProUGUI txtCost;
}
