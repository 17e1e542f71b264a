/*
 * Zigzags the unit: steady x motion while y moves at movementSpeed.y, reversing every
 * movementSpeed.z seconds; y = 100 and z = 1 give 100-unit legs up, then down.
 */
using UnityEngine;
using System.Collections;

public class TriMovementPattern : MovementPattern 
{
	Transform mTrans;
	
	public override void Init()
	{
		mTrans = transform;
		StartCoroutine(move());
	}
	
	IEnumerator move()
	{
		float elapsed = 0.0f;
		float direction = 1.0f;
		float maxTime = movementSpeed.z;
		
		while (true)
		{
			Vector3 pos = mTrans.localPosition;
			pos.x += movementSpeed.x * Time.deltaTime;
			pos.y += Time.deltaTime * (movementSpeed.y * direction);
			
			if (elapsed > maxTime)
			{
				elapsed = 0.0f;
				direction = -direction;
			}
			
			mTrans.localPosition = pos;
			yield return null;
			
			elapsed += Time.deltaTime;
		}
	}
}
