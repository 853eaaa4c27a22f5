/*
 * Right-arm part type, which Skeleton gathers into its ArmsR list.
 */
using UnityEngine;

public class ArmRight : Arm
{
}
