using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Dratavex.IO;

namespace JalleNix
{
	/// <summary>
	/// Creates a dialog allowing the user to select a logic variable by name
	/// </summary>
	class VariableNameRefEditor : UITypeEditor
	{
		/// <summary>
		/// Create a variable ref editor
		/// </summary>
		public VariableNameRefEditor()
		{
		}

		/// <summary>
		/// Returns a modal editor
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Create a field string modal type editor
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Open the dialog for variable selection
		/// </summary>
		/// <param name="context"></param>
		/// <param name="provider"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			string variableName = (string)value;

			// Build the list of variable types the user may pick from
			bool onlyAllowString = false;
			// Boolean is always allowed; only text input controls widen the list.
			List<LogicVariableData.VariableType> allowedTypes = new List<LogicVariableData.VariableType>();
			allowedTypes.Add(LogicVariableData.VariableType.WholeNumber);
			if (context.Instance is LayoutTextInputPropertyData)
			{
				// The property is matched by its display name string, so renaming ErrorFlagName
				// would silently drop this rule.
				if (context.PropertyDescriptor.DisplayName == "ErrorFlagName")
				{
					// Nope, this must be boolean, because we'll use it to show some text if it's true
					// which doesn't work so well with integer types. Use the boolean flag AllowErrorMessage
					// for text.
					onlyAllowString = true;
				}
				else
				{
					// Other text input properties may also bind Integer or String variables.
					allowedTypes.Add(LogicVariableData.VariableType.WholeNumber);
					allowedTypes.Add(LogicVariableData.VariableType.Text);
				}
			}

			// Create and show the window
			using (VariablePropertyForm variablePropertyForm = new VariablePropertyForm(variableName, allowedTypes, onlyAllowString))
			{
				if (variablePropertyForm.ShowDialog() == DialogResult.OK)
				{
					// Return the variable name, but first check for null marker
					if (!variablePropertyForm.WasReset)
					{
						// OK, we're returning a variable, so set up the name
						return variablePropertyForm.SelectedVariable.Name;
					}
					else
					{
						// A reset in the dialog is stored as this marker string rather than null
						// or empty.
						return "{None}";
					}
				}
			}
			
			// Cancelling leaves the value unchanged.
			return value;
		}
	}
}
