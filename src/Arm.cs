/*
 * Marker subclass of BodyPart with no members of its own; the arm types below derive from it.
 */
using UnityEngine;

public class Arm : BodyPart
{
}
