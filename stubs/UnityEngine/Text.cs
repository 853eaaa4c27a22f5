// A plain stand-in for the Unity engine's UI text; nothing is drawn.
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text;
}
