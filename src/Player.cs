/*
 * Holds the ship's health and hands itself to the pilot, shield and weapon controllers at Start.
 * Ship trigger hits arrive through OnShipCollided: touching an enemy or asteroid unit, or a Bad
 * projectile, costs health and removes the other object. Reaching zero health tells the tagged
 * GameController to show game over.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	public PilotController PilotController;
	public ShieldsController ShieldsController;
	public WeaponsController WeaponsController;

    public int health;
    public int maxHealth = 50;

	// Use this for initialization
	void Start () 
	{
        health = maxHealth;
		PilotController.SetPlayer(this);
		ShieldsController.SetPlayer(this);
		WeaponsController.SetPlayer(this);
	}

	public void OnShipCollided(Collider2D other)
	{
		var unit = other.GetComponentInParent<Unit>();
		if (unit != null)
        {
			// Ore units match neither type, so touching them costs nothing here.
			if (unit.enemyData.unitType == UnitType.Enemy
				|| unit.enemyData.unitType == UnitType.Asteroid)
			{
				takeDamage(unit.enemyData.EnemyDamage);
				unit.Kill();
			}
        }

        var projectile = other.GetComponentInParent<Projectile>();
        if (projectile != null && projectile.MyAlignment == Projectile.Alignment.Bad)
        {
			takeDamage(projectile.Damage);
            projectile.Destroy();
        }
    }

    private void takeDamage(int damage)
    {
        health -= damage;
        // Clamped so health never goes negative: 5 health hit for 10 becomes 0, which then
        // triggers game over.
        if (health < 0)
        {
            health = 0;
        }

        if (health == 0)
        {
            GameObject gameController = GameObject.FindWithTag("GameController");
            GameController gameControllerScript 
                = gameController.GetComponent<GameController>();
            gameControllerScript.GameOver();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Splash");
        }
    }
}
