/*
 * Two TMP input validators that return 0 for a rejected character. The digit validator appends
 * digits to the end of the text and rejects anything else. The phone validator builds "(xxx)
 * xxx-xxxx" as digits arrive: it inserts the bracket, space and dash itself and moves the caret
 * past them.
 */
using UnityEngine;
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate (ref string text, ref int pos, char ch)
        {         
            if (ch >= '0' && ch <= '9')
            {                                    
                // The digit goes on the end of the text whatever pos is, then pos advances by one.
                text += ch;
                pos += 1;
                return ch;
            }
        
            return (char)0;
        }      
    }
    
    
    
    /// <summary>
    /// Sample custom validation script for a phone number.
    /// Format: (xxx) xxx-xxxx where x is a number from 0 - 9
    /// </summary>
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate (ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            if (ch < '0' || ch > '9')
                return (char)0;

            int length = text.Length;
            
            // Only the case where i equals the current length appends, so each call adds one
            // piece. pos is set on every pass, so the last pass, i == length, decides it. Text of
            // 14 or more characters gets nothing appended.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    // Typing 1234567890 into empty text gives "(1", "(12", "(123) ", "(123) 4",
                    // "(123) 45", "(123) 456-", "(123) 456-7" and ends at "(123) 456-7890", 14
                    // characters.
                    case 0:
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
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    // Cases 4, 5 and 9 add a missing separator along with the digit: "(123" plus 4
                    // becomes "(123) 4".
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
                }                                                        
            }       
            return ch;
        }
    }
}
