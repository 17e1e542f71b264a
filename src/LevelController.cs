/*
 * A coroutine started in Start walks the level's region groups in order, picks one region from
 * each at random, and spawns its waves one after another, waiting each wave's delay. Each spawned
 * unit gets this controller, its WaveData and EnemyData before Init, which places it inside
 * enemyCorridor and starts its movement. Dying enemies call spawnOre to drop an ore unit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour 
{
	public LevelData levelToPlay;
	public Transform enemyParent;
	public EnemyData redOreData;
	public EnemyData greenOreData;
	public EnemyData blueOreData;

	[HideInInspector]
	public RegionGroupData currentRegionGroup;

	[HideInInspector]
	public int regionGroupIndex = 0;

    [HideInInspector]
    public RegionData currentRegion;

	[HideInInspector]
	public WaveData currentWave;

	[HideInInspector]
	public EnemyData currentEnemy;

    /// These values represent the extents of the area in which minions should appear.
    public Vector2 enemyCorridor = new Vector2(1024, 768);
	
	// Cache the spawned enemies
	List<Unit> enemies = new List<Unit>();

	void Start() 
	{
		StartCoroutine(playLevel());
	}

    /// <summary>
    /// Picks ore data by the dying enemy's colour; NoColor enemies drop a random one.
    /// </summary>
    public void spawnOre(Unit enemy)
    {
		EnemyData oreEnemyData = null;
        switch (enemy.enemyData.Color)
		{
		case ColorHelper.ColorType.Red:
			oreEnemyData = redOreData;
			break;
		case ColorHelper.ColorType.Green:
			oreEnemyData = greenOreData;
			break;
		case ColorHelper.ColorType.Blue:
			oreEnemyData = blueOreData;
			break;
		case ColorHelper.ColorType.NoColor:
			oreEnemyData = pickRandomOre();
			break;
		}

		var enemyObj = (GameObject) Instantiate(oreEnemyData.enemyPrefab.gameObject);
		// The ore has no parent, so localPosition set to the enemy's world position puts it where
		// the enemy was; with no waveData, Init leaves this position alone.
		enemyObj.transform.localPosition = enemy.transform.position;
		var enemyRef = enemyObj.GetComponent<Unit>();
		enemyRef.enemyData = oreEnemyData;
		enemyRef.controller = this;
		enemyRef.Init();
    }

	private EnemyData pickRandomOre()
	{
		// Thresholds split [0,1] into rough thirds in the order red, blue, green; a value of 0.5
		// gives blue.
		var val = UnityEngine.Random.value;
		if (val < .33f)
		{
			return redOreData;
		}
		else if (val < .66f)
		{
			return blueOreData;
		}
		else
		{
			return greenOreData;
		}
	}

    /// Iterates through the current level's region groups, 
    /// then picks a random region from each group and spawns it.
    IEnumerator playLevel()
    {
		while (regionGroupIndex < levelToPlay.RegionGroups.Length)
		{
			currentRegionGroup = levelToPlay.RegionGroups[regionGroupIndex];
			// Incremented before the region runs, so the log shows a 1-based group number.
			++regionGroupIndex;
			Debug.Log("[CH] regionGroupIndex = " + regionGroupIndex);

            currentRegion = getRegionFromGroup(currentRegionGroup);
                Debug.Log("[CH] region:" + currentRegion);
                foreach (WaveData wave in currentRegion.Waves)
                {
                    Debug.Log("[CH] Spawning Enemy:" + wave.enemy);
                    spawnEnemy(wave);

                    // A zero or negative delay spawns the next wave in the same frame.
                    if (wave.delayInSeconds > 0)
                    {
                        yield return new WaitForSeconds(wave.delayInSeconds);
                    }

                    Debug.Log("[CH] Wave complete!");
                }
                
                Debug.Log("[CH] Region Complete!");         
		}

		Debug.Log("[CH] Level Complete!");
    }

    private RegionData getRegionFromGroup(RegionGroupData regionGroup)
    {
		return regionGroup.Regions[Random.Range(0, regionGroup.Regions.Length)];
    }

    private void spawnEnemy(WaveData wave)
    {
        var enemyObj = Instantiate(wave.enemy.enemyPrefab.gameObject) 
            as GameObject;
		// false keeps local values, so the localPosition Init sets is relative to enemyParent.
		enemyObj.transform.SetParent(enemyParent, false);
        var enemyRef = enemyObj.GetComponent<Unit>();
        enemyRef.controller = this;

        enemyRef.waveData = wave;
		enemyRef.enemyData = wave.enemy;
        enemyRef.Init();

        enemies.Add(enemyRef);
    }
}
