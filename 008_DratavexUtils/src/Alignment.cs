/*
 * Rounds a value up to the next multiple of a boundary, so 10 with boundary 4 gives 12.
 */
namespace Dratavex.Utils
{
	public static class BoundaryAlignment
	{
		public static uint AlignValueToNextBoundary(uint value, uint boundary)
		{
			if ((value % boundary) == 0) return value;

			var result = (value + (boundary - (value % boundary)));

			return result;
		}
	}
}
