/*
 * Serializable counter description made of a context (journey or scene) and a name. Its custom
 * serialization writes a version number and refuses to load any other version.
 */
using System;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
	[Serializable]
	public class CounterData : ISerializable
	{
		#region ContextType enum

		public enum ContextType
		{
			Journey,
			Scene,
		}

		#endregion
		private static int currentVersion = 1;

		private ContextType counterContext;
		private string name;

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("version", currentVersion);
			info.AddValue("counterContext", counterContext);
			info.AddValue("name", name);
		}

		public CounterData(ContextType counterContext, string name)
		{
			this.counterContext = counterContext;
			this.name = name;
		}

		private CounterData(SerializationInfo info, StreamingContext context)
		{
			int version = 0;

			// Entries are matched by name in whatever order they arrive. A missing "version" entry
			// leaves version at 0, which the check below rejects with an ApplicationException.
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "version")
				{
					version = (int)entry.Value;
				}

				if (entry.Name == "counterContext")
				{
					counterContext = (ContextType)entry.Value;
				}

				if (entry.Name == "name")
				{
					name = (string)entry.Value;
				}
			}

			if (version != 1)
			{
				throw new ApplicationException("Unrecognised counter data version");
			}
		}

		public ContextType Context
		{
			get { return counterContext; }
			set { counterContext = value;}
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

	}
}
