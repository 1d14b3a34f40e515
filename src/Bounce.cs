/*
 * Marker component; a Projectile hitting an object that carries it reflects instead of exploding.
 */
using UnityEngine;

public class Bounce : MonoBehaviour {

    public Bounce()
    {
    }
    
}
