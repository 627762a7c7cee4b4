/*
 * Holds one text reference for a waiting window's label.
 */
using TMPro;

public partial class WndNewWaitMono4 : BaseMono
{
    public TextMeshProUGUI txtWait_Language;
}
