/*
 * Holds one collision hit: the sphere, the collision type, the GameObject, and the contact point
 * and normal.
 */
using UnityEngine;

public struct SuperCollision
{
    public CollisionSphere collisionSphere;
    public SuperCollisionType superCollisionType;
    public GameObject gameObject;
    public Vector3 point;
    public Vector3 normal;
}
