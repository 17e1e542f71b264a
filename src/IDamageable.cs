/*
 * Contract that DamageableComponent uses to forward trigger hits to the owning unit.
 */
using UnityEngine;

public interface IDamageable 
{
    bool IsAlive();
    void HandleCollision(Collider2D collider);
}
