/*
 * Integer script variable that produces script text to declare itself and to assign its starting
 * value. The value is set once in the constructor and is only read after that.
 */
using System.Runtime.CompilerServices;
using Dratavex.Utils;

namespace JalleNix
{
	public class IntVariable : Variable
	{
		private int value;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntVariable(string name, int value) : base(name)
		{
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetDeclarationScript()
		{
			return string.Format("integer {0}", this.Name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetInitialisationScript()
		{
			int num = this.value;

			// For name "count" and value 3, this returns "count := 3".
			return string.Format("{0} := {1}", this.Name, num);
		}

		public int Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.value; }
		}
	}
}
