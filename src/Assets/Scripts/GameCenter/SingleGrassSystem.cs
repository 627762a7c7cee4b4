/*
 * Holds a grass mesh's renderer, fetched in Awake, and a coroutine that fades the mesh's material
 * alpha toward a target value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SingleGrassSystem : MonoBehaviour
{
    public SingleGrassSystem()
    {
    }

    private MeshRenderer grassMR;

    public string GrassAreaNumber;

    private void Awake()
    {
        this.grassMR = base.GetComponent<MeshRenderer>();
    }

    private void OnTriggerEnter(Collider other)
    {
        other.CompareTag("Player");
    }

    private void OnTriggerExit(Collider other)
    {
        other.CompareTag("Player");
    }

    /// <summary>
    /// Each frame, alpha moves 15% of the remaining gap toward the target and snaps to it once
    /// within 0.02, which ends the loop: from 1 toward 0 it goes 0.85, 0.7225, and so on. RGB is
    /// reset to white.
    /// </summary>
    private IEnumerator GrassColorTween(float targerA)
    {
        yield return null;
        float curA = this.grassMR.material.GetColor("_Color").a;

        while (curA != targerA)
        {
            curA = Mathf.Lerp(curA, targerA, 0.15f);
            if (Mathf.Abs(curA - targerA) < 0.02f)
            {
                curA = targerA;
            }
            this.grassMR.material.SetColor("_Color", new Color(1f, 1f, 1f, curA));
            yield return new WaitForEndOfFrame();

        }
    }
}
