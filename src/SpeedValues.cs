/*
 * Holds the maximum speed, in units per second, that the input controllers scale their steps by.
 */
using UnityEngine;

public class SpeedValues : MonoBehaviour
{
    public float MaxSpeed = 6.0f;
}
