/*
 * Each frame sizes the health bar to the player's health fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour 
{
    public Player player;
    public RectTransform bar;
    public Text label;

    void Update()
    {
        if (player.health > 0)
        {
			// For example, 25 of 50 health gives 250 * 0.5 + 20 = 145 wide; zero health collapses
			// the bar to 0.
			bar.sizeDelta = new Vector2((250f * player.health / player.maxHealth) + 20 ,33);
        }
        else
        {
			bar.sizeDelta = new Vector2(0 ,33);
        }
    }
}
