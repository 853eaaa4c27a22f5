/*
 * Right-leg part type deriving straight from BodyPart, which Skeleton gathers into LegsR.
 */
using UnityEngine;

public class LegRight : BodyPart
{
}
