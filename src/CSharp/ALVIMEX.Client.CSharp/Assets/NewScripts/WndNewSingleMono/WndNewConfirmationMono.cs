/*
 * Holds a confirmation window's message, its OK button and label, and a close button with a close
 * background.
 */
using TMPro;
using UnityEngine;

public partial class WndNewConfirmationMono : BaseMono
{
    public GameObject btnClose;
    public GameObject objCloseBg;
    
    public TextMeshProUGUI txtMessage;
    
    public GameObject btnOK;
    public TextMeshProUGUI txtOK_Language;
}
