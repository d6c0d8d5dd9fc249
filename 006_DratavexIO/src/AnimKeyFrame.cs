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
		/// <summary>
		/// Reads the timestamp, then one entry per bone: a translation (3 floats) and a rotation
		/// quaternion (4 floats).
		/// </summary>
		public AnimKeyFrame(System.IO.BinaryReader binaryReader, uint boneCount)
		{
			timestamp = binaryReader.ReadSingle();
			binaryReader.ReadBytes((int)boneCount * 7 * sizeof(float));
		}

		public float Timestamp
		{
			get { return timestamp; }
		}

		private float timestamp;
	}
}
