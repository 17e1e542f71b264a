/*
 * Steers a targeting reticle with the aim axes, keeps it inside a box set by a bounds object, and
 * fires a coloured bullet toward it on each weapon button press. Bullets are clones of a template
 * object, placed at the bullet origin and aimed along the origin-to-reticle direction; one shared
 * cooldown limits all three colours.
 */
using UnityEngine;

public class WeaponsController : BaseController 
{
	public GameObject TargetingReticleObject;
	public GameObject TargetingBoundsObject;
	public GameObject BulletOriginObject;
	public GameObject SourceBulletObject;
	
	public float ReticleMovementSpeed;
	public float BulletSpeed = 300;
	public float DelayBetweenShots;
    private float lastFireTime;

	// Use this for initialization
	void Start () 
	{
        // Starting the cooldown here makes the first shot wait DelayBetweenShots after Start.
        lastFireTime = Time.time;
	}

	void Update()
	{
		var moveVector = Vector3.zero;
		moveVector += new Vector3(ReticleMovementSpeed, 0, 0) * Input.GetAxis("AimHorizontal");
		moveVector += new Vector3(0, ReticleMovementSpeed, 0) * Input.GetAxis("AimVertical");
		
		TargetingReticleObject.transform.Translate(moveVector * Time.deltaTime);
		RestrictReticleMovement();
		
		// Each colour is checked on its own, but the shared cooldown lets only the first one
		// pressed in a frame fire unless the delay is zero.
		if (Input.GetButtonDown("Weapon-Red"))
		{
			FireBullet(ColorHelper.ColorType.Red);
		}
		if (Input.GetButtonDown("Weapon-Green"))
		{
			FireBullet(ColorHelper.ColorType.Green);
		}
		if (Input.GetButtonDown("Weapon-Blue"))
		{
			FireBullet(ColorHelper.ColorType.Blue);
		}
	}
	
	private void FireBullet(ColorHelper.ColorType color)
	{
		if (Time.time >= lastFireTime + DelayBetweenShots)
		{
            lastFireTime = Time.time;
			var bullet = (GameObject) Instantiate(SourceBulletObject);
			bullet.transform.parent = SourceBulletObject.transform.parent;
			bullet.transform.position = BulletOriginObject.transform.position;
            var projectile = bullet.GetComponent<Projectile>();
	
			projectile.SetColor(color);
			// normalized makes bullet speed equal TravelSpeed whatever the reticle distance; a
			// reticle exactly on the origin gives a zero direction and a still bullet.
			projectile.Fire((TargetingReticleObject.transform.position - BulletOriginObject.transform.position).normalized);
		}
	}
	
	void RestrictReticleMovement()
	{
		var endPos = TargetingReticleObject.transform.position;
		// The box is the bounds object's position plus or minus half its localScale: at x = 0 with
		// scale 10, the reticle stays within [-5, 5].
		if (TargetingReticleObject.transform.position.x < 
		    TargetingBoundsObject.transform.position.x - TargetingBoundsObject.transform.localScale.x / 2)
		{
			endPos.x = TargetingBoundsObject.transform.position.x - TargetingBoundsObject.transform.localScale.x / 2;
		}
		if (TargetingReticleObject.transform.position.x > 
		    TargetingBoundsObject.transform.position.x + TargetingBoundsObject.transform.localScale.x / 2)
		{
			endPos.x = TargetingBoundsObject.transform.position.x + TargetingBoundsObject.transform.localScale.x / 2;
		}
		
		if (TargetingReticleObject.transform.position.y < 
		    TargetingBoundsObject.transform.position.y - TargetingBoundsObject.transform.localScale.y / 2)
		{
			endPos.y = TargetingBoundsObject.transform.position.y - TargetingBoundsObject.transform.localScale.y / 2;
		}
		if (TargetingReticleObject.transform.position.y > 
		    TargetingBoundsObject.transform.position.y + TargetingBoundsObject.transform.localScale.y / 2)
		{
			endPos.y = TargetingBoundsObject.transform.position.y + TargetingBoundsObject.transform.localScale.y / 2;
		}
		TargetingReticleObject.transform.position = endPos;
	}
}
