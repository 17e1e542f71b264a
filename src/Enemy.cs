/*
 * Enemy unit with its own HP that fires its projectile leftward every FireRate seconds. A child
 * DamageableComponent, wired in Init, forwards hits; only non-Bad projectiles matching its colour,
 * or of any colour when it is NoColor, hurt it. Its death may drop ore through the
 * LevelController.
 */
using UnityEngine;
using System;

public class Enemy : Unit, IDamageable
{
	private float lastFireTime;
	private int hp;

	public override void Init()
	{
		hp = enemyData.HP;
		GetComponentInChildren<DamageableComponent>().SetCollisionHandler(this);
		base.Init();
	}

	public void HandleCollision(Collider2D collider)
	{
		var projectile = collider.gameObject.GetComponent<Projectile>();
		if (projectile != null && projectile.MyAlignment != Projectile.Alignment.Bad)
		{
			if (projectile.MyColor == enemyData.Color
                || enemyData.Color == ColorHelper.ColorType.NoColor)
			{
				TakeDamage(projectile.Damage);
				projectile.Destroy();
			}
		}
	}

	#region IDamageable implementation
	public void TakeDamage(int damage)
	{
		// HP is copied from enemyData at Init, so units that share the data each lose their own.
		hp -= damage;
		if (hp <= 0)
		{
			Kill();
		}
	}

	public bool IsAlive()
	{
		return (hp > 0);
	}
	#endregion

	public override void Kill()
	{
        // Random.value is in [0,1], so an OreSpawnChance of 0.2 drops ore on about one kill in
        // five.
        if (UnityEngine.Random.value < enemyData.OreSpawnChance)
        {
            controller.spawnOre(this);
        }

		base.Kill();
	}

	void Update()
	{
		if (enemyData.projectilePrefab != null 
		    && Time.time > lastFireTime + enemyData.FireRate)
		{
			// lastFireTime starts at 0, so an enemy spawned more than FireRate seconds into play
			// fires on its first frame.
			lastFireTime = Time.time;
			FireWeapon();
		}
	}

	private void FireWeapon()
	{
		var proj = (GameObject) Instantiate(enemyData.projectilePrefab.gameObject);
		proj.transform.parent = enemyData.projectilePrefab.transform.parent;
		proj.transform.position = this.transform.position;
		var projectile = proj.GetComponent<Projectile>();

		projectile.SetColor(enemyData.Color);
		projectile.Fire(new Vector3(-1, 0, 0));
	}
}
