/*
 * Keeps a singleton pool of inactive GameObjects keyed by name and preloads it at Start. A
 * coroutine loads a path list asset, hands each sound clip to MgrMusic, then instantiates one copy
 * of each listed prefab under PoolObjStay and reports progress in LoadPercent. GetGO takes a
 * pooled copy, or loads and instantiates the prefab from Resources, and tracks it as running.
 * RecycleGO deactivates an object and queues it again, and RecycleRunningFxs returns every tracked
 * object at once. GetGO returns null until LoadRes has created the dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePool : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static GamePool instance;
    /// <summary>
    /// Queues of inactive instances, keyed by the object name that is passed when recycling.
    /// </summary>
    private Dictionary<string, Queue<Transform>> _pools;
    private List<GameObject> _runningFxs;
    public Transform PoolObjStay;
    private int _allObjCount;
    [HideInInspector] public float LoadPercent;
    public bool LoadFinish;
    public float LoadSpeed = 0.1f;
    public System.Action OnSoundLoaded;
    public enum PoolType
    {
        Effect,
        Audio,
        Model,
        Weapon,
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        StartCoroutine(LoadRes());
    }

    IEnumerator LoadRes()
    {
        _runningFxs = new List<GameObject>();
        yield return new WaitForSecondsRealtime(0.2f);
        // During the 0.2 s wait _pools is still null, so GetGO returns null.
        LoadFinish = false;
        _pools = new Dictionary<string, Queue<Transform>>();
        var tempCount = 0;
        //from asset
        ResourceRequest resouceRequest =
            Resources.LoadAsync<MyFxPath>("ScriptableObjectData/MyFxPathScriptableObject");
        yield return resouceRequest;

        var paths = resouceRequest.asset as MyFxPath;
        //load sound
        foreach (var soundPath in paths.SoundPaths)
        {
            ResourceRequest _soundRequest = Resources.LoadAsync<AudioClip>(soundPath);
            yield return _soundRequest;
            if (_soundRequest.asset != null)
                MgrMusic.Instance.AddClip(_soundRequest.asset as AudioClip);
        }

        _allObjCount = paths.FxPaths.Count;
        for (var i = 0; i < _allObjCount; i++)
        {
            ResourceRequest _soundRequest = Resources.LoadAsync<GameObject>(paths.FxPaths[i]);
            yield return _soundRequest;
            if (_soundRequest.asset == null) continue;
            var prefab = _soundRequest.asset as GameObject;
            // Preloaded keys are the prefab's own name, while GetGO looks up poolType + "_" +
            // name, so a preloaded copy is reused only when its asset name already has that form.
            if (!_pools.ContainsKey(prefab.name))
            {
                _pools.Add(prefab.name, new Queue<Transform>());
            }

            GameObject go = Object.Instantiate(prefab);
            _pools[prefab.name].Enqueue(go.transform);
            go.transform.SetParent(PoolObjStay);
            go.name = prefab.name;
            go.SetActive(false);
            // Example: with 4 paths, the third successful load sets 0.75; failed loads are skipped
            // without counting, so the value can end below 1 while LoadFinish still turns true.
            LoadPercent = (++tempCount) / (float) _allObjCount;
        }

        LoadFinish = true;
    }

    public GameObject GetGO(string name, bool active = true, PoolType poolType = PoolType.Effect)
    {
        if (string.IsNullOrEmpty(name) || _pools == null) return null;
        GameObject go = null;
        // Pool key: the enum name, an underscore, then name; Audio with "hit" gives "Audio_hit".
        var fxName = poolType + "_" + name;
        if (_pools.ContainsKey(fxName))
        {
            if (_pools[fxName].Count > 0)
            {
                var trans = _pools[fxName].Dequeue();
                // A queued Transform whose object was destroyed compares as null, and the code
                // falls through to a fresh load.
                if (trans != null)
                    go = trans.gameObject;
            }
        }

        if (go == null)
        {
            var path = "ZX_Skill/NewEffect/";
            switch (poolType)
            {
                case PoolType.Audio:
                    path = "Audio/";
                    break;
                case PoolType.Effect:
                    path = "ZX_Skill/NewEffect/";
                    break;
                case PoolType.Model:
                    path = "Model/";
                    break;
                case PoolType.Weapon:
                    path = "Model/Weapon/";
                    break;
            }

            var prefab = Resources.Load(path + name) as GameObject;
            if (prefab == null) return null;
            go = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            // The object is named with the pool key so that callers recycling by object name, such
            // as FxDuration and RecycleRunningFxs, return it to the queue GetGO reads.
            go.name = fxName;
        }

        // Every object handed out, pooled or new, stays tracked here until it is recycled.
        _runningFxs.Add(go);
        go.SetActive(active);
        return go;
    }

    public void RecycleGO(string name, Transform trans)
    {
        if (trans != null)
        {
            // Scale, parent, active state and position are reset so the next user starts from a
            // known state.
            trans.localScale = Vector3.one;
            trans.SetParent(PoolObjStay);
            trans.gameObject.SetActive(false);
            trans.position = Vector3.zero;
            if (_pools.ContainsKey(name))
            {
                // A transform already in the queue is skipped, so recycling it twice cannot hand
                // the same object out twice.
                if (!_pools[name].Contains(trans))
                    _pools[name].Enqueue(trans);
            }
            else
            {
                _pools.Add(name, new Queue<Transform>());
                _pools[name].Enqueue(trans);
            }
        }

        if (trans != null)
            _runningFxs.Remove(trans.gameObject);
    }

    public void RecycleRunningFxs()
    {
        // Walks backwards because RecycleGO removes each entry from _runningFxs during the loop.
        for (var i = _runningFxs.Count - 1; i >= 0; i--)
        {
            var fx = _runningFxs[i];
            if (fx != null)
                RecycleGO(fx.name, fx.transform);
        }
    }
}
