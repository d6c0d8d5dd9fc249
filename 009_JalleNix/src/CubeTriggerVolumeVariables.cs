/*
 * Pairs a cube trigger volume's position variable, held by the base class, with a variable for its
 * half size.
 */
namespace JalleNix
{
	/// <summary>
	/// Summary description for CubeTriggerVolumeVariables.
	/// </summary>
	class CubeTriggerVolumeVariables : TriggerVolumeVariables
	{
		public Variable HalfSizeVar;
		
		public CubeTriggerVolumeVariables(Variable PositionVar, Variable HalfSizeVar) : base(PositionVar)
		{
			this.HalfSizeVar = HalfSizeVar;
		}
	}
}
