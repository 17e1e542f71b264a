/*
 * Forwards trigger entries on this collider to the IDamageable registered through
 * SetCollisionHandler, which must be called before the first trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class DamageableComponent : MonoBehaviour 
{
    private IDamageable MyParent;

    public void SetCollisionHandler(IDamageable parent)
    {
        MyParent = parent;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        MyParent.HandleCollision(collider);
    }
}
