/*
 * Moves the unit steadily along x, and every movementSpeed.z seconds steps it vertically by about
 * movementSpeed.y over a tenth of a second, alternating up and down.
 */
using UnityEngine;
using System.Collections;

public class SawMovementPattern : MovementPattern 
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
        float maxTime = movementSpeed.z;
        float direction = 1.0f;
		
        float moveElapsed = 0.0f;
        float maxMoveTime = 0.1f;
        bool moveVertical = false;
		
        while (true)
        {
            Vector3 pos = mTrans.localPosition;
            pos.x += movementSpeed.x * Time.deltaTime;
			
            if (elapsed > maxTime)
            {
                moveVertical = true;
            }
            if(moveVertical)
            {
                // A rate of y / 0.1 held for 0.1 seconds gives a step of roughly y; with y = 50
                // and z = 2 the unit jumps about 50 units every 2 seconds, then back.
                pos.y += Time.deltaTime * (movementSpeed.y * (1 / maxMoveTime) * direction);
                moveElapsed += Time.deltaTime;
				
                if(moveElapsed > maxMoveTime)
                {
                    moveVertical = false;
                    direction = -direction;
                    elapsed = 0.0f;
                    moveElapsed = 0.0f;
                }
            }
            mTrans.localPosition = pos;
			
            yield return null;
			
            elapsed += Time.deltaTime;
        }
    }
}
