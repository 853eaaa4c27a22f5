/*
 * Torso part type; Skeleton shows its highest-valued torso even below the threshold.
 */
using UnityEngine;

public class Torso : BodyPart
{
}
