/*
 * On the end scene, takes the object carried over in GameSession.Result and moves its Skeleton
 * under this object at zero offset, unit scale and no rotation. It disables that skeleton's
 * Animators and destroys the rest of the carried object. RestartGame returns to IntroScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndResult : MonoBehaviour
{
    void Start()
    {
        Transform resultTransf = GameSession.Result;
        Skeleton result = resultTransf.GetComponentInChildren<Skeleton>();
        // Reparenting first lets the skeleton survive when the carried root is destroyed below.
        result.transform.SetParent(transform);
        result.transform.localPosition = Vector3.zero;
        result.transform.localScale = Vector3.one;
        result.transform.localRotation = Quaternion.identity;
        var anims = result.GetComponentsInChildren<Animator>();
        foreach (var anim in anims)
        {
            anim.enabled = false;
        }

        Destroy(resultTransf.gameObject);
    }


    public void RestartGame()
    {
        SceneManager.LoadScene("IntroScene");
    }
}
