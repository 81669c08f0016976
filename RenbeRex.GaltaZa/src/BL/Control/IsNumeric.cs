/*
 * Reports whether a string parses as a double under the current culture: it tries double.Parse and
 * maps a FormatException to false.
 */
using System;

namespace RenbeRex.GaltaZa.BL.Control
{
    class IsNumeric
    {
        public static bool BoolIsNumeric(string valore)
        {
            try
            {
                double Num;
                Num = double.Parse(valore);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
