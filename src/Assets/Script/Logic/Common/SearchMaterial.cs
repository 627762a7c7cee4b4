/*
 * A MonoBehaviour that only holds two Material references, one old and one new, and has no
 * behaviour.
 */
using UnityEngine;

public class SearchMaterial : MonoBehaviour
{
    public Material OldMaterial;
    public Material NewMaterial;
}
