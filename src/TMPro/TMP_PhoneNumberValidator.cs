/*
 * Input validator that builds a phone number in the form "(123) 456-7890" as digits are typed,
 * adding the parentheses, space and dash at fixed lengths; non-digits return (char)0 and leave the
 * text unchanged.
 */
using UnityEngine;
using TMPro;


namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Check if input character is valid for a number
            if (ch < '0' || ch > '9') return (char)0;

            // The current length picks the case that appends: only the case whose i equals length
            // adds text, while every case up to it sets pos, so pos ends at the last one run,
            // which is the new length.
            int length = text.Length;


            // Typing 1 through 0 gives "(1", "(12", "(123) ", "(123) 4", "(123) 45", "(123) 456-",
            // "(123) 456-7" and so on to "(123) 456-7890".
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        // Empty text starts with the opening parenthesis: '1' gives "(1" with pos
                        // 2.
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text += ch;
                        pos = 3;
                        break;
                    case 3:
                        // The third area digit closes the group: "(12" plus '3' gives "(123) "
                        // with pos 6.
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        // Cases 1, 4, 5 and 9 handle lengths that fall inside a separator, such as
                        // after deleting, by adding the missing part first: "(123" plus '4' gives
                        // "(123) 4".
                        if (i == length)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text += ch;
                        pos = 8;
                        break;
                    case 8:
                        // The sixth digit adds the dash: "(123) 45" plus '6' gives "(123) 456-"
                        // with pos 10.
                        if (i == length)
                            text += ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text += ch;
                        pos = 13;
                        break;
                    case 13:
                        if (i == length)
                            text += ch;
                        pos = 14;
                        break;
                    // At length 14 or more no case appends, so "(123) 456-7890" stays as it is and
                    // pos keeps 14 from case 13.
                    default:
                        break;
                }
            }

            // Returns the typed digit in every case, including when the text was left unchanged.
            return ch;
        }
    }
}
