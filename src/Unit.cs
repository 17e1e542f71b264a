/*
 * Base for spawned units: Init, called once data and controller are set, places the unit from its
 * WaveData if it has one and attaches the movement chosen by Maneuvers. Kill destroys it.
 */
using UnityEngine;

public class Unit : MonoBehaviour 
{
	[HideInInspector]
	public EnemyData enemyData;

    [HideInInspector]
    public WaveData waveData;

    [HideInInspector]
    public LevelController controller;

    private MovementPattern pattern;
	
	public virtual void Init ()
    {
        if (waveData != null)
        {
            positionUnit();
        }

		attachMovementPattern();
	}

    private void positionUnit()
    {
        // Wave positions scale by the corridor: (0.5, -1) with corridor (1024, 768) gives (512,
        // -768, 0).
        transform.localPosition = 
            new Vector3(waveData.position.x * controller.enemyCorridor.x, 
                        waveData.position.y * controller.enemyCorridor.y, 
                        0f);
    }
	
	private void attachMovementPattern()
	{
		switch (enemyData.Maneuvers)
		{
			case MovementPatternType.Forward:
				pattern = gameObject.AddComponent<StraightMovementPattern>();
				break;
			case MovementPatternType.Wave:
				pattern = gameObject.AddComponent<SineMovementPattern>();
				break;
			case MovementPatternType.Saw:
				pattern = gameObject.AddComponent<SawMovementPattern>();
				break;
			case MovementPatternType.Angular:
				pattern = gameObject.AddComponent<TriMovementPattern>();
				break;
		}
		// Set before Init, as Saw and Tri read its z once when their coroutine starts.
		pattern.movementSpeed = enemyData.Speed;
		
		pattern.Init();
	}

    public virtual void Kill()
    {
		Debug.Log("[CH] Kill");
		Destroy(gameObject);
    }
}
