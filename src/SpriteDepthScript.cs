/*
 * Each physics step copies the object's y position into its z position.
 */
using UnityEngine;

public class SpriteDepthScript : MonoBehaviour
{
    private SpriteRenderer _sr;
    private Transform _t;
    private Vector3 _v;

    void Awake()
    {
        _sr = GetComponent<SpriteRenderer>();
        _t = GetComponent<Transform>();
    }

    /// <summary>
    /// This runs on the fixed physics rate, so depth updates per physics step rather than per
    /// rendered frame.
    /// </summary>
    private void FixedUpdate()
    {
        _v = _t.position;
        // Depth follows height, so lower sprites are nearer.
        _v.z = _v.y;
        _t.position = _v;
    }
}
