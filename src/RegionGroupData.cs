/*
 * Group asset: LevelController picks one of its regions at random for each play.
 */
using UnityEngine;
using System;

[Serializable]
public class RegionGroupData : ScriptableObject {
    public RegionData[] Regions;
}
