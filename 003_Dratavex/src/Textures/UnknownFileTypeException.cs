using System;

namespace Dratavex.Textures
{
	/// <summary>
	/// Thrown when a texture's file extension is not one of the known types.
	/// </summary>
	public class UnknownFileTypeException : Exception
	{
		public UnknownFileTypeException()
		{
		}
	}
}
