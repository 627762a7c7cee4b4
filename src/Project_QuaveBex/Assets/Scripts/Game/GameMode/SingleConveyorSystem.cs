/*
 * Trigger volume that, once both end transforms are set, computes a unit direction from head to
 * tail. It keeps a dictionary of players currently inside, keyed by OwnerID. Update drops any
 * tracked player that is dead or at zero health, and leaving the trigger removes the entry.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SingleConveyorSystem : MonoBehaviour
{
    public Transform Head_Trans;
    public Transform Tail_Trans;

    private Vector3 dirV3;
    private bool initDown;
    private int count;
    public float speedPower = 1f;

    private Dictionary<string, PlayerCtrl> stayPlayerDict = new Dictionary<string, PlayerCtrl>();

    // Use this for initialization
    private void Start()
    {
        if (Head_Trans != null && Tail_Trans != null)
        {
            // A head at (0,0,0) and a tail at (4,0,3) give (0.8, 0, 0.6).
            dirV3 = (Tail_Trans.position - Head_Trans.position).normalized;

            // If either end is missing, initDown stays false and entering players are never
            // tracked.
            initDown = true;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (stayPlayerDict.Count > 0)
        {
            // Dead keys are gathered first because removing from a Dictionary while enumerating it
            // throws.
            List<string> cleanList = new List<string>();
            foreach (var key in stayPlayerDict.Keys)
            {
                if (stayPlayerDict[key].HasDead || stayPlayerDict[key].Health <= 0)
                {
                    cleanList.Add(key);
                }
            }

            if (cleanList.Count > 0)
            {
                for (int i = 0; i < cleanList.Count; i++)
                {
                    if (stayPlayerDict.ContainsKey(cleanList[i]))
                    {
                        stayPlayerDict.Remove(cleanList[i]);
                    }
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!initDown)
        {
            return;
        }

        if (other.CompareTag("Player"))
        {
            PlayerCtrl player = other.GetComponent<PlayerCtrl>();
            // A second collider on the same player is ignored because its OwnerID is already a
            // key.
            if (player != null && !stayPlayerDict.ContainsKey(player.OwnerID))
            {
                stayPlayerDict.Add(player.OwnerID, player);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerCtrl player = other.GetComponent<PlayerCtrl>();
            if (player != null && stayPlayerDict.ContainsKey(player.OwnerID))
            {
                stayPlayerDict.Remove(player.OwnerID);
            }
        }
    }
}
