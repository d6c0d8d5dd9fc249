using System;
using System.Collections.Generic;

namespace Dratavex.IO
{
	/// <summary>
	/// Orders the guid keys of the scene's resource dictionaries; serializable because the
	/// dictionaries are saved with their comparer.
	/// </summary>
	[Serializable]
	public class GuidComparer : IComparer<Guid>
	{
		public int Compare(Guid x, Guid y)
		{
			return x.CompareTo(y);
		}
	}
}
