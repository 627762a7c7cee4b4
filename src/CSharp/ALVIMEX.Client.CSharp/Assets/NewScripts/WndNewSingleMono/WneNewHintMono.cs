/*
 * Holds a hint window's message text and a close background object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class WneNewHintMono : BaseMono
{
    public GameObject objCloseBg;
    public TextMeshProUGUI txtMessage;
}
