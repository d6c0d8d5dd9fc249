/*
 * Reads DXT1, DXT2/3 and DXT4/5 compressed DDS surfaces into per-block structs, decodes them into
 * a Bitmap pixel by pixel, encodes a Bitmap into DXT5-style blocks, and writes the header and
 * blocks back to a stream. Load reads the four-character magic, then the 124-byte header, then
 * PitchOrLinearSize body bytes, and LoadBody dispatches on the FourCC to fill the block lists. The
 * header, xBlocks, yBlocks and the three block lists are shared state: GetDDSAsBitmap and SaveData
 * walk the lists with one running counter, so Load or GetBitmapAsDDS must have filled them first.
 * GetBitmapAsDDS rebuilds the header itself and always marks it as DXT5.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Dratavex.Maths;
using System.Runtime.CompilerServices;

#endregion

namespace Dratavex.Textures
{
    public class DDSFile
    {
        #region Constants
        /// <summary>
        /// Compared with the pixel format's FourCC as read by a little-endian ReadUInt32; DXT2
        /// shares the DXT3 paths and DXT4 shares the DXT5 paths in both decoding and loading.
        /// </summary>
        private const uint DXT1_FOURCC  = 0x31545844;
        private const uint DXT2_FOURCC  = 0x32545844;
        private const uint DXT3_FOURCC  = 0x33545844;
        private const uint DXT4_FOURCC  = 0x34545844;
        private const uint DXT5_FOURCC  = 0x35545844;
        /// <summary>
        /// Compared with the first four characters read by Load; a mismatch aborts loading before
        /// any header field is read.
        /// </summary>
        private const string DDS_MAGIC = "DDS ";
        #endregion

        #region Flags
        /// <summary>
        /// Bits of the header Flags field; the 0x81007 written by GetBitmapAsDDS is CAPS | HEIGHT |
        /// WIDTH | PIXELFORMAT | LINEARSIZE (0x1 + 0x2 + 0x4 + 0x1000 + 0x80000).
        /// </summary>
        private const uint DDSD_CAPS = 0x1;
        private const uint DDSD_HEIGHT = 0x2;
        private const uint DDSD_WIDTH = 0x4;
        private const uint DDSD_PITCH = 0x8;
        private const uint DDSD_PIXELFORMAT = 0x1000;
        private const uint DDSD_MIPMAPCOUNT = 0x20000;
        private const uint DDSD_LINEARSIZE = 0x80000;
        private const uint DDSD_DEPTH = 0x800000;

        private const uint DDPF_ALPHAPIXELS = 0x1;
        private const uint DDPF_FOURCC = 0x04;
        private const uint DDPF_RGB = 0x40;

        private const uint DDSCAPS_COMPLEX = 0x8;
        private const uint DDSCAPS_TEXTURE = 0x1000;
        private const uint DDSCAPS_MIPMAP = 0x400000;

        /// <summary>
        /// Bits of the Caps2 field; the writer in GetBitmapAsDDS sets Caps2 to 0, and no bit here
        /// is tested when loading.
        /// </summary>
        private const uint DDSCAPS2_CUBEMAP = 0x200;
        private const uint DDSCAPS2_CUBEMAP_POSITIVEX = 0x400;
        private const uint DDSCAPS2_CUBEMAP_NEGATIVEX = 0x800;
        private const uint DDSCAPS2_CUBEMAP_POSITIVEY = 0x1000;
        private const uint DDSCAPS2_CUBEMAP_NEGATIVEY = 0x2000;
        private const uint DDSCAPS2_CUBEMAP_POSITIVEZ = 0x4000;
        private const uint DDSCAPS2_CUBEMAP_NEGATIVEZ = 0x8000;
        private const uint DDSCAPS2_VOLUME = 0x200000;
        #endregion

        #region Structs
        /// <summary>
        /// One 4x4 tile of source pixels, stored row by row so that pixel (xx, yy) sits at index yy
        /// * 4 + xx, the same order the colour and alpha index fields use.
        /// </summary>
        private struct BitmapPixelBlock
        {
            public Color[] Colours;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Filled by Load or by GetBitmapAsDDS; its FourCC decides which block lists the decoder
        /// and SaveData read.
        /// </summary>
        private DDSurfaceDesc2 header;

        /// <summary>
        /// Width / 4 and Height / 4 with integer truncation, so a 10-pixel-wide surface gives 2
        /// block columns and the last 2 columns of pixels get no block.
        /// </summary>
        private int xBlocks;
        private int yBlocks;

        /// <summary>
        /// alphaBlocks holds DXT4/5 interpolated alpha, alphaBlocksExplicit holds DXT2/3 4-bit
        /// alpha, and colourBlocks is used by every format; all three are created by the
        /// constructor and never null.
        /// </summary>
        private List<DXTAlphaBlock3BitLinear> alphaBlocks;
        private List<DXTAlphaBlockExplicit> alphaBlocksExplicit;
        private List<DXTColourBlock> colourBlocks;
        #endregion

        #region Public Accessors
        public DDSurfaceDesc2 Header
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.header; }
        }
        #endregion

        #region ToBitmap
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetDDSAsBitmap()
        {
            // The chosen decoder expects the lists that the matching LoadDXTnBody filled; any
            // other FourCC throws here just as it does when loading.
            if (this.header.DdpfPixelFormat.FourCC == DXT4_FOURCC ||
                this.header.DdpfPixelFormat.FourCC == DXT5_FOURCC)
                return this.GetDXT5DDSAsBitmap();
            else if (this.header.DdpfPixelFormat.FourCC == DXT2_FOURCC ||
                this.header.DdpfPixelFormat.FourCC == DXT3_FOURCC)
                return this.GetDXT3DDSAsBitmap();
            else if (this.header.DdpfPixelFormat.FourCC == DXT1_FOURCC)
                return this.GetDXT1DDSAsBitmap();
            else
                throw new FormatException("Unsupported DXTn pixel format found");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap GetDXT1DDSAsBitmap()
        {
            // The bitmap is sized from the header while block loops run over xBlocks * yBlocks,
            // one 4x4 tile per colour block.
            Bitmap bitmap = new Bitmap((int)this.header.Width, (int)this.header.Height);

            DXTColourBlock colourBlock;
            List<Color> colours = new List<Color>();
            int i = 0;
            for (int yBlock = 0; yBlock < this.yBlocks; yBlock++)
            {
                for (int xBlock = 0; xBlock < this.xBlocks; xBlock++)
                {
                    colourBlock = this.colourBlocks[i];
                    // Passing true lets a block whose Colour0 <= Colour1 decode to three colours
                    // plus transparent, while the other blocks get four opaque colours.
                    GetColourBlockColours(ref colourBlock, colours, true);

                    uint colourIndex;
                    int indexNumber = 0;
                    for (int y = 0; y < 4; y++)
                    {
                        for (int x = 0; x < 4; x++)
                        {
                            // Pixel numbers run 0..15 row by row inside the tile, so 2-bit index
                            // fields map to x + y * 4.
                            colourIndex = GetColourIndex(ref colourBlock, indexNumber);
                            Color c = colours[(int)colourIndex];
                            bitmap.SetPixel(xBlock * 4 + x, yBlock * 4 + y, c);
                            indexNumber++;
                        }
                    }
                    // One counter walks colourBlocks in the same order as the row-then-column
                    // loops, so block i covers tile (i % xBlocks, i / xBlocks).
                    i++;
                }
            }

            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap GetDXT3DDSAsBitmap()
        {
            Bitmap bitmap = new Bitmap((int)this.header.Width, (int)this.header.Height);

            DXTAlphaBlockExplicit alphaBlock;
            DXTColourBlock colourBlock;
            List<byte> alphas = new List<byte>();
            List<Color> colours = new List<Color>();
            int aI = 0, cI = 0, xBlock = 0, yBlock = 0;

            for (int by = 0; by < this.yBlocks; by++)
            {
                for (int bx = 0; bx < this.xBlocks; bx++)
                {
                    // aI and cI advance together, so the explicit alpha block and the colour block
                    // at the same position describe the same tile.
                    alphaBlock = this.alphaBlocksExplicit[aI];
                    colourBlock = this.colourBlocks[cI];

                    // False here gives four opaque colours regardless of the endpoint order,
                    // because DXT2/3 transparency comes only from the alpha block.
                    GetColourBlockColours(ref colourBlock, colours, false);

                    uint colourIndex;
                    int indexNumber = 0;
                    for (int y = 0; y < 4; y++)
                    {
                        for (int x = 0; x < 4; x++)
                        {
                            colourIndex = GetColourIndex(ref colourBlock, indexNumber);
                            // Each pixel has its own stored 4-bit alpha, scaled to 0..255 and
                            // combined with the RGB of the looked-up colour.
                            byte alpha = Get4BitAlphaAs8BitAlpha(alphaBlock.Alpha[x + y * 4]);
                            bitmap.SetPixel(xBlock * 4 + x, yBlock * 4 + y, Color.FromArgb(alpha, colours[(int)colourIndex]));
                            indexNumber++;
                        }
                    }

                    xBlock++;
                    aI++;
                    cI++;
                }

                yBlock++;
                xBlock = 0;
            }

            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap GetDXT5DDSAsBitmap()
        {
            Bitmap bitmap = new Bitmap((int)this.header.Width, (int)this.header.Height);

            DXTAlphaBlock3BitLinear alphaBlock;
            DXTColourBlock colourBlock;
            List<byte> alphas = new List<byte>();
            List<Color> colours = new List<Color>();
            int aI = 0, cI = 0, xBlock = 0;

            for (int by = 0; by < this.yBlocks; by++)
            {
                for (int bx = 0; bx < this.xBlocks; bx++)
                {
                    alphaBlock = this.alphaBlocks[aI];
                    colourBlock = this.colourBlocks[cI];

                    // Both lists are cleared and rebuilt for each block, giving eight alphas and
                    // four colours that the 3-bit and 2-bit indices select from.
                    GetAlphaBlockAplhas(ref alphaBlock, alphas);
                    GetColourBlockColours(ref colourBlock, colours, false);

                    uint colourIndex;
                    uint alphaIndex;
                    for (int y = 0; y < 4; y++)
                    {
                        for (int x = 0; x < 4; x++)
                        {
                            // The same pixel number x + y * 4 selects both a 3-bit alpha index and
                            // a 2-bit colour index from the tile.
                            alphaIndex = GetAlphaIndex(ref alphaBlock, x + y * 4);
                            colourIndex = GetColourIndex(ref colourBlock, x + y * 4);
                            bitmap.SetPixel(xBlock * 4 + x, by * 4 + y, Color.FromArgb((int)alphas[(int)alphaIndex], colours[(int)colourIndex]));
                        }
                    }

                    xBlock++;
                    aI++;
                    cI++;
                }

                xBlock = 0;
            }

            return bitmap;
        }
        #endregion

        #region LoadFromBitmap
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetBitmapAsDDS(ref Bitmap bitmap)
        {
            Bitmap target;
            // Sizes not divisible by 16 are padded up; for example 30x20 becomes ceil(30/16)*16 =
            // 32 by ceil(20/16)*16 = 32.
            if (bitmap.Width % 16 != 0 || bitmap.Height % 16 != 0)
            {
                int width = (int)Math.Ceiling(bitmap.Width / 16f) * 16;
                int height = (int)Math.Ceiling(bitmap.Height / 16f) * 16;
                target = new Bitmap(width, height);
                // Copies the source into the top-left of the padded bitmap; y walks columns and x
                // walks rows here, matching SetPixel's (x, y) argument order, and the padded
                // margin keeps the new bitmap's initial pixels.
                for (int y = 0; y < bitmap.Width; y++)
                {
                    for (int x = 0; x < bitmap.Height; x++)
                    {
                        target.SetPixel(y, x, bitmap.GetPixel(y, x));
                    }
                }
            }
            else
                target = bitmap;

            // After padding both dimensions divide by 4 exactly, so a 32x32 target gives 8x8
            // blocks.
            this.xBlocks = target.Width / 4;
            this.yBlocks = target.Height / 4;

            List<BitmapPixelBlock> pixelBlocks = new List<BitmapPixelBlock>();
            for (int y = 0; y < this.yBlocks; y++)
            {
                for (int x = 0; x < this.xBlocks; x++)
                {
                    BitmapPixelBlock pixelBlock = new BitmapPixelBlock();
                    pixelBlock.Colours = new Color[16];

                    int p = 0;
                    for (int yy = 0; yy < 4; yy++)
                    {
                        for (int xx = 0; xx < 4; xx++)
                        {
                            // Gathers the tile row by row so Colours[p] lines up with the pixel
                            // number that CalculateAlphaIndices and RangeFitCompress shift into
                            // place.
                            pixelBlock.Colours[p] = target.GetPixel(x * 4 + xx, y * 4 + yy);
                            p++;
                        }
                    }

                    pixelBlocks.Add(pixelBlock);
                }
            }

            // Create the DDS blocks
            this.colourBlocks.Clear();
            this.alphaBlocks.Clear();
            // Each tile produces exactly one colour block and one DXT5 alpha block, added at the
            // same index in the two lists so SaveData can pair them.
            foreach (BitmapPixelBlock pb in pixelBlocks)
            {
                DXTColourBlock c;
                CreateColourBlock(pb, out c);
                this.colourBlocks.Add(c);

                DXTAlphaBlock3BitLinear a;
                CreateAlphaBlock(pb, out a);
                this.alphaBlocks.Add(a);
            }

            // The header is rebuilt entirely from the target size, so no earlier loaded header
            // values survive.
            this.header.Size = 124;
            this.header.Flags = 0x81007;
            this.header.Height = (uint)target.Height;
            this.header.Width = (uint)target.Width;
            // For a 32x32 target this is 124 + 1024 = 1148; a DXT5 body occupies Width * Height
            // bytes (16 bytes per 4x4 block), and Load reads the smaller of this value and what
            // remains in the stream.
            this.header.PitchOrLinearSize = this.header.Size + this.header.Width * this.header.Height;

            this.header.Depth = 1;
            this.header.MipMapCount = 0;
            this.header.Reserved = new uint[11];

            DDPixelFormat pf = new DDPixelFormat();
            pf.Size = 32;
            pf.Flags = DDPF_ALPHAPIXELS |
                DDPF_FOURCC;
            // DXT5 matches the blocks just built: interpolated alpha blocks in alphaBlocks plus
            // colour blocks.
            pf.FourCC = DXT5_FOURCC;
            pf.RGBAlphaBitMask = 0x01;
            this.header.DdpfPixelFormat = pf;

            DDSCaps2 caps = new DDSCaps2();
            caps.Caps1 = DDSCAPS_TEXTURE;
            caps.Caps2 = 0;
            caps.Reserved = new uint[2];
            this.header.DDSCaps = caps;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint GetColourIndex(ref DXTColourBlock colourBlock, int pixelNumber)
        {
            uint colourIndex;

            // Builds the 2-bit mask for the pixel as 3 * 4^n; for pixel 5 that is 3 * 1024 =
            // 0xC00, and shifting right by 10 leaves an index from 0 to 3.
            uint bit = (uint)Math.Pow(4d, pixelNumber) * 3u;

            colourIndex = (colourBlock.Indices & bit) >> (pixelNumber * 2);

            return colourIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetColourBlockColours(ref DXTColourBlock colourBlock, List<Color> colours, bool hasAlpha)
        {
            // Callers reuse one list across blocks, so it is emptied and then always refilled with
            // exactly four colours.
            colours.Clear();

            colours.Add(Colour565ToColour32(colourBlock.Colour0));
            colours.Add(Colour565ToColour32(colourBlock.Colour1));

            // Colour0 and Colour1 are compared as raw 16-bit 565 values, not after expansion to 8
            // bits per channel.
            if (hasAlpha && colourBlock.Colour0 <= colourBlock.Colour1)
                GetColourInterpolatedColours(colours, true);
            else
                GetColourInterpolatedColours(colours, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetColourInterpolatedColours(List<Color> colours, bool hasAlphaChannel)
        {
            if (!hasAlphaChannel)
            {
                // Each channel is divided by 3 before weighting; with R0 = 255 and R1 = 0 the 2/3
                // colour gets 2 * 85 + 0 = 170 and the 1/3 colour gets 85.
                int rStep0 = colours[0].R / 3;
                int gStep0 = colours[0].G / 3;
                int bStep0 = colours[0].B / 3;
                int rStep1 = colours[1].R / 3;
                int gStep1 = colours[1].G / 3;
                int bStep1 = colours[1].B / 3;

                Color twoBy3 = Color.FromArgb(2 * rStep0 + rStep1, 2 * gStep0 + gStep1, 2 * bStep0 + bStep1);
                Color oneBy3 = Color.FromArgb(2 * rStep1 + rStep0, 2 * gStep1 + gStep0, 2 * bStep1 + bStep0);

                colours.Add(twoBy3);
                colours.Add(oneBy3);
            }
            else
            {
                // Midpoint mode: with R0 = 200 and R1 = 100 the halves are 100 and 50, giving 150;
                // index 3 is fully transparent.
                int rStep0 = colours[0].R / 2;
                int gStep0 = colours[0].G / 2;
                int bStep0 = colours[0].B / 2;
                int rStep1 = colours[1].R / 2;
                int gStep1 = colours[1].G / 2;
                int bStep1 = colours[1].B / 2;

                Color oneBy2 = Color.FromArgb(rStep0 + rStep1, gStep0 + gStep1, bStep0 + bStep1);
                Color transparent = Color.Transparent;

                colours.Add(oneBy2);
                colours.Add(transparent);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Color Colour565ToColour32(ushort colour565)
        {
            ulong colour = colour565;

            // Red is the top 5 bits, green the middle 6 and blue the low 5; for 0xFFFF each field
            // is at its maximum.
            ulong r = (colour & 0xF800) >> 11;
            ulong g = (colour & 0x07E0) >> 5;
            ulong b = (colour & 0x001F);

            // Rescale to 0 - 255
            r = r * 255 / 31;
            // Red 16 of 31 becomes 16 * 255 / 31 = 131, and the maximums 31 and 63 map to exactly
            // 255.
            g = g * 255 / 63;
            b = b * 255 / 31;

            return Color.FromArgb((int)r, (int)g, (int)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetAlphaBlockAplhas(ref DXTAlphaBlock3BitLinear alphaBlock, List<byte> alphas)
        {
            alphas.Clear();

            // The two stored alphas take indices 0 and 1, and the interpolated ones follow from
            // index 2.
            alphas.Add(alphaBlock.Alpha0);
            alphas.Add(alphaBlock.Alpha1);
            // When Alpha0 > Alpha1 six values are interpolated; otherwise four are, then 0 and 255
            // take indices 6 and 7, so the list always ends with eight entries.
            if (alphas[0] > alphas[1])
                GetInterpolatedAlphas(alphas, 6);
            else
            {
                GetInterpolatedAlphas(alphas, 4);
                alphas.Add(0);
                alphas.Add(255);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetInterpolatedAlphas(List<byte> alphas, int n)
        {
            byte interpolated;
            for (int i = 0; i < n; i++)
            {
                // Weights step from alphas[0] toward alphas[1] with rounding; for n = 6, alphas
                // 255 and 0, the first value is (6 * 255 + 0 + 3) / 7 = 219.
                interpolated = (byte)(((n - i) * alphas[0] + (i + 1) * alphas[1] + n / 2) / (n + 1));
                alphas.Add(interpolated);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint GetAlphaIndex(ref DXTAlphaBlock3BitLinear alphaBlock, int pixelNumber)
        {
            uint alphaIndex;
            // The 3-bit mask for the pixel is 7 * 8^n, that is 7 shifted left by 3n bits; pixel 15
            // reaches bits 45 to 47 of the 48-bit field.
            ulong bit = (ulong)Math.Pow(8d, pixelNumber) * 7ul;

            alphaIndex = (uint)((alphaBlock.Indices & bit) >> (pixelNumber * 3));

            return alphaIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte Get4BitAlphaAs8BitAlpha(byte alpha)
        {
            float a = (float)alpha;
            // Maps 0..15 linearly to 0..255: 15 gives 255 and 8 gives 136 after truncation.
            float realAlpha = (float)(255f * ((float)a / 15f));
            return (byte)realAlpha;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateColourBlock(BitmapPixelBlock pixelBlock, out DXTColourBlock colourBlock)
        {
            // Each pixel's RGB becomes a point in 3D colour space, all with equal weight 1, and
            // alpha is left out.
            List<Vector3> points = new List<Vector3>();
            List<float> weights = new List<float>();
            foreach (Color colour in pixelBlock.Colours)
            {
                Vector3 p = new Vector3();
                p.X = ((float)colour.R);
                p.Y = ((float)colour.G);
                p.Z = ((float)colour.B);

                points.Add(p);
                weights.Add(1f);
            }

            // The principal axis is taken from the weighted covariance of the 16 points and serves
            // as the projection direction for choosing endpoints.
            Sym3x3 covariance = PrincipleComponentAxis.ComputeWeightedCovariance(points, weights);
            Vector3 principleAxis = PrincipleComponentAxis.ComputePrincipleComponent(ref covariance);

            // All the extreme points
            Vector3 min = new Vector3(0f);
            Vector3 max = new Vector3(0f);
            // Both extremes start at the first pixel so that a block with one colour gives equal
            // endpoints.
            min = max = points[0];

            float minDot;
            float maxDot;

            // Dot each point with the principle axis (most important will have a larger deliniation)
            minDot = maxDot = Vector3.Dot(points[0], principleAxis);
            // Keeps the pixels with the smallest and largest projection onto the axis; on ties the
            // earlier pixel is kept because the comparisons are strict.
            for (int i = 1; i < points.Count; i++)
            {
                float dot = Vector3.Dot(points[i], principleAxis);
                if (dot < minDot)
                {
                    min = points[i];
                    minDot = dot;
                }

                if (dot > maxDot)
                {
                    max = points[i];
                    maxDot = dot;
                }
            }

            List<Color> colours = new List<Color>();
            // The min-projection pixel becomes Colour0 and the max one Colour1, with the two
            // thirds-interpolated colours appended in four-colour mode.
            colours.Add(Color.FromArgb(255, (int)min.X, (int)min.Y, (int)min.Z));
            colours.Add(Color.FromArgb(255, (int)max.X, (int)max.Y, (int)max.Z));
            GetColourInterpolatedColours(colours, false);

            colourBlock = new DXTColourBlock();
            float error = RangeFitCompress(ref colourBlock, ref pixelBlock, colours);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateAlphaBlock(BitmapPixelBlock pixelBlock, out DXTAlphaBlock3BitLinear alphaBlock)
        {
            alphaBlock = new DXTAlphaBlock3BitLinear();

            // Extremes ignoring fully transparent and fully opaque pixels
            byte lowerAlpha = 255;
            byte upperAlpha = 0;

            // lowest and highest include every value, while lowerAlpha and upperAlpha skip 0 and
            // 255; if every pixel is 0 or 255, lowerAlpha stays 255 and upperAlpha stays 0.
            byte lowest = 255;
            byte highest = 0;
            foreach (Color colour in pixelBlock.Colours)
            {
                byte alpha = colour.A;

                if (alpha < lowest)
                    lowest = alpha;
                if (alpha > highest)
                    highest = alpha;
                if (alpha < lowerAlpha && alpha != 0)
                    lowerAlpha = alpha;
                if (alpha > upperAlpha && alpha != 255)
                    upperAlpha = alpha;
            }

            // Four interpolated alphas plus explicit 0 and 255
            List<byte> alphasA = new List<byte>();
            // Six interpolated alphas
            List<byte> alphasB = new List<byte>();

            // Candidate A stores the inner extremes low then high, the order in which
            // GetAlphaBlockAplhas picks the four-plus-0-and-255 table whenever lowerAlpha <
            // upperAlpha.
            alphasA.Add(lowerAlpha);
            alphasA.Add(upperAlpha);
            GetInterpolatedAlphas(alphasA, 4);
            alphasA.Add(0);
            alphasA.Add(255);

            // Candidate B stores highest first, so the decoder uses the six-interpolated table
            // whenever highest > lowest.
            alphasB.Add(highest);
            alphasB.Add(lowest);
            GetInterpolatedAlphas(alphasB, 6);

            ulong indicesA = 0;
            int errorA = CalculateAlphaIndices(ref pixelBlock, alphasA, ref indicesA);

            ulong indicesB = 0;
            int errorB = CalculateAlphaIndices(ref pixelBlock, alphasB, ref indicesB);

            // The lower total absolute error wins, and a tie keeps candidate A.
            if (errorB < errorA)
            {
                alphaBlock.Alpha0 = alphasB[0];
                alphaBlock.Alpha1 = alphasB[1];
                alphaBlock.Indices = indicesB;
            }
            else
            {
                alphaBlock.Alpha0 = alphasA[0];
                alphaBlock.Alpha1 = alphasA[1];
                alphaBlock.Indices = indicesA;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CalculateAlphaIndices(ref BitmapPixelBlock pixelBlock, List<byte> alphas, ref ulong indices)
        {
            int totalError = 0;

            // Each of the 16 pixels picks the nearest table entry by absolute difference, and the
            // first exact match stops the search early.
            for (int i = 0; i < pixelBlock.Colours.Length; i++)
            {
                byte alpha = pixelBlock.Colours[i].A;

                int alphaIndex = 0;                
                int error = 100000;
                int e = error;
                for (int j = 0; j < alphas.Count; j++)
                {
                    e = Math.Abs(alpha - alphas[j]);
                    if (e < error)
                    {
                        error = e;
                        alphaIndex = j;

                        if (error == 0)
                            break;
                    }
                }

                // Pixel i's 3-bit index goes to bits 3i..3i+2, filling 48 bits in total; indices
                // is ORed into, so callers pass it in as 0.
                byte bit = (byte)(i * 3);
                indices |= (ulong)alphaIndex << bit;
                totalError += error;
            }

            return totalError;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float RangeFitCompress(ref DXTColourBlock colourBlock, ref BitmapPixelBlock pixelBlock, List<Color> ddsColours)
        {
            // The index field is reset because the loop below only ORs bits in.
            colourBlock.Indices = 0;
            // Endpoints are stored in 565 form while matching below uses the 8-bit colours in
            // ddsColours.
            colourBlock.Colour0 = Colour32ToColour565(ddsColours[0]);
            colourBlock.Colour1 = Colour32ToColour565(ddsColours[1]);

            float dist = 0f;
            for (int i = 0; i < pixelBlock.Colours.Length; i++)
            {
                Color colour = pixelBlock.Colours[i];

                int colourIndex = 0;
                float error = 100000;
                float e = error;
                for (int j = 0; j < 3; j++)
                {
                    // Squared RGB distance, with the first strictly smaller candidate kept, so
                    // ties go to the lower index.
                    Color c = ddsColours[j];
                    int rDiff = c.R - colour.R;
                    int gDiff = c.G - colour.G;
                    int bDiff = c.B - colour.B;
                    e = rDiff * rDiff + gDiff * gDiff + bDiff * bDiff;

                    if (e < error)
                    {
                        error = e;
                        colourIndex = j;
                    }
                }

                // Pixel i's 2-bit index occupies bits 2i and 2i+1 of the 32-bit field.
                byte bit = (byte)(i * 2);
                colourBlock.Indices |= (uint)(colourIndex << bit);
                dist += e;
            }


            return dist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ushort Colour32ToColour565(Color colour)
        {
            // Convert r -> 5 bit, g -> 6 bit, b -> 5 bit
            ushort r = (ushort)(colour.R * 0.12156863f);
            ushort g = (ushort)(colour.G * 0.24705882f);
            ushort b = (ushort)(colour.B * 0.12156863f);

            ushort colour565 = 0;

            // Packs red into bits 11..15, green into 5..10 and blue into 0..4, the inverse of the
            // layout Colour565ToColour32 reads.
            colour565 |= (ushort)(r << 11);
            colour565 |= (ushort)(g << 5);
            colour565 |= b;

            return colour565;
        }
        #endregion

        #region Load
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DDSFile Load(string fileName)
        {
            // Opens an existing file; the stream is closed when Load(Stream) closes its
            // BinaryReader.
            FileStream stream = File.Open(fileName, FileMode.Open);
            return Load(stream);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DDSFile Load(Stream stream)
        {
            // The constructor has created the empty block lists that LoadBody fills.
            DDSFile dds = new DDSFile();
            BinaryReader binReader = new BinaryReader(stream);

            // Read the 4 indicator characters
            string code = new String(binReader.ReadChars(4));

            // ReadChars decodes with the reader's default encoding and compares the result with
            // the magic string.
            if (DDS_MAGIC != code)
            {
                binReader.Close();
                throw new Exception("Could not open \"{0}\", file may be corrupt.");
            }

            // Load the DDS_HEADER
            dds.header = LoadHeader(binReader);

            // The body length comes from the header; on seekable streams it is clamped to the
            // bytes remaining, so a short file gives a shorter array rather than a larger request.
            long dataSize = dds.header.PitchOrLinearSize;
            if (stream.CanSeek)
                dataSize = Math.Min(dataSize, Math.Max(0L, stream.Length - stream.Position));
            // Width and Height are later cast to int, and ReadBytes takes an int count, so values
            // above int.MaxValue are rejected here.
            if (dataSize > int.MaxValue ||
                dds.header.Width > int.MaxValue ||
                dds.header.Height > int.MaxValue)
            {
                binReader.Close();
                throw new FormatException("Invalid DDS header");
            }

            // ReadBytes returns fewer bytes than requested if the stream ends early.
            byte[] ddsData = binReader.ReadBytes((int)dataSize);

            binReader.Close();

            // Load the body of the file
            DDSFile.LoadBody(ddsData, ref dds);
            return dds;
        }

        #region Header Laoding
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DDSurfaceDesc2 LoadHeader(byte[] data)
        {
            // Expects the data to begin with the 4-byte magic, which is skipped unchecked before
            // the header is parsed.
            MemoryStream stream = new MemoryStream(data);
            BinaryReader binReader = new BinaryReader(stream);

            binReader.ReadUInt32();
            DDSurfaceDesc2 ddsHeader = LoadHeader(binReader);

            binReader.Close();

            return ddsHeader;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DDSurfaceDesc2 LoadHeader(string fileName)
        {
            FileStream stream = File.Open(fileName, FileMode.Open);
            BinaryReader binReader = new BinaryReader(stream);

            binReader.ReadUInt32();
            DDSurfaceDesc2 ddsHeader = LoadHeader(binReader);

            binReader.Close();

            return ddsHeader;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DDSurfaceDesc2 LoadHeader(BinaryReader binReader)
        {
            // Reads 31 consecutive uints, 124 bytes: 7 leading fields, 11 reserved, 8 pixel format
            // fields, 4 caps fields and the final reserved value.
            DDSurfaceDesc2 ddsHeader = new DDSurfaceDesc2();

            ddsHeader.Size = binReader.ReadUInt32();
            ddsHeader.Flags = binReader.ReadUInt32();
            ddsHeader.Height = binReader.ReadUInt32();
            ddsHeader.Width = binReader.ReadUInt32();
            ddsHeader.PitchOrLinearSize = binReader.ReadUInt32();
            ddsHeader.Depth = binReader.ReadUInt32();
            ddsHeader.MipMapCount = binReader.ReadUInt32();
            ddsHeader.Reserved = new uint[11];

            for (int i = 0; i < 11; i++)
            {
                ddsHeader.Reserved[i] = binReader.ReadUInt32();
            }

            DDPixelFormat ddPixelFormat = new DDPixelFormat();
            ddPixelFormat.Size = binReader.ReadUInt32();
            ddPixelFormat.Flags = binReader.ReadUInt32();
            ddPixelFormat.FourCC = binReader.ReadUInt32(); /* Four char code */
            ddPixelFormat.RGBBitCount = binReader.ReadUInt32();
            ddPixelFormat.RBitMask = binReader.ReadUInt32();
            ddPixelFormat.GBitMask = binReader.ReadUInt32();
            ddPixelFormat.BBitMask = binReader.ReadUInt32();
            ddPixelFormat.RGBAlphaBitMask = binReader.ReadUInt32();
            ddsHeader.DdpfPixelFormat = ddPixelFormat;

            DDSCaps2 ddSCapis = new DDSCaps2();
            ddSCapis.Caps1 = binReader.ReadUInt32();
            ddSCapis.Caps2 = binReader.ReadUInt32();
            ddSCapis.Reserved = new uint[2];
            ddSCapis.Reserved[0] = binReader.ReadUInt32();
            ddSCapis.Reserved[1] = binReader.ReadUInt32();

            ddsHeader.DDSCaps = ddSCapis;
            ddsHeader.Reserved2 = binReader.ReadUInt32();

            return ddsHeader;
        }
        #endregion

        #region Body Loading
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadBody(byte[] data, ref DDSFile dds)
        {
            // Derives block counts from the header with integer division, overwriting any earlier
            // values.
            dds.xBlocks = (int)dds.header.Width / 4;
            dds.yBlocks = (int)dds.header.Height / 4;

            // Dispatch mirrors GetDDSAsBitmap so the list each decoder reads is the one filled
            // here.
            if (dds.Header.DdpfPixelFormat.FourCC == DXT1_FOURCC)
                LoadDXT1Body(data, ref dds);
            else if (dds.Header.DdpfPixelFormat.FourCC == DXT2_FOURCC ||
                dds.Header.DdpfPixelFormat.FourCC == DXT3_FOURCC)
                LoadDXT3Body(data, ref dds);
            else if (dds.Header.DdpfPixelFormat.FourCC == DXT4_FOURCC ||
                dds.Header.DdpfPixelFormat.FourCC == DXT5_FOURCC)
                LoadDXT5Body(data, ref dds);
            else
                throw new FormatException("Unsupported DXTn pixel format found");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadDXT1Body(byte[] data, ref DDSFile dds)
        {
            // Clear the lists
            dds.alphaBlocks.Clear();
            dds.colourBlocks.Clear();

            MemoryStream stream = new MemoryStream(data);
            BinaryReader binReader = new BinaryReader(stream);

            // Read in the data
            for (int width = 0; width < dds.xBlocks; width++)
            {
                for (int height = 0; height < dds.yBlocks; height++)
                {
                    // Each DXT1 block is 8 bytes: two 565 endpoints and 32 bits of 2-bit indices.
                    DXTColourBlock colourBlock = new DXTColourBlock();
                    colourBlock.Colour0 = binReader.ReadUInt16();
                    colourBlock.Colour1 = binReader.ReadUInt16();
                    colourBlock.Indices = binReader.ReadUInt32();
                    dds.colourBlocks.Add(colourBlock);
                }
            }

            stream.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadDXT3Body(byte[] data, ref DDSFile dds)
        {
            dds.alphaBlocks.Clear();
            dds.colourBlocks.Clear();

            MemoryStream stream = new MemoryStream(data);
            BinaryReader binReader = new BinaryReader(stream);

            for (int width = 0; width < dds.xBlocks; width++)
            {
                for (int height = 0; height < dds.yBlocks; height++)
                {
                    // Alpha Block
                    DXTAlphaBlockExplicit ab = new DXTAlphaBlockExplicit();
                    ab.Alpha = new byte[16];
                    // Each byte holds two pixels' alphas, the low nibble for the even pixel and
                    // the high nibble for the next, giving 8 bytes per alpha block followed by an
                    // 8-byte colour block.
                    for (int x = 0; x < 16; x += 2)
                    {
                        byte b = binReader.ReadByte();
                        ab.Alpha[x] = (byte)(b & 0x0F);
                        ab.Alpha[x + 1] = (byte)((b & 0xF0) >> 4);
                    }
                    dds.alphaBlocksExplicit.Add(ab);

                    // Colour Block
                    DXTColourBlock cb = new DXTColourBlock();
                    cb.Colour0 = binReader.ReadUInt16();
                    cb.Colour1 = binReader.ReadUInt16();
                    cb.Indices = binReader.ReadUInt32();
                    dds.colourBlocks.Add(cb);
                }
            }

            stream.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadDXT5Body(byte[] data, ref DDSFile dds)
        {
            dds.alphaBlocks.Clear();
            dds.colourBlocks.Clear();

            MemoryStream stream = new MemoryStream(data);
            BinaryReader binReader = new BinaryReader(stream);

            for (int x = 0; x < dds.xBlocks; x++)
            {
                for (int blockY = 0; blockY < dds.yBlocks; blockY++)
                {
                    // Alpha Block
                    DXTAlphaBlock3BitLinear ab = new DXTAlphaBlock3BitLinear();
                    // A DXT5 block is 16 bytes: two alpha endpoints, 6 bytes of 3-bit indices,
                    // then an 8-byte colour block.
                    ab.Alpha0 = binReader.ReadByte();
                    ab.Alpha1 = binReader.ReadByte();

                    byte[] a = binReader.ReadBytes(6);
                    // Assembles the 6 index bytes little-endian: n = a0 + a1 * 256 + ... + a5 *
                    // 256^5, so pixel 0's index sits in the lowest 3 bits.
                    ulong n = (ulong)a[0];
                    ulong m = 0x100;
                    for (int i = 1; i < 6; i++)
                    {
                        n += a[i] * m;
                        m = m * 256;
                    }
                    ab.Indices = n;
                    dds.alphaBlocks.Add(ab);

                    // Colour Block
                    DXTColourBlock cb = new DXTColourBlock();
                    cb.Colour0 = binReader.ReadUInt16();
                    cb.Colour1 = binReader.ReadUInt16();
                    cb.Indices = binReader.ReadUInt32();
                    dds.colourBlocks.Add(cb);
                }
            }

            stream.Close();
        }
        #endregion
        #endregion

        #region Save
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Save(Stream stream, ref DDSFile dds)
        {
            BinaryWriter binWriter = new BinaryWriter(stream);

            // Writes the magic as characters, followed by the header fields and the blocks in the
            // order Load reads them.
            binWriter.Write(DDS_MAGIC.ToCharArray());
            SaveHeader(binWriter, ref dds.header);
            SaveData(binWriter, ref dds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Save(string fileName, ref DDSFile dds)
        {
            FileStream stream = File.Open(fileName, FileMode.Create);
            Save(stream, ref dds);
            stream.Close();
        }

        #region Header Saving
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SaveHeader(BinaryWriter binWriter, ref DDSurfaceDesc2 header)
        {
            // Field order matches the private LoadHeader so a saved header reads back unchanged;
            // Reserved is written at whatever length the array has.
            binWriter.Write(header.Size);
            binWriter.Write(header.Flags);
            binWriter.Write(header.Height);
            binWriter.Write(header.Width);
            binWriter.Write(header.PitchOrLinearSize);
            binWriter.Write(header.Depth);
            binWriter.Write(header.MipMapCount);

            uint[] reserved = header.Reserved;
            for (int i = 0; i < reserved.Length; i++)
            {
                uint r = reserved[i];
                binWriter.Write(r);
            }

            binWriter.Write(header.DdpfPixelFormat.Size);
            binWriter.Write(header.DdpfPixelFormat.Flags);
            binWriter.Write(header.DdpfPixelFormat.FourCC);
            binWriter.Write(header.DdpfPixelFormat.RGBBitCount);
            binWriter.Write(header.DdpfPixelFormat.RBitMask);
            binWriter.Write(header.DdpfPixelFormat.GBitMask);
            binWriter.Write(header.DdpfPixelFormat.BBitMask);
            binWriter.Write(header.DdpfPixelFormat.RGBAlphaBitMask);
            binWriter.Write(header.DDSCaps.Caps1);
            binWriter.Write(header.DDSCaps.Caps2);
            binWriter.Write(header.DDSCaps.Reserved[0]);
            binWriter.Write(header.DDSCaps.Reserved[1]);
            binWriter.Write(header.Reserved2);
        }
        #endregion

        #region Data Saving
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SaveData(BinaryWriter binWriter, ref DDSFile dds)
        {
            // One counter walks the lists in the same nested order the loaders filled them, so
            // block x is written at the position it was read from.
            int x = 0;

            for (int z = 0; z < dds.xBlocks; z++)
            {
                for (int y = 0; y < dds.yBlocks; y++)
                {
                    // The alpha block the header's format has, as LoadBody reads it: none for
                    // DXT1, explicit 4 bit alphas for DXT2/3, and the DXT5 block otherwise.
                    if (dds.header.DdpfPixelFormat.FourCC == DXT2_FOURCC ||
                        dds.header.DdpfPixelFormat.FourCC == DXT3_FOURCC)
                    {
                        // Packs two 4-bit alphas per byte, low nibble first, the inverse of
                        // LoadDXT3Body.
                        DXTAlphaBlockExplicit ae = dds.alphaBlocksExplicit[x];
                        for (int i = 0; i < 16; i += 2)
                            binWriter.Write((byte)(ae.Alpha[i] | (ae.Alpha[i + 1] << 4)));
                    }
                    else if (dds.header.DdpfPixelFormat.FourCC != DXT1_FOURCC)
                    {
                        // DXT5 Block
                        DXTAlphaBlock3BitLinear ab = dds.alphaBlocks[x];
                        binWriter.Write(ab.Alpha0);
                        binWriter.Write(ab.Alpha1);
                        // Splits the 48-bit index field into 6 little-endian bytes, the inverse of
                        // the assembly in LoadDXT5Body.
                        byte[] ss = new byte[6];
                        for (int i = 0; i < 6; i++)
                            ss[i] = (byte)(ab.Indices >> (8 * i));
                        binWriter.Write(ss, 0, 6);
                    }

                    // Every format ends each block with its 8-byte colour block.
                    DXTColourBlock cb = dds.colourBlocks[x];
                    binWriter.Write(cb.Colour0);
                    binWriter.Write(cb.Colour1);
                    binWriter.Write(cb.Indices);

                    x++;
                }
            }
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Creating the lists here means every loader and encoder can call Clear and Add without
        /// null checks.
        /// </summary>
        public DDSFile()
        {
            this.alphaBlocks = new List<DXTAlphaBlock3BitLinear>();
            this.alphaBlocksExplicit = new List<DXTAlphaBlockExplicit>();
            this.colourBlocks = new List<DXTColourBlock>();
        }
        #endregion
    }
}
