// Stand-in for the Unity engine: the UI components.
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text;
}

public class Image : MonoBehaviour
{
}
