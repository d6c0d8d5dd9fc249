namespace Dratavex.IO 
{
	using System;
	
	/// <summary>
	///   Utility class used for text alignment.
	/// </summary>
	public static class Alignment 
	{
	  /// <summary>
	  /// Types of alignment.
	  /// </summary>
	  public enum Type
	  {
		/// <summary>
		/// Declared first, so Centre is value 0 and is the value of any Type left unset.
		/// </summary>
		Centre, // The default value
		Left,
		Right,
		Top,
		Bottom
	  };
	  public static string GetAlignmentText(Type alignment)
      {
        switch(alignment)
        {
          case Type.Left:
              return "Left";
          case Type.Right:
              return "Right";
          case Type.Top:
              return "Top";
          case Type.Bottom:
              return "Bottom";
          // Centre and any undefined value both map to "Centre", so this method never returns
          // null.
          default:
              return "Centre";
        }
      }
	}
}
