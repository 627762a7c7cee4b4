/*
 * Holds a confirmation window's message text, its yes and cancel buttons, and their label texts.
 */
using TMPro;
using UnityEngine;

public partial class WndNewConfirmation3Mono : BaseMono
{
    public TextMeshProUGUI txtMessage;
    
    public GameObject btnYes;
    public GameObject btnCancel;

    public TextMeshProUGUI txtYes_Language;
    public TextMeshProUGUI txtCancel_Language;
}
