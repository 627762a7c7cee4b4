/*
 * Holds references to the battle window's two option buttons, each with name, label and
 * description texts, plus the back and question buttons, as public fields for other code to use.
 */
using TMPro;
using UnityEngine;

public partial class WndNewBattleMono : BaseMono
{
    public GameObject objBtn_1;
    public TextMeshProUGUI txtBtn_Name_1_Language;
    public TextMeshProUGUI txtBtn_1_Language;
    public TextMeshProUGUI txtBtn_Desc_1_Language;
    
    public GameObject objBtn_2;
    public TextMeshProUGUI txtBtn_Name_2_Language;
    public TextMeshProUGUI txtBtn_2_Language;
    public TextMeshProUGUI txtBtn_Desc_2_Language;
    
    public GameObject objBtn_Back;
    public GameObject objBtn_Question;
}
