/*
 * Holds in-memory layouts for DXT compressed alpha and colour blocks and for the DirectDraw
 * surface description and pixel format of DDS textures.
 */
using System;

namespace Dratavex.Textures
{
  internal struct DXTAlphaBlock3BitLinear
  {
    public byte Alpha0;
    public byte Alpha1;
    public UInt64 Indices;
  } 

  internal struct DXTAlphaBlockExplicit
  {
    /// <summary>
    /// An array field is null in a default struct and must be allocated before use; copying the
    /// struct shares the same array.
    /// </summary>
    public byte[] Alpha;
  }

  internal struct DXTColourBlock
  {
    public UInt16 Colour0;
    public UInt16 Colour1;
    public UInt32 Indices;
  }

  public struct DDPixelFormat
  {
    public uint Size;
    public uint Flags;
    public uint FourCC;
    public uint RGBBitCount;
    public uint RBitMask;
    public uint GBitMask;
    public uint BBitMask;
    public uint RGBAlphaBitMask;
  }

  public struct DDSCaps2
  {
    public uint Caps1;  
    public uint Caps2;  
    /// <summary>
    /// Same rule as other array fields: null until allocated.
    /// </summary>
    public uint[] Reserved;
  }

  public struct DDSurfaceDesc2
  {
    public uint Size;
    public uint Flags; 
    public uint Height; 
    public uint Width;
    public uint PitchOrLinearSize;
    public uint Depth;
    public uint MipMapCount;
    public uint[] Reserved;
    public DDPixelFormat DdpfPixelFormat;
    public DDSCaps2 DDSCaps;
    public uint Reserved2;
  }
}
