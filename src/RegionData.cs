/*
 * Region asset: the waves LevelController spawns in order for one chosen region.
 */
using UnityEngine;
using System;

[Serializable]
public class RegionData : ScriptableObject {
    public WaveData[] Waves;
}
