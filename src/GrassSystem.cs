/*
 * Reacts when a collider tagged Player enters or leaves this trigger volume by fetching that
 * collider's PlayerCtrl; GrassAreaNumber is set per instance in the inspector.
 */
using UnityEngine;

public class GrassSystem : MonoBehaviour
{
    public int GrassAreaNumber;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            var ctrl = other.GetComponent<PlayerCtrl>();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            var ctrl = other.GetComponent<PlayerCtrl>();
        }
    }
}
