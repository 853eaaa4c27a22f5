/*
 * While the left mouse button is held, moves the character toward the cursor's world position
 * through its CharacterMover.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterMover))]
[RequireComponent(typeof(SpeedValues))]
public class MouseController : MonoBehaviour
{
    private CharacterMover _m;
    private SpeedValues _sv;
    private Transform _t;

    void Awake()
    {
        _m = GetComponent<CharacterMover>();
        _sv = GetComponent<SpeedValues>();
        _t = GetComponent<Transform>();
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = 0;
            // Clamping the offset to length 1 gives full speed one unit or more away and slows the
            // approach inside that. For example, 0.5 units away moves at half MaxSpeed.
            _m.Move(Vector3.ClampMagnitude(pos - _t.position, 1.0f) * _sv.MaxSpeed * Time.deltaTime);
        }
    }
}
