/*
 * Requires implementers to expose a Transform through get_transform.
 */
using UnityEngine;

public interface ITransform_Custom
{
    Transform get_transform { get; }
}
