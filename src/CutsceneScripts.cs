/*
 * Loads PlayScene as soon as this component is enabled, or whenever ChangeScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CutsceneScripts : MonoBehaviour
{

    void OnEnable()
    {
        ChangeScene();
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene("PlayScene");
    }
}
