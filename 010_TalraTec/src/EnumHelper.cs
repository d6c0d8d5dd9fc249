/*
 * Lazily yields each integer from zero up to the enum's member count, cast to the enum type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TalraTec
{
    public static class EnumHelper
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static IEnumerable<EnumType> Enumerate<EnumType>()
        {
            int value_count = Enum.GetValues(typeof(EnumType)).Length;
            // Matches the members only when they are numbered 0 through n-1; the unboxing cast
            // through object requires an int-based enum.
            for (int enum_value = 0; enum_value != value_count; ++enum_value)
            {
                yield return (EnumType)(object)enum_value;
            }
        }
    }
}
