/*
 * Debug helper that logs each 2D collision and trigger entry on its object.
 */
using UnityEngine;

public class ColliderTester : MonoBehaviour {

void OnCollisionEnter2D(Collision2D other)
{
    Debug.Log("[CH] OnCollisionEnter2D = " + other);
}

void OnTriggerEnter2D(Collider2D other)
{
    Debug.Log("[CH] OnTriggerEnter2D = " + other);
}
}
