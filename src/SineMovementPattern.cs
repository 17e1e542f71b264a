/*
 * Moves the unit at a steady x speed while bobbing it up and down in a sine wave.
 */
using UnityEngine;
using System.Collections;

public class SineMovementPattern : MovementPattern 
{
    Transform mTrans;
	
    public override void Init()
    {
        mTrans = transform;
        StartCoroutine(move());
    }
	
    IEnumerator move()
    {
        while (true)
		{
			var pos = mTrans.localPosition;
			pos.x += movementSpeed.x * Time.deltaTime;
			// Vertical speed is y * sin(z * t), so amplitude is y / z: y = 100 and z = 2 swing 50
			// either side.
			pos.y += Mathf.Sin(Time.time*movementSpeed.z) * (movementSpeed.y * Time.deltaTime);
			mTrans.localPosition = pos;
			yield return null;
		}
    }
}
