// Stand-in for Unity's UI Text component (UnityEngine.UI): it holds the string that the engine would draw.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
