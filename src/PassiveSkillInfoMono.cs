/*
 * Exposes four icon images, four name texts and one description text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassiveSkillInfoMono : BaseMono
{
    public Image Passive_Icon1, Passive_Icon2, Passive_Icon3, Passive_Icon4;

    public Text Name1, Name2, Name3, Name4, Txt_Des;
}
