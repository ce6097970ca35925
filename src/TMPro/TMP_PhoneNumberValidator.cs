/*
 * Builds a phone-number mask as digits are typed: the ten digits 1234567890 become "(123)
 * 456-7890". Each call reads the current text length and appends the digit along with any
 * parenthesis, space or dash due at that point, then sets the caret. Non-digits are rejected by
 * returning 0. The extra cases repair partly typed text: "(123" or "(123)" plus 4 both give "(123)
 * 4", and "(123) 456" plus 7 gives "(123) 456-7".
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation for entering phone numbers
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            if (ch < '0' || ch > '9')
                return (char) 0;

            int length = text.Length;
            // Only the case whose index equals the current length appends. Every earlier case just
            // overwrites pos, so pos ends at the value set by case min(length, 13).
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:

                        // Empty text starts the mask: typing 5 gives "(5" with the caret at 2.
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
                        // The third area-code digit closes the group: "(12" plus 3 gives "(123) "
                        // with the caret at 6.
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    case 4:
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
                        // The third exchange digit adds the dash: "(123) 45" plus 6 gives "(123)
                        // 456-" with the caret at 10.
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
                    // At a length of 14 or more no case appends, yet the digit is still returned
                    // and pos stays 14 from case 13.
                    default: continue;
                }
            }

            return ch;
        }
    }
}
