/*
 * Component whose Start and Update bodies are empty, so it adds no behaviour.
 */
using UnityEngine;

public class LimbSlot : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
