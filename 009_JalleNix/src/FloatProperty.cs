/*
 * Holds a float value with a minimum and a maximum for the node property editor. Edit opens a
 * modal FloatPropertyForm on this object, and ToString shows the value to two decimals.
 */
using System;

namespace JalleNix
{
	[Serializable]
	public class FloatProperty : Dratavex.IO.NodeProperty
	{
		public FloatProperty( string name, float defaultValue, float min, float max )
			: base( name, "Float", false )
		{
			val = defaultValue;
			this.min = min;
			this.max = max;
		}

		public override System.Windows.Forms.DialogResult Edit()
		{
			using ( FloatPropertyForm form = new FloatPropertyForm( this ) )
			{
				// The using block disposes the form once the modal dialog returns.
				return form.ShowDialog();
			}
		}

		public override void RemoveDeadReferences()
		{

		}

		public override string ToString()
		{
			// Rounds for display only, so 3.14159 shows as "3.14" while Value keeps full
			// precision.
			return string.Format( "{0:0.00}", val );
		}

		/// <summary>
		/// The setter does not clamp to Min or Max.
		/// </summary>
		public float Value { get { return val; } set { val = value; } }
		public float Min { get { return min; } set { min = value; } }
		public float Max { get { return max; } set { max = value; } }

		float val, min, max;
	}
}
