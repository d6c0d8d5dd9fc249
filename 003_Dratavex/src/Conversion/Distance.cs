/*
 * Converts float lengths between inches and metres by the 2.54 cm per inch factor, so 10 inches
 * gives 10 * 2.54 / 100 = 0.254 metres.
 */
namespace Dratavex.Conversion
{
    public static class Distance
    {
        //1 metre is equal to 100/2.54=39.37007874015748 inches
        
        public static float InchesToMetres(float inches)
        {
            return inches * 2.54f / 100f;
        }

        public static float MetresToInches(float metres)
        {
            return metres * 100 / 2.54f;
        }
    }
}
