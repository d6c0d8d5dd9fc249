/*
 * Holds a cylinder trigger volume's radius and height variables; the position variable is kept by
 * the base class.
 */
using System.Runtime.CompilerServices;

namespace JalleNix
{
	internal class CylinderTriggerVolumeVariables : TriggerVolumeVariables
	{
		public Variable RadiusVar;
		public Variable HeightVar;

		public CylinderTriggerVolumeVariables(Variable PositionVar, Variable RadiusVar, Variable HeightVar) : base(PositionVar)
		{
			this.RadiusVar = RadiusVar;
			this.HeightVar = HeightVar;
		}
	}
}
