/*
 * Holds only two tunable values, a fire strength and a next colour.
 */
using UnityEngine;

public class PlayerFire : MonoBehaviour
{
    public float fireStrength = 500f;
    public Color nextColor = Color.red;

}
