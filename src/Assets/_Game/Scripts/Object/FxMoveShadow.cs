/*
 * Drops a pooled copy of ShadowPrefab at the object's position and rotation each time it has moved
 * more than MoveDelta since the last drop or since it was enabled.
 */
using UnityEngine;

public class FxMoveShadow : MonoBehaviour
{
    public GameObject ShadowPrefab;
    public float MoveDelta;
    private Vector3 _startPos;
    private Transform _trans;

    void Awake()
    {
        _trans = transform;
    }

    // Use this for initialization
    void OnEnable()
    {
        _startPos = _trans.position;
    }

    void Update()
    {
        // Squared comparison: a MoveDelta of 0.5 triggers once the squared distance passes 0.25.
        if (Vector3.SqrMagnitude(_trans.position - _startPos) > MoveDelta * MoveDelta)
        {
            _startPos = _trans.position;
            CreateShadow();
        }
    }

    private void CreateShadow()
    {
        var shadow = GamePool.instance.GetGO(ShadowPrefab.name, true, GamePool.PoolType.Effect);
        shadow.transform.position = _trans.position;
        shadow.transform.rotation = _trans.rotation;
    }
}
