/*
 * Represents an integer 2D vector stored in a System.Drawing.Point, with component-wise addition
 * and subtraction, scaling by an int on either side, integer division and a squared length. Each
 * operator returns a new value built through the constructor, so existing values are never
 * changed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TalraTec
{
    [Serializable]
    [DebuggerDisplay(@"\{X = {X} Y = {Y}\}")]
    public struct CanvasDirection
    {
        public int X { [DebuggerStepThrough] [MethodImpl(MethodImplOptions.NoInlining)] get { return point_.X; } }
        public int Y { [DebuggerStepThrough] [MethodImpl(MethodImplOptions.NoInlining)] get { return point_.Y; } }

        Point point_;

        [DebuggerStepThrough]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanvasDirection(int x, int y)
        {
            point_ = new Point(x, y);
        }

        /// <summary>
        /// Sum of squared components, which avoids a square root; (3,4) gives 25. The int
        /// arithmetic is unchecked by default, so components beyond about 46340 wrap.
        /// </summary>
        public int SquaredLength { [MethodImpl(MethodImplOptions.NoInlining)] get { return point_.X * point_.X + point_.Y * point_.Y; } }
        [DebuggerStepThrough]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CanvasDirection operator +(CanvasDirection lhs, CanvasDirection rhs)
        { return new CanvasDirection(lhs.X + rhs.X, 
                                     lhs.Y + rhs.Y); }
        [DebuggerStepThrough]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CanvasDirection operator -(CanvasDirection lhs, CanvasDirection rhs)
        { return new CanvasDirection(lhs.X - rhs.X, 
                                     lhs.Y - rhs.Y); }
        /// <summary>
        /// Scalar on the left, matching the overload below so both 2*v and v*2 compile.
        /// </summary>
        [DebuggerStepThrough]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CanvasDirection operator *(int lhs, CanvasDirection rhs)
        { return new CanvasDirection(lhs * rhs.X, 
                                     lhs * rhs.Y); }
        [DebuggerStepThrough]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CanvasDirection operator *(CanvasDirection lhs, int rhs)
        { return new CanvasDirection(lhs.X * rhs, 
                                     lhs.Y * rhs); }
        /// <summary>
        /// C# integer division truncates toward zero, so (-3,5)/2 gives (-1,2); a zero divisor
        /// throws DivideByZeroException.
        /// </summary>
        [DebuggerStepThrough]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CanvasDirection operator /(CanvasDirection lhs, int rhs)
        { return new CanvasDirection(lhs.X / rhs, 
                                     lhs.Y / rhs); }
    }
}
