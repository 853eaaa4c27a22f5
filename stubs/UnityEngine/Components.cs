// A plain stand-in for the Unity engine (its built-in components and 2D physics), written from what
// the game's scripts call; not the engine. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

    // Maps screen to world one to one, from the camera's own position.
    public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
}

public class Animator : Behaviour
{
    public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
    public readonly HashSet<string> Triggers = new HashSet<string>();

    public void SetFloat(string name, float value) => Floats[name] = value;

    public void SetTrigger(string name) => Triggers.Add(name);
}

public class SpriteRenderer : Component
{
    public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
}

public class Grid : Behaviour
{
}

/// <summary>
/// A box around the position plus offset, in x and y.
/// </summary>
public abstract class Collider2D : Behaviour
{
    public Vector3 offset;
    // The position the physics last took from the transform; queries read this one.
    internal Vector3 _position;

    internal abstract Vector3 Extents { get; }

    public bool OverlapPoint(Vector3 point) => Overlaps(point, Vector3.zero);

    /// <summary>
    /// Refills the results with the other enabled colliders on active objects that overlap this one.
    /// </summary>
    public int OverlapCollider(ContactFilter2D contactFilter, List<Collider2D> results)
    {
        results.Clear();
        results.AddRange(Object.FindObjectsOfType<Collider2D>().Where(c => c != this && c.Overlaps(_position + offset, Extents)));
        return results.Count;
    }

    private bool Overlaps(Vector3 center, Vector3 extents)
    {
        Vector3 d = _position + offset - center;
        Vector3 e = Extents + extents;
        return enabled && gameObject.activeInHierarchy && Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
    }
}

public class BoxCollider2D : Collider2D
{
    public Vector3 size = Vector3.one;

    internal override Vector3 Extents => size * 0.5f;
}

/// <summary>
/// Colliders take their transforms' positions only at the physics step or here, as in the engine
/// with its automatic sync off, the default.
/// </summary>
public static class Physics2D
{
    public static void SyncTransforms()
    {
        foreach (var c in Engine.Components.OfType<Collider2D>())
        {
            c._position = c.transform.position;
        }
    }
}

public struct ContactFilter2D
{
    public ContactFilter2D NoFilter() => new ContactFilter2D();
}
