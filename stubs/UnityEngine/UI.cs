/*
 * Stand-in for Unity's UI (UnityEngine.UI) and scene management: the widgets keep the values that
 * the scripts set and read, and nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0, 1); }
        }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    // Setting the text also sets the text component, as Unity's does.
    public class InputField : MonoBehaviour
    {
        public Text textComponent;
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                this.value = value;
                if (textComponent != null)
                    textComponent.text = value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts import the namespace and call nothing in it.
    public static class SceneManager { }
}
