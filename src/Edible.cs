/*
 * Makes an edible creature wander. Each frame it steps along a unit direction that rotates over
 * time, at a rate picked at random on wake. The step is scaled by frame time and passed to its
 * CharacterMover. GetSkeleton exposes its Skeleton so an eater can read the parts.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterMover))]
public class Edible : MonoBehaviour
{
    private CharacterMover _m;
    private Vector3 _moveVector;
    private float _moveRandomizer = 1.0f;
    private Animator _anim;
    private Skeleton _skele;

    private void Awake()
    {
        _m = GetComponent<CharacterMover>();
        _anim = GetComponentInChildren<Animator>();
        _moveRandomizer = Random.Range(-2.0f, 2.0f);
        _skele = GetComponentInChildren<Skeleton>();
    }

    private void Update()
    {
        // The rate, between -2 and 2 radians per second, sets both turning speed and direction, so
        // some creatures circle clockwise and others counter-clockwise.
        float angle = (Time.time * _moveRandomizer) % (Mathf.PI * 2.0f);

        _moveVector.x = Mathf.Cos(angle);
        _moveVector.y = Mathf.Sin(angle);

        Debug.DrawRay(transform.position, _moveVector);
        _m.Move(_moveVector * Time.deltaTime);
    }

    public Skeleton GetSkeleton()
    {
        return _skele;
    }
}
