/*
 * A mutable 2D float vector. Its instance methods change it in place, and its static helpers take
 * System.Drawing PointF values and return new ones. Angles are given in degrees and converted
 * through private helpers. Lengths are summed in double before narrowing to float. The static Up,
 * Right, Down and Left vectors follow a y-down screen convention, with Up at (0, -1).
 */
using System;
using System.Drawing;

namespace JalleNix
{
	/// <summary>
	/// replacement for XNA's vector2
	/// </summary>
	public partial class Vector2
	{
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		private float x;
		public float X
		{
			get { return x; }
			set { x = value; }
		}

		private float y;
		public float Y
		{
			get { return y; }
			set { y = value; }
		}

		public float Length
		{
			get
			{
				// Squaring in double keeps large components from overflowing float; for example,
				// (3, 4) sums to 25, giving length 5.
				double length = ((double)x * x) + ((double)y * y);
				
				return (float)Math.Sqrt(length);
			}
		}

		public void Normalise()
		{
			float length = Length;
			// A zero vector has length 0, so 1/length is infinity and both components become NaN;
			// the static Normalise behaves the same way.
			x *= (1/length);
			y *= (1/length);
		}
		
		
		public void Rotate(float angleDeg)
		{
			float angleRad = DegreeToRadian(angleDeg);
			// Locals x and y shadow the fields, so the y formula still reads the old this.x. With
			// y pointing down, a positive angle turns clockwise on screen: Right (1, 0) rotated by
			// 90 becomes about (0, 1), which is Down.
			float x = ((float)(Math.Cos(angleRad)) * this.x) 
			          - ((float)(Math.Sin(angleRad)) * this.y);
			
			float y = ((float)(Math.Sin(angleRad)) * this.x) 
			          + ((float)(Math.Cos(angleRad)) * this.y);

			this.x = x;
			this.y = y;
		}

		public void Scale(float scaleFactor)
		{
			x *= scaleFactor;
			y *= scaleFactor;
		}

		public static PointF Add(PointF lhs, PointF rhs)
		{
			PointF p = new PointF(lhs.X, lhs.Y);
			p.X += rhs.X;
			p.Y += rhs.Y;

			return p;
		}

		public static PointF Subtract(Point lhs, Point rhs)
		{
			// The result is lhs minus rhs, as in the PointF overload. For example, lhs (4, 5) and
			// rhs (1, 1) give (3, 4).
			PointF p = new PointF((float) lhs.X, (float) lhs.Y);
			p.X -= rhs.X;
			p.Y -= rhs.Y;

			return p;
		}

		public static PointF Subtract(PointF lhs, PointF rhs)
		{
			PointF p = new PointF(lhs.X - rhs.X, lhs.Y - rhs.Y);

			return p;
		}

		public static PointF Reverse(PointF forward)
		{
			PointF p = new PointF(-forward.X, -forward.Y);

			return p;
		}

		public static PointF Scale(PointF preScale, float scale)
		{
			PointF p = new PointF(preScale.X * scale, preScale.Y * scale);

			return p;
		}

		public static PointF Normalise(PointF preNormalise)
		{
			float length = Vector2.GetLength(preNormalise);
		
			PointF p = new PointF(preNormalise.X * (1/length), preNormalise.Y * (1/length));

			return p;
		}
		
		public static PointF Rotate(PointF preRotate, float angleDeg)
		{
			float angleRad = DegreeToRadian(angleDeg);
			
			float x = ((float)(Math.Cos(angleRad)) * preRotate.X) 
			          - ((float)(Math.Sin(angleRad)) * preRotate.Y);

			float y = ((float)(Math.Sin(angleRad)) * preRotate.X) 
			          + ((float)(Math.Cos(angleRad)) * preRotate.Y);

			PointF next = new PointF(x, y);
			return next;
		}

		public static float GetLength(PointF vector)
		{
			double length = ((double)vector.X * vector.X) + ((double)vector.Y * vector.Y);
				
			return (float)Math.Sqrt(length);
		}        

		public void Add(Vector2 add)
		{
			x += add.X;
			y += add.Y;
		}

		public void Subtract(Vector2 subtract)
		{
			x -= subtract.X;
			y -= subtract.Y;
		}

		public static float DotProduct(Vector2 lhs, Vector2 rhs)
		{
			return ((lhs.X * rhs.X) + (lhs.Y * rhs.Y));
		}

		public static float AngleBetween(Vector2 from, Vector2 to)
		{
			float dotP = DotProduct(from, to);
			// Acos returns an unsigned angle from 0 to 180 degrees; for example, Up and Right give
			// 90. If either vector has zero length, 0/0 makes the result NaN.
			float thetaRad = (float)Math.Acos(dotP / (from.Length * to.Length));
			return RadianToDegree(thetaRad);
		}

		private static float DegreeToRadian(float angleDeg)
		{
			return (angleDeg * (float)Math.PI) / 180f;
		}

		private static float RadianToDegree(float angleRad)
		{
			return (angleRad * 180f) / (float)Math.PI;
		}
		
		/// <summary>
		/// These are shared mutable instances, so calling Scale, Rotate, Normalise, Add or Subtract
		/// on one changes it for every user.
		/// </summary>
		public static Vector2 Up;
		public static Vector2 Right;
		public static Vector2 Down;
		public static Vector2 Left;

		static Vector2()
		{
			Up = new Vector2(0, -1);
			Right = new Vector2(1, 0);
			Down = new Vector2(0, 1);
			Left = new Vector2(-1, 0);
		} 
	}
}
