/*
 * Component whose Start and Update bodies are empty, so attaching it changes nothing.
 */
using UnityEngine;

public class CharacterCreator : MonoBehaviour
{
    private void Start()
    {
    }

    void Update()
    {
    }
}
