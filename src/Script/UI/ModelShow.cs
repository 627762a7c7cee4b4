/*
 * On every enable, sets each Bips object active or inactive to match Active.
 */
using UnityEngine;

public class ModelShowBips : MonoBehaviour
{
    public GameObject[] Bips;
    public bool Active = true;

    private void OnEnable()
    {
        for (int i = 0, length = Bips.Length; i < length; i++)
        {
            Bips[i].SetActive(Active);
        }
    }
}
