/*
 * Persistent MonoBehaviour that advances every Timer once per frame through Timer.UpdateAllTimer.
 */
using UnityEngine;

public class TimerDriver : MonoBehaviour
{
    private static TimerDriver _instance;

    public static TimerDriver Get
    {
        get
        {
            // The first access finds an existing driver in the scene or creates one.
            if (null == _instance)
            {
                //场景无实例则新建
                _instance = FindObjectOfType<TimerDriver>() ??
                            new GameObject("TimerEntity").AddComponent<TimerDriver>();
            }

            return _instance;
        }
    }

    void Awake()
    {
        // A later Awake replaces the stored instance.
        _instance = this;

        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        Timer.UpdateAllTimer();
    }
}
