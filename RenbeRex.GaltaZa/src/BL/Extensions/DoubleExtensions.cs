using System;

namespace RenbeRex.GaltaZa.BL.Extensions
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Limits a value to the range from min to max.
        /// </summary>
        public static double Clamp(this double value, double min, double max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }
}
