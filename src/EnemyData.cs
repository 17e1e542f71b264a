/*
 * Shared per-type tuning asset; units copy HP at Init and read the rest live. What Speed means
 * depends on the pattern Maneuvers selects.
 */
using UnityEngine;

public class EnemyData : ScriptableObject
{
    public Unit enemyPrefab;
    public UnitType unitType;

    public int HP = 10;
    public Vector3 Speed = Vector3.one;
    public ColorHelper.ColorType Color;
    public Projectile projectilePrefab;
    public float FireRate = 3.0f;
    public int PointValue = 1;
    public float OreSpawnChance = 0.2f;
  
    public MovementPatternType Maneuvers;

	public int EnemyDamage = 10;
}
