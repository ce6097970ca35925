/*
 * A TextMeshPro input validator that accepts only the digits 0–9, appending each one to text and
 * moving the caret past it. Any other character returns '\0' and leaves text and pos untouched.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function for digits [0-9]
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                ++pos;
                return ch;
            }

            return '\0';
        }
    }
}
