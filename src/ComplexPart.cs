/*
 * Forwards each collision on this object to its weapon's DamagePartCollision.
 */
using UnityEngine;

public class ComplexPart : MonoBehaviour
{
    public BaseWeapon baseWeapon;

    void OnCollisionEnter(Collision other)
    {
        baseWeapon.DamagePartCollision(this, other);
    }
}
