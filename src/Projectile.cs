/*
 * Coloured bullet that stays still until Fire gives it a velocity, then flies until its ten-second
 * lifetime ends. Shooters clone a template, call SetColor, then Fire; hit handlers call Destroy.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Projectile : MonoBehaviour 
{
    [HideInInspector]
    public ColorHelper.ColorType MyColor { get; private set; }

    private Vector3 Velocity;    
    public float TravelSpeed = 300;
    public int Damage = 10;
    private float BulletLifetime = 10;    
    public Alignment MyAlignment;
    public enum Alignment{Good, Bad};
    private bool IsAlive = false;

    void Update()
    {
        if (IsAlive)
        {
            transform.Translate(Velocity * Time.deltaTime);
            BulletLifetime -= Time.deltaTime;
        }

        // This check runs even before Fire, but the timer only counts down once the bullet is
        // fired.
        if (BulletLifetime < 0)
        {
            Destroy(gameObject);
        }
    }

    public void SetColor(ColorHelper.ColorType color)
    {
        MyColor = color;
        GetComponent<MeshRenderer>().material.SetColor("_TintColor", ColorHelper.GetColorValue(color));
    }

    public void Fire(Vector3 direction)
    {
        Velocity = direction * TravelSpeed;
        IsAlive = true;
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
