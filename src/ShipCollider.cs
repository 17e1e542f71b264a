/*
 * Forwards triggers hitting the ship hull to Player.OnShipCollided.
 */
using UnityEngine;

public class ShipCollider : MonoBehaviour 
{
	public Player controller;

	void OnTriggerEnter2D (Collider2D other) 
	{
		controller.OnShipCollided(other);
	}
}
