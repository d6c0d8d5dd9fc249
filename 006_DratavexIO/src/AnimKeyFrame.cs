using Dratavex.Maths;
using Dratavex.IO;
using Dratavex.Text;

namespace Dratavex.IO
{
	/// <summary>
	/// One animation key; only the timestamp is exposed.
	/// </summary>
	public class AnimKeyFrame
	{
		public float Timestamp
		{
			get { return timestamp; }
		}

		private float timestamp;
	}
}
