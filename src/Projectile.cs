/*
 * Holds a projectile object, its target point and a speed that defaults to 100.
 */
using UnityEngine;

public class Projectile
{
    public GameObject projectile;
    public Vector3 target;
    public float speed = 100;

    public Projectile()
    {

    }
}
