using Dratavex.Maths;

namespace JalleNix
{
	/// <summary>Represents a script variable of type float, like:
	///
	///     float MyVariable;
	///     MyVariable := 0.58
	///
	/// </summary>
	internal class FloatVariable : Variable
	{
		float		value;

		public FloatVariable (string name, float value) : base (name)
		{
			this.value = value;
		}

		public override string GetDeclarationScript()
		{
			return string.Format ("float {0}", this.Name);
		}

		/// <summary>
		/// F8 always gives eight decimals, so 0.58f becomes "0.57999998" from float rounding;
		/// formatting follows the current culture.
		/// </summary>
		public override string GetInitialisationScript()
		{
			return string.Format ("{0} := {1:F8}", this.Name, this.value);
		}

		public float Value
		{
			get
			{
				return this.value;
			}
		}
	}
}
