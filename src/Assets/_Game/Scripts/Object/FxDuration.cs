/*
 * Runs timed behaviour on an effect each time it is enabled: it clears its trails and starts a
 * timer that, after DestroyTime, either returns the object to GamePool or only deactivates it. It
 * also resets each listed material's alpha to its start value. FadeOut, when other code starts it,
 * lerps those alphas to their end values over FadeOutTime. Update can pin the world rotation to
 * Euler.
 */
using System.Collections;
using UnityEngine;

public class FxDuration : MonoBehaviour
{
    public float DestroyTime;
    public bool IsHide;
    public TrailRenderer[] trailRenderers;
    public float FadeOutTime;
    public Material[] Materials;
    /// <summary>
    /// Indexed in step with Materials, so this array must be at least as long; EndMatAlphas
    /// likewise.
    /// </summary>
    public float[] InitMatAlphas;
    public float[] EndMatAlphas;
    public bool UseSelfRotation;
    public Vector3 Euler;

    public void ClearTrailRenderPoint()
    {
        var count = trailRenderers.Length;
        if (count > 0)
        {
            for (var i = 0; i < count; i++)
            {
                if (trailRenderers[i])
                    trailRenderers[i].Clear();
            }
        }
    }

    private void Update()
    {
        if (UseSelfRotation)
            transform.rotation = Quaternion.Euler(Euler);
    }

    private void OnEnable()
    {
        ClearTrailRenderPoint();
        StopCoroutine("Destroy");
        StopCoroutine("Hide");
        // A DestroyTime of zero or less leaves the object alive with no timer.
        if (DestroyTime > 0)
        {
            if (!IsHide)
                StartCoroutine(Destroy());
            else
                StartCoroutine(Hide());
        }

        if (Materials != null && Materials.Length > 0)
        {
            for (int i = 0, max = Materials.Length; i < max; i++)
            {
                var c = Materials[i].GetColor("_Color");
                Materials[i].SetColor("_Color",
                    new Color(c.r, c.g, c.b, InitMatAlphas[i])); //为毛改变的是共用材质 sad
            }
        }
    }

    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(DestroyTime);
        gameObject.SetActive(false);
    }

    private IEnumerator Destroy()
    {
        yield return new WaitForSeconds(DestroyTime);
        // Recycles under the object's current name, which GamePool.GetGO sets to the pool key.
        GamePool.instance.RecycleGO(name, transform);
    }


    public IEnumerator FadeOut()
    {
        var time = 0f;
        do
        {
            yield return new WaitForEndOfFrame();

            // Example: with FadeOutTime 2 and 1 s elapsed, each alpha sits halfway between its
            // start and end values; Lerp clamps at the end value.
            time += Time.deltaTime;
            if (Materials != null && Materials.Length > 0)
            {
                for (int i = 0, max = Materials.Length; i < max; i++)
                {
                    var c = Materials[i].GetColor("_Color");
                    Materials[i].SetColor("_Color",
                        new Color(c.r, c.g, c.b, Mathf.Lerp(InitMatAlphas[i], EndMatAlphas[i], time / FadeOutTime)));
                }
            }
        } while (time < FadeOutTime);
    }
}
