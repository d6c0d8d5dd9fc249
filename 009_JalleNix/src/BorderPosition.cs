/*
 * Holds a mutable pair made of a border side, taken from the Dratavex logic node border type, and
 * an index along that border, exposed through plain get and set properties with no validation.
 */
using System;

namespace JalleNix
{
    /// <summary>
    /// Represents a position on the border of a logic node.
    /// </summary>
    public class BorderPosition
    {
        Dratavex.IO.LogicNodeBorder.Border border;
        /// <summary>
        /// Any int is stored as given, including negative values; nothing here checks it against
        /// the size of the border.
        /// </summary>
        int index;


        public Dratavex.IO.LogicNodeBorder.Border Border
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return border; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { border = value; }
        }


        public int Index
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return index; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { index = value; }
        }
    }
}
