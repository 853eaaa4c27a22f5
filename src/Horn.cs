/*
 * Horn part type, which Skeleton gathers into its Horns list.
 */
using UnityEngine;

public class Horn : BodyPart
{
}
