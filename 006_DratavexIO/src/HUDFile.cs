/*
 * Saves and loads a HUD record as three BinaryFormatter objects in fixed order: an identity
 * string, the name, then the data object. Load must read them in the order Save writes them, and
 * rejects a stream whose first object differs from FileID.
 */
using System;
using System.IO;
using Dratavex.Utils;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters.Binary;
namespace Dratavex.IO
{
	public class HUDFile
	{
		string name;
		/// <summary>
		/// Initialized so that Data is non-null on a new instance that has not been loaded.
		/// </summary>
		HUDFileData data = new HUDFileData();
		static string FileID = "HUDFile";

		public static HUDFile Load(string pathName)
		{
			BinaryFormatter bf = null;
			HUDFile file = null;
			Stream f = null;

			try
			{
				f = File.OpenRead(pathName);
				bf = new BinaryFormatter();
				bf.Binder = new SavedFileBinder();
				file = new HUDFile();
				// Assume file is valid if identity is readable.
				// The deserializer will throw an exception if file is seriously corrupt.
				string fileID = (string)bf.Deserialize(f);
				if (fileID != FileID)
					throw new System.ApplicationException("Invalid file ID");

				file.Name                    = (string)bf.Deserialize(f);
				file.data = (HUDFileData)bf.Deserialize(f);
			}
			finally
			{
				// Clean up.
				if (f != null) f.Close();
			}

			return file;
		}

		public void Save(string pathName)
		{
			BinaryFormatter bf;
			Stream f = null;
			while (true)
			{
				try
				{
					f = File.Create(pathName);
					break;
				}
				catch (Exception)
				{
					// If creation throws, the path is made writable and creation is retried once;
					// a second failure propagates, so the loop never repeats.
					Dratavex.Utils.FileName.MakeFileWritable(pathName);
					f = File.Create(pathName);
					break;
				}
			}
			bf = new BinaryFormatter();

			try
			{
				bf.Serialize(f, FileID);
				bf.Serialize(f, name);
				bf.Serialize(f, data);
				f.Close();
			}
			finally
			{
				// Also runs when serializing fails, releasing the handle but leaving a partly
				// written file.
				if (f != null) f.Dispose();
			}
		}

		public HUDFileData Data
		{
			get
			{
				return this.data;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
	}
}
