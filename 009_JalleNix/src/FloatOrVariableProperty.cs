/*
 * Holds a node property that is either a fixed float or the name of a variable, with Min and Max
 * bounds, and opens a modal form to edit it. The Constant, Scalar and Float enum members all equal
 * Value, so only two distinct modes exist, and ToString depends on which one is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using Dratavex.IO;

namespace JalleNix
{
	[Serializable]
	public class FloatOrVariableProperty : NodeProperty
	{
		public enum Mode { Value, Variable, Constant = Value, Scalar = Value, Float = Value }

		private Mode mode = Mode.Value;
		private float val = 0.0f;
		private string variableName = "";
		/// <summary>
		/// Bounds default to the full float range; the DefaultValue attributes on Min and Max use
		/// the same values, so XmlSerializer leaves them out when unchanged.
		/// </summary>
		float min = Single.MinValue;
		float max = Single.MaxValue;

		public FloatOrVariableProperty(string name)
			: base(name, "Float")
		{
		}

		public override DialogResult Edit()
		{
			using (FloatOrVariablePropertyForm f = new FloatOrVariablePropertyForm(this))
			{
				return f.ShowDialog();
			}
		}

		public override void RemoveDeadReferences()
		{
		}

		public override string ToString()
		{
			if (mode == Mode.Value)
			{
				// Value mode shows two decimals, so 3.14159 displays as 3.14.
				return string.Format("{0:F2}", val);
			}
			else if (mode == Mode.Variable)
			{
				return variableName;
			}
			else
			{
				// Reachable only when mode holds an integer outside the two defined values.
				throw new ApplicationException("Unrecognised FloatOrVariableProperty mode");
			}
		}

		public Mode ValueMode
		{
			get { return mode; }
			set { mode = value; }
		}

		public float Value
		{
			get { return val; }
			set { val = value; }
		}

		public string VariableName
		{
			get { return variableName; }
			set { variableName = value; }
		}

		[DefaultValue(Single.MinValue)]
		public float Min
		{
			get { return min; }
			set { min = value; }
		}

		[DefaultValue(Single.MaxValue)]
		public float Max
		{
			get { return max; }
			set { max = value; }
		}
	}
}
