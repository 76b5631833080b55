// Stand-in for TextMesh Pro (TMPro): the text, dropdown and input field elements that the scripts
// in src/ and the console player use. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Text { }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public TMP_InputValidator inputValidator;

        /// <summary>A typed character: a custom validator edits the text itself, 0 back refuses it.</summary>
        public void Append(char ch)
        {
            int pos = text.Length;
            if (inputValidator == null)
                text += ch;
            else
                inputValidator.Validate(ref text, ref pos, ch);
        }
    }
}
