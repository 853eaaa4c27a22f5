/*
 * Moves a character through a MovableLevel. Callers queue steps with Move, which accepts a step
 * only when the level reports the probed spot walkable. FixedUpdate then applies the summed
 * movement and clears it. When Focused, the level is translated the opposite way instead, so the
 * character stays put while the world shifts around it. If child Animators exist, a rolling
 * five-sample average of movement drives their move_speed, and the X scale flips to face the
 * direction of travel.
 */
using UnityEngine;

public class CharacterMover : MonoBehaviour
{
    public MovableLevel Level;
    public bool Focused;
    public Vector3 CollisionPoint;
    public Collider2D FeetCollider;

    private Transform _t;
    private Vector3 _movement;
    private Animator[] _anims;
    private bool _animate;
    private int _avgCounter;
    /// <summary>
    /// Ring buffer holding the last five per-step movement magnitudes, used for the animation speed
    /// average.
    /// </summary>
    private float[] _avgArray = new float[5];

    private Vector3 _mirrorVector = Vector3.one;
    private Vector3 _oScale;

    private void Awake()
    {
        _t = GetComponent<Transform>();
        if (Level == null)
        {
            Level = FindObjectOfType<MovableLevel>();
        }

        _anims = GetComponentsInChildren<Animator>();
        _animate = _anims != null && _anims.Length > 0;
        Debug.Log(name + " is animated: " + _animate);
        for (int i = 0; i < _avgArray.Length; i++)
        {
            _avgArray[i] = 0.0f;
        }
        _oScale = _t.localScale;
        // Starts from the original scale, so mirroring only ever changes the X component.
        _mirrorVector = _oScale;
    }

    public void Move(Vector3 dir)
    {
        // Probes ahead of the step: the movement already queued, plus this step, plus a 0.1-unit
        // margin along its direction. With a FeetCollider the offset from the current position is
        // tested; otherwise the point plus CollisionPoint is tested. With no Level, every step is
        // accepted.
        Vector3 nextPos = _t.position + _movement + dir + (dir.normalized * 0.1f);
        if (Level == null || (FeetCollider != null ? Level.IsWalkable(FeetCollider, nextPos - _t.position) : Level.IsWalkable(nextPos + CollisionPoint)))
        {
            // Accepted steps add up until the next FixedUpdate, so several Update calls between
            // physics steps combine into one move.
            _movement += dir;
        }
    }

    private void FixedUpdate()
    {
        if (Level == null)
        {
            return;
        }

        if (!Focused)
        {
            _t.Translate(_movement);
        }
        else
        {
            // Moving the level by the negative step gives the same relative motion while this
            // transform stays still.
            Level.transform.Translate(-_movement);
        }

        if (_animate)
        {
            // Average the amount of movement
            float avg = 0.0f;
            for (int i = 0; i < _avgArray.Length; i++)
            {
                avg += _avgArray[i];
            }
            avg /= _avgArray.Length;
            // The average is taken before the current magnitude is stored, so it covers the
            // previous five steps. For example, samples 0, 0, 0, 0.1, 0.1 give 0.04, and a
            // move_speed of 0.24.
            _avgArray[_avgCounter] = _movement.magnitude;
            _avgCounter = (_avgCounter + 1) % _avgArray.Length;

            foreach (var anim in _anims)
            {
                // Animators tagged Mouth are skipped, so their speed parameter is left alone.
                if (anim.tag != "Mouth")
                {
                    anim.SetFloat("move_speed", avg * 6);
                }
            }
            // The sign of x flips the original X scale. A step with no horizontal movement keeps
            // the last facing.
            if (_movement.x != 0.0f)
            {
                _mirrorVector.x = (_movement.x > 0.0f ? 1 : -1) * _oScale.x;
                _t.localScale = _mirrorVector;
            }
        }

        // Clearing here means queued steps are used exactly once, by the next physics step.
        _movement.Set(0.0f, 0.0f, 0.0f);
    }

    private void OnDrawGizmosSelected()
    {
        // Editor marker for the point tested when no FeetCollider is set.
        Gizmos.DrawWireSphere(transform.position + CollisionPoint, 0.1f);
    }
}
