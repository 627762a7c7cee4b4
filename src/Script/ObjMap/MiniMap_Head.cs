/*
 * Holds a minimap head icon Image and an Inspector-hidden isFirst flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMap_Head : MonoBehaviour
{
    public Image headIcon;
    [HideInInspector]
    public bool isFirst;
}
