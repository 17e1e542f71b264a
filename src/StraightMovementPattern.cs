/*
 * Moves the unit each frame by movementSpeed per second on all three axes, for as long as the
 * object exists.
 */
using UnityEngine;
using System.Collections;

public class StraightMovementPattern : MovementPattern 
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
			pos += movementSpeed * Time.deltaTime;
			mTrans.localPosition = pos;
			yield return null;
		}
	}
}
