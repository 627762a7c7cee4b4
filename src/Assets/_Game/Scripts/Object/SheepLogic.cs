/*
 * Only holds inspector-assigned references to a skinned mesh renderer and an animator.
 */
using UnityEngine;

public class SheepLogic : MonoBehaviour
{
    public SkinnedMeshRenderer SmRender;
    public Animator Animator;
}
