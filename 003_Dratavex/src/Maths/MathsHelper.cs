namespace Dratavex.Maths
{
    public static class MathsHelper
    {
        public static bool IsPowerOfTwo(int value)
        {
            return value > 0 && (value & (value - 1)) == 0;
        }

        /// <summary>
        /// The smallest power of two that is not less than value, e.g. 300 gives 512 and 256 gives 256.
        /// </summary>
        public static uint GetHighestPowTwo(uint value)
        {
            value--;
            value |= value >> 1;
            value |= value >> 2;
            value |= value >> 4;
            value |= value >> 8;
            value |= value >> 16;
            return value + 1;
        }
    }
}
