/*
 * Empty MonoBehaviour; attaching it adds no behavior.
 */
using UnityEngine;

public class GDT_SDK_Manager : MonoBehaviour
{
}
