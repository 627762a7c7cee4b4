/*
 * Returns its AudioSource to the music manager's sound pool after a delay. DestroyDelay first
 * stops any wait started earlier by name. It starts a new wait only for a positive delay, so zero
 * or a negative value just cancels the pending return.
 */
using UnityEngine;
using System.Collections;

public class SoundDuration : MonoBehaviour
{

    public float _destroyTime = 0.0f;   //自定义时间衰减
    public void DestroyDelay(float delay)
    {
        StopCoroutine("Destroy");
        _destroyTime = delay;
        if (_destroyTime > 0)
        {
            StartCoroutine("Destroy");
        }
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(_destroyTime);
        MgrMusic.Instance.RecycleSound(this.GetComponent<AudioSource>());
    }


}
