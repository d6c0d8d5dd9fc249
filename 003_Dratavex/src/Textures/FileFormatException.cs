/*
 * Exception for file-format errors with only a parameterless constructor, so it sets no message.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dratavex.Textures
{
	public class FileFormatException : Exception
	{
		#region "Constructors"

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileFormatException()
		{
		}

		#endregion
	}
}
