/*
 * Defines material render-state enumerations for blend factors, comparison functions, polygon fill
 * and face culling.
 */
using TalraTec;

namespace Dratavex.Materials
{
  /// <summary>
  /// Each member is a distinct bit, so factors can be OR-combined; the highest, 1 &lt;&lt; 14 =
  /// 16384, still fits the short backing type, whose maximum is 32767.
  /// </summary>
  [System.Flags] 
  public enum BlendMode  : short
  {
    ZERO                = 1 << 0,
    ONE                 = 1 << 1,
    SRCCOLOR            = 1 << 2,
    INVSRCCOLOR         = 1 << 3,
    SRCALPHA            = 1 << 4,
    INVSRCALPHA         = 1 << 5,
    DESTALPHA           = 1 << 6,
    INVDESTALPHA        = 1 << 7,
    DESTCOLOR           = 1 << 8,
    INVDESTCOLOR        = 1 << 9,
    SRCALPHASAT         = 1 << 10,
    BOTHSRCALPHA        = 1 << 11,
    BOTHINVSRCALPHA     = 1 << 12,
    BLENDFACTOR         = 1 << 13,
    INVBLENDFACTOR      = 1 << 14,
  }

  /// <summary>
  /// Plain sequential codes from 0 to 7 rather than flags, so values are not meant to be combined.
  /// </summary>
  public enum BlendComparison 
  {
    NEVER               = 0,
    LESS                = 1,
    EQUAL               = 2,
    LESSEQUAL           = 3,
    GREATER             = 4,
    NOTEQUAL            = 5,
    GREATEREQUAL        = 6,
    ALWAYS              = 7,
  }

  public enum FillMode
  {
    POINT               = 0,
    WIREFRAME           = 1,
    SOLID               = 2,
  }

  public enum CullMode
  {
    NONE                = 0,
    CW                  = 1,
    CCW                 = 2,
  }
}
