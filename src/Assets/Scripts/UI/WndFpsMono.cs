/*
 * Inspector references for an FPS and ping readout: value and unit texts, plus six colors whose
 * names mark FPS and ping ranges.
 */
using UnityEngine;
using TMPro;

public class WndFpsMono : BaseMono
{
    public TextMeshProUGUI Txt_FpsValue;
    public TextMeshProUGUI Txt_PingValue;
    public TextMeshProUGUI Txt_FpsUnit;
    public TextMeshProUGUI Txt_PingUnit;
    public Color Col_FpsBelow30;
    public Color Col_FpsBetween4560;
    public Color Col_FpsBetween3045;
   
    public Color Col_PingBelow100;
    public Color Col_PingBetween100200;
    public Color Col_PingUp200;
}
