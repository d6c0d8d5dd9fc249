using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dratavex.Utils
{
	public class ObjectSerialisation
	{
		/// <summary>
		/// Deep copy through an in-memory BinaryFormatter round trip. The whole object graph must
		/// be serializable, or Serialize throws.
		/// </summary>
		public static object CloneSerializableObject(object source)
		{
			MemoryStream memStream;
			BinaryFormatter formatter;
			object destination = null;

			formatter = new BinaryFormatter();
			memStream = new MemoryStream();
			formatter.Serialize(memStream, source);
			memStream.Seek(0, SeekOrigin.Begin);
			destination = formatter.Deserialize(memStream);

			return destination;
		}
	}
}
