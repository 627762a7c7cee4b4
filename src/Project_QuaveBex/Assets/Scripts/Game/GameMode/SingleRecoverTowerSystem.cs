/*
 * Heals players standing in its trigger. Each player, keyed by OwnerID, gets a timer on entry that
 * grows while they stay inside and is dropped on exit. Each time the timer passes treatRate
 * seconds, the player regains treatNum percent of their missing health.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleRecoverTowerSystem : MonoBehaviour
{
    public int treatNum = 2;
    public float treatRate = 1f;

    private Dictionary<string, float> stayTimeDict = new Dictionary<string, float>();

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerCtrl player = other.GetComponent<PlayerCtrl>();
            if (player != null && !stayTimeDict.ContainsKey(player.OwnerID))
            {
                stayTimeDict.Add(player.OwnerID, 0);
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerCtrl player = other.GetComponent<PlayerCtrl>();
            if (player != null && stayTimeDict.ContainsKey(player.OwnerID))
            {
                stayTimeDict[player.OwnerID] += Time.deltaTime;

                if (stayTimeDict[player.OwnerID] > treatRate)
                {
                    // Subtracting instead of zeroing keeps the leftover time, so heals keep a
                    // steady rhythm across frames.
                    stayTimeDict[player.OwnerID] -= treatRate;

                    //执行恢复
                    float upPos = (player.ppData.playerMaxHealth - player.Health) * (treatNum / 100f);
                    // The heal rounds up: with max health 1000, health 400 and treatNum 2, 600 *
                    // 0.02 = 12; at full health the amount is 0.
                    player.Base_AddBlood(Mathf.CeilToInt(upPos), false);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerCtrl player = other.GetComponent<PlayerCtrl>();
            if (player != null && stayTimeDict.ContainsKey(player.OwnerID))
            {
                stayTimeDict.Remove(player.OwnerID);
            }
        }
    }
}
