/*
 * Shared base for the ship's controllers, holding the Player that Player.Start hands each one.
 */
using UnityEngine;

public class BaseController : MonoBehaviour 
{
	protected Player Player;

	public void SetPlayer(Player player)
	{
		this.Player = player;
	}
}
