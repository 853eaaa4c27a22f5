/*
 * Plain pair of a BodyPart reference and a float value.
 */
using UnityEngine;

public struct BodyPartValue
{
    public BodyPart Limb;
    public float Value;
}
