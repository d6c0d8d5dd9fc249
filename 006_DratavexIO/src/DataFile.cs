/*
 * Holds a file path fixed at construction, plus a dirty flag that callers set and clear.
 */
namespace Dratavex.IO
{
	public class DataFile
	{
		string filePath;
		/// <summary>
		/// Starts false and changes only through the IsDirty setter.
		/// </summary>
		bool isDirty;
		public DataFile(string filePath)
		{
			this.filePath = filePath;
		}
		public string FilePath
		{
			get { return filePath; }
		}
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
	}
}
