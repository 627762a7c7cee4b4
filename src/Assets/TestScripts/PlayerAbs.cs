/*
 * Exposes the component's own Transform through get_transform for ITransform_Custom.
 */
using UnityEngine;

public class PlayerAbs : MonoBehaviour, IPlayer, ITransform_Custom
{
    public Transform get_transform
    {
        get { return transform; }
    }
}
