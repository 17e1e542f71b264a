/*
 * Raises a coloured shield while any shield button is held and drops it on release; while up, it
 * absorbs Bad projectiles of its colour. Update tracks the held state, and only on a transition
 * does it show or hide the shield object and retint its particles.
 */
using UnityEngine;

public class ShieldsController : BaseController 
{
	public GameObject ShieldObject;
	private ParticleSystem ShieldParticles;
	private ColorHelper.ColorType currentColor;
	private bool shieldsUp = false;
	
	// Use this for initialization
	void Start () 
	{
		ShieldParticles = ShieldObject.GetComponentInChildren<ParticleSystem>();
		ShieldObject.SetActive(false);
	}

	public void OnShieldsCollided(Collider2D other)
	{
        var projectile = other.GetComponentInParent<Projectile>();
        // The colour must match; currentColor is Red before any press.
        if (projectile != null && projectile.MyAlignment == Projectile.Alignment.Bad && projectile.MyColor == currentColor)
        {
            projectile.Destroy();
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool refreshMaterial = false;

		if (Input.GetButton("Shield-Red") || Input.GetButton("Shield-Green") || Input.GetButton("Shield-Blue"))
        {
			if (!shieldsUp)  // Just turned on
			{
				refreshMaterial = true;

				// The colour is chosen only on the press that raises the shield, with red over
				// green over blue; switching buttons while holding keeps the first colour.
				if (Input.GetButton("Shield-Red"))
				{
					currentColor = ColorHelper.ColorType.Red;
				}
				else if (Input.GetButton("Shield-Green"))
				{
					currentColor = ColorHelper.ColorType.Green;
				}
				else if (Input.GetButton("Shield-Blue"))
				{
					currentColor = ColorHelper.ColorType.Blue;
				}
			}
			
            shieldsUp = true;
        }
        else
        {
			if (shieldsUp)  // Just turned off
			{
				refreshMaterial = true;
			}

            shieldsUp = false;
        }

		if (refreshMaterial)
		{
			UpdateShieldMaterial();
		}
	}

	private void UpdateShieldMaterial()
	{
		ShieldObject.SetActive(shieldsUp);
		// sharedMaterial retints the material asset itself, so every renderer using it changes.
		ShieldParticles.renderer.sharedMaterial.SetColor("_TintColor", ColorHelper.GetColorValue(currentColor));
	}
}
