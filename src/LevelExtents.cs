/*
 * Holds Max and Min transforms and exposes the last-woken instance through a static field.
 */
using UnityEngine;

public class LevelExtents : MonoBehaviour
{
    public Transform Max;
    public Transform Min;

    public static LevelExtents Instance;

    private void Awake()
    {
        Instance = this;
    }
}
