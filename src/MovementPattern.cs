/*
 * Pattern types chosen per enemy, and the base class whose Init subclasses override to start
 * moving.
 */
using UnityEngine;

public enum MovementPatternType
{
    Forward,
    Wave,
    Saw,
    Angular
}

public class MovementPattern : MonoBehaviour 
{
	public Vector3 movementSpeed;

    public virtual void Init()
	{
	}
}
