/*
 * Forwards triggers hitting the shield to ShieldsController.OnShieldsCollided.
 */
using UnityEngine;

public class ShieldsCollider : MonoBehaviour 
{
    public ShieldsController controller;

	void OnTriggerEnter2D (Collider2D other) 
	{
        controller.OnShieldsCollided(other);
	}
}
