using System.Collections.Generic;
using UnityEngine;

public class MovableLevel : MonoBehaviour
{
    public Collider2D WalkableArea;
    public Grid WalkableGrid;
    public ContactFilter2D PlayerContactFilter;

    private Collider2D[] _colliders;

    void Awake()
    {
        // Overwrites any inspector value with this object's own collider.
        WalkableArea = GetComponent<Collider2D>();
        _colliders = GetComponentsInChildren<Collider2D>();
        for (int i = 0; i < _colliders.Length; i++)
        {
            if (_colliders[i].CompareTag("Edible"))
            {
                // Edible colliders are nulled, not removed, so the array length stays and checks
                // skip nulls.
                _colliders[i] = null;
            }
        }
        WalkableGrid = GetComponent<Grid>();
        Debug.Log("Colliders: " + _colliders.Length);
    }

    public bool IsWalkable(Vector3 pos)
    {
        foreach (var col in _colliders)
        {
            if (col != null && col.tag != "Edible" && col.OverlapPoint(pos))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// nextPos is the step to test, an offset from the feet collider's position.
    /// </summary>
    public bool IsWalkable(Collider2D feetCollider, Vector3 nextPos)
    {
        if (feetCollider == null)
        {
            return false;
        }

        Vector3 originalPos = feetCollider.transform.position;
        // Moves the collider only to test the overlap, then puts it back before returning; each
        // move is synced, as physics takes transforms only at its step.
        feetCollider.transform.position = originalPos + nextPos;
        Physics2D.SyncTransforms();

        var contacts = new List<Collider2D>();
        // NoFilter means the inspector filter's settings are not used.
        int cnt = feetCollider.OverlapCollider(PlayerContactFilter.NoFilter(), contacts);

        feetCollider.transform.position = originalPos;
        Physics2D.SyncTransforms();

        // Any overlap at all, of any object, counts as blocked.
        if (cnt > 0)
        {
            return false;
        }
        return true;
    }
}
