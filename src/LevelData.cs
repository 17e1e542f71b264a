/*
 * Level asset: ordered region groups that LevelController plays one after another.
 */
using UnityEngine;

public class LevelData : ScriptableObject
{
	public RegionGroupData[] RegionGroups;
}
