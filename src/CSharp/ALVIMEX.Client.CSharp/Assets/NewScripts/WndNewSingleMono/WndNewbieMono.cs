/*
 * Holds a two-step newbie window: each step has its object, button and tips text, along with start
 * and rank texts, a buy icon and price, and two Animators.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class WndNewbieMono:BaseMono
{
    public GameObject Step1;
    public GameObject Step1Btn;
    public TextMeshProUGUI Step1StartTxt;
    public TextMeshProUGUI Step1Tips;
    public TextMeshProUGUI RankTxt;
    public GameObject Step2;
    public GameObject Step2Btn;
    public Image BuyIcon;
    public TextMeshProUGUI Step2Tips;
    public TextMeshProUGUI BuyPrice;
    public Animator Anim1;
    public Animator Anim2;
}
