// Stand-in for Unity's UI package (UnityEngine.UI): the Image and Text graphics the game scripts fill.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
