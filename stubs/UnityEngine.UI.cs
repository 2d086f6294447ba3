// Stand-in for Unity's UI text (see UnityEngine.cs).
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
    public bool enabled = true;
}
