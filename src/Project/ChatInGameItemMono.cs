/*
 * Holds Inspector-set references to one in-game chat entry's fade group, avatar, name and message
 * texts, plus a tween handle.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChatInGameItemMono : MonoBehaviour
{
    [HideInInspector]
    public Tweener tweener;
    
    public CanvasGroup canvasGroup;
    public Image headImage;
    public Text nameText;
    public Text chatContentText;
    [Tooltip("停留时间")]
    public float showTime;


}
