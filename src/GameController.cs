/*
 * Shows the game-over UI when the player's health reaches zero.
 */
using UnityEngine;

public class GameController : MonoBehaviour 
{
    public GameObject gameOverUI;
    public void GameOver()
    {
        gameOverUI.SetActive(true);
    }
}
