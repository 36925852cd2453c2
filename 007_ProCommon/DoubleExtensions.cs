using System;

namespace Pro.Common
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Rounded to the given decimals, halves away from zero (2.5 with 0 gives 3, not 2).
        /// </summary>
        public static double Round(this double aValue, int aDecimals)
        {
            return Math.Round(aValue, aDecimals, MidpointRounding.AwayFromZero);
        }
    }
}
