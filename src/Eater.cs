/*
 * Lets a character eat Edible objects it touches. Each frame it lists the colliders overlapping
 * its own. For each one tagged Edible, it fires the mouth's Eat trigger, merges that edible's
 * skeleton parts into its own Skeleton, and destroys the edible.
 */
using System.Collections.Generic;
using UnityEngine;

public class Eater : MonoBehaviour
{
    public Transform MouthObject;

    private List<Collider2D> _contacts = new List<Collider2D>();
    private Collider2D _col;
    private ContactFilter2D _contactFilter; 
    private Skeleton _eaterSkele;

    void Awake()
    {
        _col = GetComponent<Collider2D>();
        _eaterSkele = GetComponentInChildren<Skeleton>();
        if (_eaterSkele == null)
        {
            Debug.LogError("Eater " + name + " can't find its Skeleton!");
        }
    }

    void Update()
    {
        // NoFilter accepts every layer and depth, and the contact list is refilled on every call.
        _col.OverlapCollider(_contactFilter.NoFilter(), _contacts);

        foreach (var item in _contacts)
        {
            if (item.CompareTag("Edible"))
            {
                Edible e = item.GetComponent<Edible>();
                Eat(e);
            }
        }
    }

    private void Eat(Edible e)
    {
        Animator m;
        // The animation is optional; the parts are merged and the edible destroyed even without a
        // mouth Animator.
        if (MouthObject != null && MouthObject.TryGetComponent(out m))
        {
            m.SetTrigger("Eat");
        }
        _eaterSkele.AddParts(e.GetSkeleton().GetPartList());
        Destroy(e.gameObject);
    }
}
