/*
 * Left-arm part type, which Skeleton gathers into its ArmsL list.
 */
using UnityEngine;

public class ArmLeft : Arm
{
}
