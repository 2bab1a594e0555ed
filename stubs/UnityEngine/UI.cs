// A stand-in for Unity's UI components: the members that the game's scripts call, each a component.
namespace UnityEngine.UI;

public class Dropdown : MonoBehaviour
{
    public int value;
}

public class Image : MonoBehaviour
{
    public float fillAmount = 1;
}

public class Text : MonoBehaviour
{
    public string text;
}
