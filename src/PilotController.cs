using UnityEngine;

/// <summary>
/// Moves the player ship from input and keeps it inside the bounds object.
/// </summary>
public class PilotController : BaseController 
{
	public GameObject MovementBoundsObject;
	public GameObject PlayerShipObject;
    public Animator ShipAnimator;

	// Player movement and velocity vars
	public Vector3 UpDownAcceleration = new Vector3(0, 20f, 0);
	public Vector3 ForwardBackAcceleration = new Vector3(0, 20f, 0);
	public float Drag = 0.5f;

	private Vector3 Velocity = Vector3.zero;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
        // The clamp runs after the move so the ship ends each frame inside the bounds.
        CalculateVelocity();
        RestrictShipMovement();
	}

	/// <summary>
	/// Input adds to velocity as acceleration, and drag then scales the whole velocity.
	/// </summary>
	void CalculateVelocity()
	{
		// ForwardBackAcceleration defaults to a y vector, so horizontal input moves the ship on y
		// unless set in the inspector.
		Velocity += ForwardBackAcceleration * Input.GetAxis("FlyHorizontal");
		Velocity += UpDownAcceleration * Input.GetAxis("FlyVertical");
        ShipAnimator.SetFloat("pitch", Input.GetAxis("FlyVertical"));

		// Input and drag both act once per frame, so the steady speed, Acceleration * Drag /
		// (1 - Drag) per second, is the same at any frame rate; 0.5 halves speed every frame.
		Velocity *= Drag;
		
		PlayerShipObject.transform.Translate(Velocity * Time.deltaTime);
	}

	/// <summary>
	/// The bounds are the bounds object's scale centred on its position, so a scale of 10 allows
	/// plus or minus 5.
	/// </summary>
	void RestrictShipMovement()
	{
		var endPos = PlayerShipObject.transform.position;
		if (PlayerShipObject.transform.position.x < 
		    MovementBoundsObject.transform.position.x - MovementBoundsObject.transform.localScale.x / 2)
		{
			endPos.x = MovementBoundsObject.transform.position.x - MovementBoundsObject.transform.localScale.x / 2;
			// Velocity on the clamped axis is zeroed so the ship does not keep pushing into the
			// edge.
			Velocity.x = 0;
		}
		if (PlayerShipObject.transform.position.x > 
		    MovementBoundsObject.transform.position.x + MovementBoundsObject.transform.localScale.x / 2)
		{
			endPos.x = MovementBoundsObject.transform.position.x + MovementBoundsObject.transform.localScale.x / 2;
			Velocity.x = 0;
		}

		if (PlayerShipObject.transform.position.y < 
		    MovementBoundsObject.transform.position.y - MovementBoundsObject.transform.localScale.y / 2)
		{
			endPos.y = MovementBoundsObject.transform.position.y - MovementBoundsObject.transform.localScale.y / 2;
			Velocity.y = 0;
		}
		if (PlayerShipObject.transform.position.y > 
		    MovementBoundsObject.transform.position.y + MovementBoundsObject.transform.localScale.y / 2)
		{
			endPos.y = MovementBoundsObject.transform.position.y + MovementBoundsObject.transform.localScale.y / 2;
			Velocity.y = 0;
		}
		PlayerShipObject.transform.position = endPos;
	}
	
}
