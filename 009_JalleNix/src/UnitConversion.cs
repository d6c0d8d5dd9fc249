/*
 * Converts metres to inches by multiplying by 39.37008 inches per metre.
 */
using System.Runtime.CompilerServices;

namespace JalleNix
{
    public class UnitConversion
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float MetresToInches(float metres)
        {
            return metres * 39.37008f;
        }
    }
}
