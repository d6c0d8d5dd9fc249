/*
 * Static helpers that keep a number inside limits, either by clamping it to a bound or by wrapping
 * it around in steps of max. The decimal and float overloads share the same logic, and the
 * instance constructor holds no state.
 */
using System.Runtime.CompilerServices;

namespace Dratavex.Utils
{
    public partial class Clipper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Clipper()
        {
        }

        #region ClipValueTo* Functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ClipValueToLowerBound(float input, float min)
        {
            if (input < min)
                return min;
            return input;
        }

        /// <summary>
        /// Takes max before min, and min is tested first, so if min exceeds max the result is min;
        /// for example, value 5, max 10, min 0 gives 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ClipValueToBounds(decimal value, decimal max, decimal min)
        {
            if (value < min)
                value = min;
            else if (value > max)
                value = max;

            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ClipValueToBounds(float value, float max, float min)
        {
            if (value < min)
                value = min;
            else if (value > max)
                value = max;

            return value;
        }

        #endregion

        #region ClipValueWithOverflow Functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ClipValueWithOverflow(decimal input, decimal min, decimal max)
        {
            decimal toReturn = input;

            // Wraps in steps of max, not of max minus min, and max must be positive for the loops
            // to end; with min 0 and max 360, 370 becomes 10 and -30 becomes 330.
            while (toReturn >= max)
            {
                toReturn -= max;
            }

            while (toReturn < min)
            {
                toReturn += max;
            }
            return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ClipValueWithOverflow(float input, float min, float max)
        {
            float toReturn = input;

            while (toReturn >= max)
            {
                toReturn -= max;
            }

            while (toReturn < min)
            {
                toReturn += max;
            }
            return toReturn;
        }

        #endregion

    }
}
