/*
 * Marker subclass of BodyPart; LegLeft derives from it.
 */
using UnityEngine;

public class Leg : BodyPart
{
}
