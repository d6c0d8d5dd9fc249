/*
 * Holds only an enum that tells root logic from branch logic.
 */
using Dratavex.Error;
using Dratavex.IO;

namespace Dratavex.IO
{
	public class LogicData
	{
		#region Context enum

		public enum Context
		{
			RootLogic,
			BranchLogic,
		}	

		#endregion
	}
}
