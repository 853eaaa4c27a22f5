/*
 * Turns the Horizontal and Vertical input axes into a step for the CharacterMover each frame. The
 * step is scaled by MaxSpeed and frame time, so MaxSpeed is in units per second.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterMover))]
[RequireComponent(typeof(SpeedValues))]
public class KeyboardController : MonoBehaviour
{
    private CharacterMover _m;
    private Vector3 _inputVector;
    private SpeedValues _speedVals;

    void Awake()
    {
        _m = GetComponent<CharacterMover>();
        _speedVals = GetComponent<SpeedValues>();
    }

    void Update()
    {
        _inputVector.x = Input.GetAxis("Horizontal");
        _inputVector.y = Input.GetAxis("Vertical");

        _m.Move(_inputVector * _speedVals.MaxSpeed * Time.deltaTime);
    }
}
