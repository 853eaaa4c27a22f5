/*
 * Left-leg part type, which Skeleton gathers into its LegsL list.
 */
using UnityEngine;

public class LegLeft : Leg
{
}
