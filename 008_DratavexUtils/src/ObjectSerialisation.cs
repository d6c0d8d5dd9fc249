using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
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

	/// <summary>
	/// Restricts the types a BinaryFormatter may build while reading a saved file. A type is allowed
	/// when it comes from one of the suite's assemblies whose types the saved files hold, or when it
	/// is one of the framework types listed below. A generic type is allowed only when its definition
	/// and every type argument are allowed, and an array only when its element type is. Delegates are
	/// never allowed. Any other type throws a SerializationException, so the load stops before that
	/// type's data is turned into an object.
	/// </summary>
	public sealed class SavedFileBinder : SerializationBinder
	{
		private static readonly string[] allowedAssemblies = new string[]
		{
			"Dratavex", "DratavexAsset", "DratavexIO", "DratavexResource", "JalleNix", "TalraTec"
		};

		/// <summary>
		/// The framework types the saved data holds: the values written on their own, the fields'
		/// collections and drawing values, and the font a layout control keeps.
		/// </summary>
		private static readonly Type[] allowedTypes = new Type[]
		{
			typeof(bool), typeof(byte), typeof(int), typeof(uint), typeof(float), typeof(string), typeof(Guid),
			typeof(Nullable<>), typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(SortedDictionary<,>),
			typeof(Color), typeof(Point), typeof(Size), typeof(SizeF), typeof(Rectangle), typeof(Font), typeof(FontStyle), typeof(GraphicsUnit),
			typeof(System.Windows.Forms.Orientation)
		};

		/// <summary>
		/// Framework types that are not public: the comparers and the tree the collections above
		/// write with their items, and the holder a System.Type value (a logic node's type) is
		/// written as.
		/// </summary>
		private static readonly string[] allowedTypeNames = new string[]
		{
			"System.Collections.Generic.GenericEqualityComparer`1", "System.Collections.Generic.EnumEqualityComparer`1",
			"System.Collections.Generic.GenericComparer`1", "System.Collections.Generic.SortedDictionary`2+KeyValuePairComparer",
			"System.Collections.Generic.TreeSet`1", "System.UnitySerializationHolder"
		};

		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			// An unresolvable type name yields null and is rejected the same way as a type that is
			// not allowed. The type name is put into the message so that a rejected file can be told
			// apart from a file that is merely damaged.
			if (type == null || !IsAllowed(type))
			{
				throw new SerializationException("Unexpected type in file: " + typeName);
			}
			return type;
		}

		private static bool IsAllowed(Type type)
		{
			if (type.IsArray)
			{
				return IsAllowed(type.GetElementType());
			}
			if (typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}
			if (type.IsGenericType)
			{
				foreach (Type argument in type.GetGenericArguments())
				{
					if (!IsAllowed(argument))
					{
						return false;
					}
				}
				type = type.GetGenericTypeDefinition();
			}
			return Array.IndexOf(allowedAssemblies, type.Assembly.GetName().Name) >= 0 || Array.IndexOf(allowedTypes, type) >= 0 || Array.IndexOf(allowedTypeNames, type.FullName) >= 0;
		}
	}
}
