using UnityEngine;
using System;

/// <summary>
/// One spawn: an enemy type, its position, and the pause before the next wave.
/// </summary>
[Serializable]
public class WaveData : ScriptableObject
{
    public EnemyData enemy;
    /// <summary>
    /// Zero or less means the next wave spawns in the same frame.
    /// </summary>
    public float delayInSeconds;
    /// Position is x & y with range [-1, 1]
    public Vector3 position;
}
